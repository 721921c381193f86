/*
 * Holds one tree entry as four strings: name, type, mode and id.
 */
namespace TELTATRO.CloudApiKit.Models.Project
{
   public class ProjectTreeModel
   {
      public string Name { get; set; }
      public string Type { get; set; }
      public string Mode { get; set; }
      public string Id { get; set; }
   }
}
