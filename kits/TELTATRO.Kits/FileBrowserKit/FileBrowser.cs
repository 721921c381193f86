using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TELTATRO.CoreKit;
using TELTATRO.ReplicatedFileSystemKit;

namespace TELTATRO.FileBrowserKit
{
    /// <summary>
    /// A tree of a file system's folders, read as they are expanded. Subclasses make their own
    /// nodes (CreateFileBrowserFolderNode1).
    /// </summary>
    public partial class FileBrowser : UserControl
    {
        /// <summary>
        /// The file system shown (set by Open).
        /// </summary>
        protected RfsFileSystem mRfs;

        public FileBrowser()
        {
            TreeView = new FileBrowserTreeView { Dock = DockStyle.Fill, HideSelection = false };
            TreeView.BeforeExpand += (o, e) => Load((FileBrowserNode)e.Node);
            Controls.Add(TreeView);
        }

        public FileBrowserTreeView TreeView { get; }

        /// <summary>
        /// Whether the root is expanded when it is loaded.
        /// </summary>
        public bool AutoExpandRoot { get; set; } = true;

        public IEnumerable<FileBrowserNode> RootNodes => TreeView.Nodes.OfType<FileBrowserNode>();

        public FileBrowserNode SelectedNode => TreeView.SelectedNode as FileBrowserNode;

        /// <summary>
        /// Shows the file system from its root.
        /// </summary>
        public void Open(RfsFileSystem rfs)
        {
            mRfs = rfs;
            LoadRootElements();
        }

        /// <summary>
        /// Shows the root of the file system, selected (and expanded with AutoExpandRoot).
        /// </summary>
        protected virtual void LoadRootElements()
        {
            TreeView.Nodes.Clear();
            FileBrowserNode node = LoadRootElement(mRfs.Root);
            TreeView.SelectedNode = node;
            if (AutoExpandRoot)
            {
                Load(node);
                node.Expand();
            }
        }

        protected FileBrowserNode LoadRootElement(IUrl root)
        {
            FileBrowserNode node = CreateNode(null, root);
            TreeView.Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// The node for a folder of the tree.
        /// </summary>
        protected virtual FileBrowserNode CreateFileBrowserFolderNode1(FileBrowserNode parent, IUrl el)
        {
            return new GenericFileBrowserNode();
        }

        /// <summary>
        /// The node showing the url; with loadIfNecc the folders on the way to it are read.
        /// </summary>
        public virtual FileBrowserNode LookupNode(IUrl src, bool loadIfNecc)
        {
            return LookupNode1(src.ToUrl(), loadIfNecc);
        }

        protected FileBrowserNode LookupNode1(Url src, bool loadIfNecc)
        {
            string key = Key(src);
            IEnumerable<FileBrowserNode> nodes = RootNodes;
            while (true)
            {
                FileBrowserNode next = null;
                foreach (FileBrowserNode node in nodes)
                {
                    string nodeKey = Key(node.Url);
                    if (string.Equals(nodeKey, key, StringComparison.OrdinalIgnoreCase))
                        return node;
                    if (key.StartsWith(nodeKey + "/", StringComparison.OrdinalIgnoreCase))
                    {
                        next = node;
                        break;
                    }
                }
                if (next == null || (!next.IsLoaded && !loadIfNecc))
                    return null;
                Load(next);
                nodes = next.Nodes.OfType<FileBrowserNode>();
            }
        }

        private FileBrowserNode CreateNode(FileBrowserNode parent, IUrl url)
        {
            FileBrowserNode node = CreateFileBrowserFolderNode1(parent, url);
            node.FileBrowser = this;
            node.Url = url;
            node.Nodes.Add(new TreeNode());
            return node;
        }

        /// <summary>
        /// Reads the folder's subfolders into its node, once.
        /// </summary>
        private void Load(FileBrowserNode node)
        {
            if (node.IsLoaded)
                return;
            node.IsLoaded = true;
            node.Nodes.Clear();
            foreach (Url folder in mRfs.CollectFolders(node.Url, "*", HiddenAttributeOperation.Exclude))
                node.Nodes.Add(CreateNode(node, folder));
        }

        /// <summary>
        /// The path that identifies a url ('/'-separated, no trailing '/').
        /// </summary>
        private static string Key(IUrl url)
        {
            string path = url.IsLocalFile ? url.ToFileSystemPath().Replace(Path.DirectorySeparatorChar, '/') : url.ToString();
            return path.TrimEnd('/');
        }
    }
}
