/*
 * Holds a Confluence page's ID, title, body and child pages.
 */
namespace TELTATRO.CatapultConfluenceImportKit.Models
{
   public class Content
   {
      public string ID { get; set; }
      public string Title { get; set; }
      public Object Body { get; set; }
      public ContentChildren Children { get; set; }
   }
}
