using System;
using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    public static class Extensions_Traverse
    {
        /// <summary>
        /// The item and all its descendants, depth first, each before its children.
        /// </summary>
        public static IEnumerable<T> Traverse<T>(this T root, Func<T, IEnumerable<T>> children)
        {
            var stack = new Stack<T>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                T item = stack.Pop();
                yield return item;
                var list = new List<T>(children(item) ?? new T[0]);
                for (int i = list.Count - 1; i >= 0; i--)
                    stack.Push(list[i]);
            }
        }
    }
}
