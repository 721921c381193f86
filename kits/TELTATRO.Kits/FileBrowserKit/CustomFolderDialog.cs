using System;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.ReplicatedFileSystemKit;

namespace TELTATRO.FileBrowserKit
{
    /// <summary>
    /// Lets the user pick a folder of a file system (a tree that opens as it is expanded).
    /// </summary>
    public class CustomFolderDialog : Dialog
    {
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Fill };

        public CustomFolderDialog(RfsFileSystem fileSystem)
        {
            FileSystem = fileSystem;
            ClientSize = new System.Drawing.Size(360, 420);
            LayOutWithButtons(_tree,
                StringManager.Get(typeof(CustomFolderDialog), 2, "OK"),
                StringManager.Get(typeof(CustomFolderDialog), 1, "Cancel"));
            _tree.BeforeExpand += (s, e) => Fill(e.Node);
        }

        public RfsFileSystem FileSystem { get; }

        /// <summary>
        /// The folder to show first.
        /// </summary>
        public string InitialDirectory { get; set; }

        public IUrl SelectedFolder => FileSystem.ToUrl(_tree.SelectedNode?.Tag as string ?? string.Empty);

        protected override void OnDialogInit(EventArgs e)
        {
            base.OnDialogInit(e);
            var root = new TreeNode(FileSystem.Root.ToFileSystemPath()) { Tag = string.Empty };
            _tree.Nodes.Add(root);
            Fill(root);
            root.Expand();
            _tree.SelectedNode = root;
        }

        private void Fill(TreeNode node)
        {
            if (node.Nodes.Count > 0 && node.Nodes[0].Tag != null)
                return;
            node.Nodes.Clear();
            string path = (string)node.Tag;
            foreach (string name in FileSystem.CollectFolders(path))
            {
                var child = new TreeNode(name) { Tag = path.Length == 0 ? name : path + "/" + name };
                child.Nodes.Add(new TreeNode());
                node.Nodes.Add(child);
            }
        }
    }
}
