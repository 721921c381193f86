using System;

namespace TELTATRO.CoreKit
{
    public partial class Operation
    {
        /// <summary>
        /// Raised when Run has done the changes.
        /// </summary>
        public event EventHandler Ran;

        /// <summary>
        /// The selection the editor shows once the operation has been done (an editor's own
        /// selection type), or null to keep it.
        /// </summary>
        public object SelectionAfterDo { get; set; }
    }
}
