/*
 * Describes a published project: its published build id, root storage container name, vanity
 * subdomain and domain, and output type.
 */
using TELTATRO.CloudApiKit.Domain;

namespace TELTATRO.CloudApiKit.Models.Project
{
   public class PublishedProjectModel
   {
      public int Id { get; set; }
      public int PublishedBuildId { get; set; }
      public string RootStorageContainerName { get; set; }
      public string VanitySubDomain { get; set; }
      public string VanityDomain { get; set; }
      public OutputType OutputType { get; set; }
   }
}
