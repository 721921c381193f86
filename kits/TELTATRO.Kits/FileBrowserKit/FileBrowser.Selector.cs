using System.Windows.Forms;
using TELTATRO.CoreKit;
using TELTATRO.ReplicatedFileSystemKit;

namespace TELTATRO.FileBrowserKit
{
    public partial class FileBrowser
    {
        /// <summary>
        /// Whether the browser is a window of its own (false when a dialog holds it).
        /// </summary>
        public bool TopLevel
        {
            get { return GetTopLevel(); }
            set { SetTopLevel(value); }
        }

        /// <summary>
        /// The folder the browser was opened at.
        /// </summary>
        public IUrl RootUrl { get; private set; }

        /// <summary>
        /// Whether files can be opened from the browser, changed, or renamed in it.
        /// </summary>
        public bool CanOpenFiles { get; set; } = true;

        public bool CanModify { get; set; } = true;

        public bool AllowRename
        {
            get { return TreeView.LabelEdit; }
            set { TreeView.LabelEdit = value; }
        }

        /// <summary>
        /// Whether nodes can be dragged out of the browser.
        /// </summary>
        public bool CanDrag
        {
            get { return TreeView.CanDrag; }
            set { TreeView.CanDrag = value; }
        }

        /// <summary>
        /// Makes the browser's window.
        /// </summary>
        public void Init()
        {
            CreateControl();
        }

        /// <summary>
        /// Shows the browser.
        /// </summary>
        public void Run()
        {
            Show();
        }

        /// <summary>
        /// Shows the file system from the root given.
        /// </summary>
        public void Open(RfsFileSystem rfs, IUrl root, bool loadIfNecc)
        {
            RootUrl = root;
            Open(rfs);
        }

        public FileBrowserNode LookupNode(IUrl src)
        {
            return src == null ? null : LookupNode(src, true);
        }

        /// <summary>
        /// Selects the node of the url (reading the folders on the way to it).
        /// </summary>
        public void Select(IUrl url)
        {
            FileBrowserNode node = LookupNode(url);
            if (node != null)
                SelectNode(node);
        }

        public void Select(FileBrowserNode node)
        {
            SelectNode(node);
        }

        public void SelectNode(FileBrowserNode node)
        {
            TreeView.SelectedNode = node;
        }

        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout();
        }

        /// <summary>
        /// Shows that there is nothing to browse.
        /// </summary>
        protected void LoadNoRootIndicator()
        {
            TreeView.Nodes.Add(new TreeNode(StringManager.Get(typeof(FileBrowser), 1, "(No files)")));
        }
    }
}
