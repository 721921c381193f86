using System.Diagnostics;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    public partial class Editor
    {
        private HelpViewer _helpViewer;

        /// <summary>
        /// The program's help (a web help system shipped under resources:Help/).
        /// </summary>
        public IUrl HelpSystemUrl { get; set; } = new Url("resources:Help/Default.htm");

        public HelpViewer HelpViewer => _helpViewer ??= new HelpViewer();

        /// <summary>
        /// The help topic of a context-sensitive help id: the help system opened at that id.
        /// </summary>
        public IUrl LookupCSHID(string id)
        {
            return new Url(HelpSystemUrl.ToString() + "#cshid=" + id);
        }
    }

    /// <summary>
    /// Shows help topics.
    /// </summary>
    public class HelpViewer
    {
        /// <summary>
        /// Opens the topic of a dialog in the system's browser (which opens on the screen it
        /// chooses).
        /// </summary>
        public void OpenDialogHelp(IUrl url, Screen screen)
        {
            if (url == null)
                return;
            Process.Start(new ProcessStartInfo(url.ToString()) { UseShellExecute = true });
        }
    }
}
