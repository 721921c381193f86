/*
 * Holds a page's child pages as a result list.
 */
namespace TELTATRO.CatapultConfluenceImportKit.Models
{
   public class ContentChildren
   {
      public Array<Content> Page { get; set; }
   }
}
