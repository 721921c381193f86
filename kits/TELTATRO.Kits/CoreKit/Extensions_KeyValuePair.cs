using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    public static class Extensions_KeyValuePair
    {
        /// <summary>
        /// Lets "foreach (var (key, value) in dictionary)" compile on .NET Framework, whose
        /// KeyValuePair has no Deconstruct of its own.
        /// </summary>
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }
    }
}
