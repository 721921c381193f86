using System.Collections.Generic;
using System.Linq;
using TELTATRO.CoreKit;

namespace TELTATRO.IndexingBaseKit
{
    /// <summary>
    /// Where a phrase stands in one topic: its word positions and its summed weight, written as
    /// "w:weight,p:[positions]".
    /// </summary>
    public class JsonIndexPhrase
    {
        private readonly List<int> _positions = new List<int>();
        private int _weight;

        public void AddWord(int index, int weight)
        {
            _positions.Add(index);
            _weight += weight;
        }

        public string ToJson()
        {
            return StringHelpers.FormatInvariant("w:{0},p:[{1}]", _weight, string.Join(",", _positions.OrderBy(p => p)));
        }
    }
}
