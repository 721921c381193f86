using System;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.FileBrowserKit
{
    /// <summary>
    /// A node of a FileBrowser's tree: one file or folder (its Url). Its text is set by InitText
    /// when the Url is given.
    /// </summary>
    public abstract class FileBrowserNode : TreeNode
    {
        private IUrl _url;

        public FileBrowser FileBrowser { get; set; }

        public IUrl Url
        {
            get { return _url; }
            set
            {
                _url = value;
                InitText();
            }
        }

        /// <summary>
        /// Whether the folder's children have been read from the file system.
        /// </summary>
        internal bool IsLoaded { get; set; }

        protected abstract void InitText();
    }

    /// <summary>
    /// A node that shows the last part of its Url's path ("Guides" for ".../Guides/").
    /// </summary>
    public class GenericFileBrowserNode : FileBrowserNode
    {
        protected override void InitText()
        {
            string path = Url.ToString().TrimEnd('/');
            Text = Uri.UnescapeDataString(path.Substring(path.LastIndexOf('/') + 1));
        }
    }
}
