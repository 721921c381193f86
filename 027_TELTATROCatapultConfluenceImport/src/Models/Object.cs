/*
 * Holds the view form of a page body.
 */
namespace TELTATRO.CatapultConfluenceImportKit.Models
{
   public class Object
   {
      public ContentBody View { get; set; }
   }
}
