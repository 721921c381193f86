// Stands in for CefSharp's browser-side interfaces (CefSharp): the browser, its host, frames,
// requests, and the values handlers are given (popup features, window info, menus, downloads).
// Only the members the Chromium kit (029) uses.
namespace CefSharp
{
    public interface IWebBrowser
    {
        string Address { get; }

        void Load(string url);
    }

    public interface IBrowser
    {
        IFrame MainFrame { get; }

        IBrowserHost GetHost();
    }

    public interface IBrowserHost
    {
        void ShowDevTools();

        bool SendDevToolsMessage(string messageAsJson);

        void SetFocus(bool focus);

        void Invalidate(PaintElementType type);
    }

    public interface IFrame
    {
        bool IsValid { get; }

        bool IsMain { get; }

        string Url { get; }

        void ExecuteJavaScriptAsync(string code);
    }

    public interface IRequest
    {
        string Url { get; }
    }

    /// <summary>
    /// Empty in this stub; CefSharp's IPopupFeatures carries the requested popup position and size.
    /// </summary>
    public interface IPopupFeatures
    {
    }

    public interface IWindowInfo
    {
    }

    public interface IBrowserSettings
    {
    }

    public interface IContextMenuParams
    {
    }

    public interface IMenuModel
    {
        int Count { get; }

        CefMenuCommand GetCommandIdAt(int index);

        bool RemoveAt(int index);
    }

    public interface IBeforeDownloadCallback
    {
        void Continue(string downloadPath, bool showDialog);
    }

    public class DownloadItem
    {
        public string Url { get; set; }

        public string SuggestedFileName { get; set; }
    }

    public enum PaintElementType
    {
        View,
        Popup
    }

    public enum WindowOpenDisposition
    {
        Unknown,
        CurrentTab,
        SingletonTab,
        NewForegroundTab,
        NewBackgroundTab,
        NewPopup,
        NewWindow
    }

    public enum CefMenuCommand
    {
        NotFound = -1,
        Back = 100,
        Forward = 101,
        Reload = 102,
        StopLoad = 104,
        Undo = 110,
        Redo = 111,
        Cut = 112,
        Copy = 113,
        Paste = 114,
        Delete = 115,
        SelectAll = 116,
        Print = 131,
        ViewSource = 132
    }

    public enum CefErrorCode
    {
        None = 0,
        Failed = -2,
        Aborted = -3
    }
}
