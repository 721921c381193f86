using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    public partial class Dialog
    {
        /// <summary>
        /// Lets the user pick a folder; null when they cancel.
        /// </summary>
        public static IUrl SelectFolder(IWin32Window owner, string title)
        {
            using (var dialog = new FolderBrowserDialog { Description = title, ShowNewFolderButton = true })
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return null;
                return new Url(dialog.SelectedPath.TrimEnd('/', '\\') + "/");
            }
        }
    }
}
