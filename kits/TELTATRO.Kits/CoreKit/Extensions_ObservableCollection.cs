using System;
using System.Collections.ObjectModel;

namespace TELTATRO.CoreKit
{
    public static class Extensions_ObservableCollection
    {
        /// <summary>
        /// Removes every item that matches (one change notification each) and returns how many
        /// went.
        /// </summary>
        public static int RemoveAll<T>(this ObservableCollection<T> collection, Predicate<T> match)
        {
            int removed = 0;
            for (int i = collection.Count - 1; i >= 0; i--)
            {
                if (match(collection[i]))
                {
                    collection.RemoveAt(i);
                    removed++;
                }
            }
            return removed;
        }
    }
}
