using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A list of urls that tells its views of every change (the source files of an import).
    /// </summary>
    public interface IUrlList : IList<Url>, INotifyCollectionChanged
    {
        bool AddUnique(Url url);
        UrlList ToUrlList();
    }

    /// <summary>
    /// The framework's IUrlList: an observable collection of urls.
    /// </summary>
    public class ObservableUrlList : ObservableCollection<Url>, IUrlList
    {
        public ObservableUrlList()
        {
        }

        public ObservableUrlList(IEnumerable<IUrl> urls) : base(urls.Select(url => url.ToUrl()))
        {
        }

        public bool AddUnique(Url url)
        {
            return Extensions_List.AddUnique(this, url);
        }

        public UrlList ToUrlList()
        {
            return new UrlList(this);
        }
    }
}
