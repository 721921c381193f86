/*
 * Describes a Confluence space by numeric ID, key, name and type.
 */
namespace TELTATRO.CatapultConfluenceImportKit.Models
{
   public class Space
   {
      public long ID { get; set; }
      public string Key { get; set; }
      public string Name { get; set; }
      public string Type { get; set; }
   }
}
