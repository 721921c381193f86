/*
 * A string list whose equality and hash code follow its items in order, so that it can serve as a
 * dictionary key.
 */
using System.Collections.Generic;
using System.Linq;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A string list that compares by its items, in order.
    /// </summary>
    public class ValueStringList : StringList
    {
        public ValueStringList()
        {
        }

        public ValueStringList(IEnumerable<string> list) : base(list)
        {
        }

        public override bool Equals(object obj)
        {
            // Only another IList<string> can be equal; null or any other object gives false.
            return obj is IList<string> other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Items are folded in order as hash * 31 + item hash, with null as 0. Items hashing to
            // 1 then 2 give (17 * 31 + 1) * 31 + 2 = 16370, and an empty list gives 17.
            return this.Aggregate(17, (hash, item) => hash * 31 + (item?.GetHashCode() ?? 0));
        }
    }
}
