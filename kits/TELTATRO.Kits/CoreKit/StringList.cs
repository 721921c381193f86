using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The framework's string list; the loading, saving and set logic is CorePcl's.
    /// </summary>
    public partial class StringList : TELTATRO.CorePcl.StringList
    {
        public StringList()
        {
        }

        public StringList(char del) : base(del)
        {
        }

        public StringList(IEnumerable<string> list) : base(list)
        {
        }
    }
}
