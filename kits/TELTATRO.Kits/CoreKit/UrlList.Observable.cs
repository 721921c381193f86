using System.Collections.Specialized;
using System.IO;
using System.Linq;

namespace TELTATRO.CoreKit
{
    public partial class UrlList : IUrlList
    {
        /// <summary>
        /// A plain list tells no views of its changes.
        /// </summary>
        event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
        {
            add { }
            remove { }
        }

        public UrlList ToUrlList()
        {
            return new UrlList(this);
        }

        /// <summary>
        /// The deepest folder that holds all the listed files (null for an empty list).
        /// </summary>
        public IUrl ComputeCommonParentFolder()
        {
            var folders = this.Select(url => Path.GetDirectoryName(url.ToFileSystemPath().TrimEnd(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar).ToList();
            if (folders.Count == 0)
                return null;
            string common = folders[0];
            foreach (string folder in folders)
            {
                while (!folder.StartsWith(common))
                    common = Path.GetDirectoryName(common.TrimEnd(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
            }
            return new Url(common);
        }
    }
}
