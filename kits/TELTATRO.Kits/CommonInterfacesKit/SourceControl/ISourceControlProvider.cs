using System;
using System.Collections.Generic;
using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit.SourceControl
{
    /// <summary>
    /// Whether files added to source control stay checked out.
    /// </summary>
    public enum KeepCheckedOutActionType
    {
        Donot,
        Checkout
    }

    /// <summary>
    /// A project's binding to a source-control system, as the importers use it: check-out before
    /// files are replaced, and adding a new project.
    /// </summary>
    public interface ISourceControlProvider : IDisposable
    {
        bool IsGit { get; }
        bool IsSubversion { get; }
        IUrl LocalCacheFolder { get; set; }
        IUrl WorkingFolder { get; }
        KeepCheckedOutActionType KeepCheckedOutAction { get; set; }
        IDictionary<Url, object> ItemMap { get; }

        bool LoginWithUI();
        bool CheckOut(UrlList urls, bool showDialogs, bool silentIfCheckedOut, ExecContext execContext);
        void AddFolderWithUI(IUrl folder, UrlList excluded);
        void LocalCacheScanCompleted();
        void RefreshWatch(IUrl url);
        object GetItem(IUrl url);
        void GetPendingChanges(IUrl folder, bool recursive);
    }
}
