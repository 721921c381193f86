using System.Windows.Controls;
using TELTATRO.AppKit;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// A WPF pane of the program's window: a responder whose commands go on to its parents, with
    /// the help topic of the pane.
    /// </summary>
    public class PaneView : UserControl, IResponder
    {
        public string HelpSystemCSHID { get; set; }

        public virtual IResponder GetFirstResponder()
        {
            return this;
        }

        public virtual IResponder GetNextResponder()
        {
            return CommandRouter.FindNextResponder(this);
        }
    }
}
