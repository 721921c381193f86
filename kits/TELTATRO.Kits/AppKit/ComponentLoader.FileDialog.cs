/*
 * Wraps a Windows Forms open-file dialog. Callers set its options through properties that write
 * straight into the inner dialog, call Run with an owner window, and then read the chosen paths
 * back as Url objects. TryLoadFileDialog builds a new instance on each call. The caller owns that
 * instance, and disposing it disposes the inner dialog.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    public static partial class ComponentLoader
    {
        /// <summary>
        /// The program's file dialog.
        /// </summary>
        public static FileDialogComponent TryLoadFileDialog()
        {
            return new FileDialogComponent();
        }
    }

    /// <summary>
    /// The program's open-file dialog: files (and, where allowed, a folder) as Urls.
    /// </summary>
    public class FileDialogComponent : IDisposable
    {
        private readonly OpenFileDialog _dialog = new OpenFileDialog();

        public bool MultiSelect { get { return _dialog.Multiselect; } set { _dialog.Multiselect = value; } }
        public bool CanSelectFolder { get; set; }
        public bool CheckFileExists { get { return _dialog.CheckFileExists; } set { _dialog.CheckFileExists = value; } }
        public string Filter { get { return _dialog.Filter; } set { _dialog.Filter = value; } }
        public string InitialDirectory { get { return _dialog.InitialDirectory; } set { _dialog.InitialDirectory = value; } }
        public string FileName => _dialog.FileName;

        /// <summary>
        /// An empty FileName means no file was chosen, and it gives null rather than a Url built
        /// from an empty path.
        /// </summary>
        public IUrl SelectedUrl => string.IsNullOrEmpty(_dialog.FileName) ? null : new Url(_dialog.FileName);

        /// <summary>
        /// Makes one Url per chosen name. The list is empty when FileNames is empty.
        /// </summary>
        public UrlList SelectedUrls => new UrlList(_dialog.FileNames.Select(name => (IUrl)new Url(name)));

        public DialogResult Run(IWin32Window owner)
        {
            // Read the selection only after this returns OK.
            return _dialog.ShowDialog(owner);
        }

        public void Dispose()
        {
            _dialog.Dispose();
        }
    }
}
