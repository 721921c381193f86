/*
 * Carries a Sas token string together with an id, a container name and two flags: one for a common
 * root container and one for publishing.
 */
namespace TELTATRO.CloudApiKit.Models.Permissions
{
   public class SasAuthTokenModel
   {
      public string Sas { get; set; }
      
      public int Id { get; set; }
      
      public string ContainerName { get; set; }
      
      public bool HasCommonRootContainer { get; set; }
      
      public bool ShouldPublish { get; set; }
   }
}
