using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TELTATRO.FileBrowserKit
{
    /// <summary>
    /// The tree of a FileBrowser.
    /// </summary>
    public class FileBrowserTreeView : TreeView
    {
        public FileBrowserTreeView()
        {
            // The browser's commands menu (none are offered here).
            ContextMenuStrip = new ContextMenuStrip();
        }

        /// <summary>
        /// Whether a node can be dragged.
        /// </summary>
        public bool CanDrag { get; set; } = true;

        /// <summary>
        /// Every node of the tree (of a file or folder), depth first.
        /// </summary>
        public IEnumerable<FileBrowserNode> GetAllNodes()
        {
            return All(Nodes).OfType<FileBrowserNode>().ToList();
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in All(node.Nodes))
                    yield return child;
            }
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            if (CanDrag)
                base.OnItemDrag(e);
        }
    }
}
