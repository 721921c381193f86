/*
 * File browser for the folder picker. Each folder node it creates is a
 * SyndicateFolderFileBrowserNode, and a lookup converts the given IUrl with ToUrl before it
 * searches.
 */
using TELTATRO.CoreKit;
using TELTATRO.FileBrowserKit;
using TELTATRO.ReplicatedFileSystemKit;
using System.Windows.Forms;

namespace TELTATRO.MitaFen
{
    public class SyndicateFileBrowser : FileBrowser
    {
        protected override FileBrowserNode CreateFileBrowserFolderNode1(FileBrowserNode parent, IUrl el)
        {
            return new SyndicateFolderFileBrowserNode();
        }

        public override FileBrowserNode LookupNode(IUrl src, bool loadIfNecc)
        {
            return LookupNode1(src.ToUrl(), loadIfNecc);
        }

        /// <summary>
        /// Returning false leaves the Tab key unhandled here, so the browser makes no tab-order
        /// moves of its own.
        /// </summary>
        protected override bool ProcessTabKey(bool forward)
        {
            return false;
        }
    }
}
