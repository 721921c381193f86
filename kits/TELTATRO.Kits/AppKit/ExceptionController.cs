using System;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// How the program reports an exception a job ended with: a message box over the owner.
    /// </summary>
    public class ExceptionController
    {
        public virtual void ReportException(IWin32Window owner, Exception e)
        {
            MessageBox.Show(owner, e.Message, SharedStrings.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    public partial class Application
    {
        /// <summary>
        /// The program's exception reporter; null when the program has none.
        /// </summary>
        public ExceptionController ExceptionController { get; set; }
    }
}
