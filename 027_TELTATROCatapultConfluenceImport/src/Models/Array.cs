/*
 * Holds a list of results together with its Start, Limit and Size values.
 */
using System.Collections.Generic;

namespace TELTATRO.CatapultConfluenceImportKit.Models
{
   public class Array<T>
   {
      public List<T> Results { get; set; }
      public int Start { get; set; }
      public int Limit { get; set; }
      public int Size { get; set; }
   }
}
