using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    public static class Extensions_List
    {
        /// <summary>
        /// Adds the item unless the list already holds an equal one; tells whether it was added.
        /// </summary>
        public static bool AddUnique<T>(this IList<T> list, T item)
        {
            if (list.Contains(item))
                return false;
            list.Add(item);
            return true;
        }
    }
}
