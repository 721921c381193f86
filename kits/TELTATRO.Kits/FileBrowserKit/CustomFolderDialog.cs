using System;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.ReplicatedFileSystemKit;

namespace TELTATRO.FileBrowserKit
{
    /// <summary>
    /// Lets the user pick a folder of a file system, shown in a FileBrowser (CreateFileBrowser
    /// makes it) that opens folders as they are expanded.
    /// </summary>
    public class CustomFolderDialog : Dialog
    {
        public CustomFolderDialog(RfsFileSystem fileSystem)
        {
            FileSystem = fileSystem;
            Browser = CreateFileBrowser();
            Browser.Dock = System.Windows.Forms.DockStyle.Fill;
            ClientSize = new System.Drawing.Size(360, 420);
            LayOutWithButtons(Browser,
                StringManager.Get(typeof(CustomFolderDialog), 2, "OK"),
                StringManager.Get(typeof(CustomFolderDialog), 1, "Cancel"));
        }

        public RfsFileSystem FileSystem { get; }

        public FileBrowser Browser { get; }

        /// <summary>
        /// The folder to show first: its path from the root node (the root's url followed by the
        /// folder names).
        /// </summary>
        public string InitialDirectory { get; set; }

        /// <summary>
        /// Whether the browser may rename, drag, show source-control marks, offer its context menu
        /// and create folders; this dialog's browser does none of these, so all stay false.
        /// </summary>
        public bool AllowRename { get; set; }

        public bool CanDrag { get; set; }

        public bool CanNodesDisplaySourceControl { get; set; }

        public bool CanBrowserDisplayContextMenu { get; set; }

        public bool CanCreateFolders { get; set; }

        /// <summary>
        /// The chosen folder's url (with its Tag, when the file system gives one): the selected one,
        /// once the dialog has closed the one selected then (the tree may have let go of it); null
        /// when none is selected.
        /// </summary>
        public IUrl SelectedFolder => Visible ? Browser.SelectedNode?.Url : _closedFolder;

        private IUrl _closedFolder;

        protected virtual FileBrowser CreateFileBrowser()
        {
            return new FileBrowser();
        }

        protected override void OnDialogInit(EventArgs e)
        {
            base.OnDialogInit(e);
            Browser.Open(FileSystem);
            var initial = string.IsNullOrEmpty(InitialDirectory) ? null : Browser.LookupNode(new Url(InitialDirectory), true);
            if (initial != null)
                Browser.TreeView.SelectedNode = initial;
        }

        protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            _closedFolder = Browser.SelectedNode?.Url;
            base.OnFormClosing(e);
        }
    }
}
