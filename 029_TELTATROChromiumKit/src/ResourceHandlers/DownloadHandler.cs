using CefSharp;

namespace TELTATRO.ChromiumKit.ResourceHandlers
{
    /// <summary>
    /// Downloads go through the Save As dialog, offering the file name the server suggests.
    /// </summary>
    public class DownloadHandler : CefSharp.Handler.DownloadHandler
    {
        protected override bool OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            callback.Continue(downloadItem.SuggestedFileName, showDialog: true);
            return true;
        }
    }
}
