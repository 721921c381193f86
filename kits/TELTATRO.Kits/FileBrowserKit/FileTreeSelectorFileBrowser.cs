using System.IO;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.FileBrowserKit
{
    /// <summary>
    /// A file browser whose tree has a check box on each node to select it, and whose roots may
    /// be files (CreateFileBrowserNode1 makes their nodes, with what they hold below them). A
    /// check (with AllowAfterCheck) checks the node's children alike.
    /// </summary>
    public class FileTreeSelectorFileBrowser : FileBrowser
    {
        public FileTreeSelectorFileBrowser()
        {
            TreeView.CheckBoxes = true;
            TreeView.AfterCheck += (o, e) =>
            {
                if (!AllowAfterCheck || e.Action == TreeViewAction.Unknown)
                    return;
                foreach (TreeNode child in e.Node.Nodes)
                    child.Checked = e.Node.Checked;
            };
        }

        /// <summary>
        /// Whether the browser checks a node's children when the node is checked.
        /// </summary>
        public bool AllowAfterCheck { get; set; } = true;

        /// <summary>
        /// The node for a file of the tree.
        /// </summary>
        protected virtual FileBrowserNode CreateFileBrowserNode1(FileBrowserNode parent, IUrl el)
        {
            return new GenericFileBrowserNode();
        }

        /// <summary>
        /// Shows a root: a folder (read as it is expanded), or a file.
        /// </summary>
        protected new FileBrowserNode LoadRootElement(IUrl root)
        {
            if (!File.Exists(root.ToFileSystemPath()))
                return base.LoadRootElement(root);
            FileBrowserNode node = CreateFileBrowserNode1(null, root);
            node.FileBrowser = this;
            node.Url = root;
            node.IsLoaded = true;
            TreeView.Nodes.Add(node);
            return node;
        }
    }
}
