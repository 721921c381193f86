/*
 * Wraps the string value of one page body form.
 */
namespace TELTATRO.CatapultConfluenceImportKit.Models
{
   public class ContentBody
   {
      public string Value { get; set; }
   }
}
