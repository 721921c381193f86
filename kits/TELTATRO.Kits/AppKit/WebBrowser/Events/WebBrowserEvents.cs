using System;

namespace TELTATRO.AppKit.WebBrowser.Events
{
    public delegate void WebBrowserNavigatingEventHandler(object sender, WebBrowserNavigatingEventArgs e);
    public delegate void WebBrowserNavigatedEventHandler(object sender, WebBrowserNavigatedEventArgs e);
    public delegate void WebBrowserDocumentCompletedEventHandler(object sender, WebBrowserDocumentCompletedEventArgs e);
    public delegate void WebBrowserDocumentTitleChangedEventHandler(object sender, WebBrowserDocumentTitleChangedEventArgs e);
    public delegate void WebBrowserTitleChangedEventHandler(object sender, WebBrowserTitleChangedEventArgs e);
    public delegate void WebBrowserLoadErrorEventHandler(object sender, WebBrowserLoadErrorEventArgs e);
    public delegate void WebBrowserInitializedChangedEventHandler(object sender, WebBrowserInitializedChangedEventArgs e);
    public delegate void WebBrowserFrameLoadEndEventHandler(object sender, WebBrowserFrameLoadEndEventArgs e);

    /// <summary>
    /// A load of the page at the address starts (IsComplete false) or has stopped (true).
    /// </summary>
    public class WebBrowserNavigatingEventArgs : EventArgs
    {
        public WebBrowserNavigatingEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; }

        public bool IsComplete { get; set; }
    }

    /// <summary>
    /// The browser has gone to the address.
    /// </summary>
    public class WebBrowserNavigatedEventArgs : EventArgs
    {
        public WebBrowserNavigatedEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; }

        public bool IsComplete { get; set; }
    }

    /// <summary>
    /// The page has loaded.
    /// </summary>
    public class WebBrowserDocumentCompletedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The browser's DocumentTitle has changed.
    /// </summary>
    public class WebBrowserDocumentTitleChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The page's title before and after it changed.
    /// </summary>
    public class WebBrowserTitleChangedEventArgs : EventArgs
    {
        public WebBrowserTitleChangedEventArgs(string oldTitle, string newTitle)
        {
            OldTitle = oldTitle;
            NewTitle = newTitle;
        }

        public string OldTitle { get; }

        public string NewTitle { get; }
    }

    /// <summary>
    /// A page could not be loaded: the engine's error code and text, and the address.
    /// </summary>
    public class WebBrowserLoadErrorEventArgs : EventArgs
    {
        public WebBrowserLoadErrorEventArgs(IWebBrowser browser, int errorCode, string errorText, string failedUrl)
        {
            Browser = browser;
            ErrorCode = errorCode;
            ErrorText = errorText;
            FailedUrl = failedUrl;
        }

        public IWebBrowser Browser { get; }

        public int ErrorCode { get; }

        public string ErrorText { get; }

        public string FailedUrl { get; }
    }

    /// <summary>
    /// The browser's engine has become ready (true) or gone (false).
    /// </summary>
    public class WebBrowserInitializedChangedEventArgs : EventArgs
    {
        public WebBrowserInitializedChangedEventArgs(bool isInitialized)
        {
            IsInitialized = isInitialized;
        }

        public bool IsInitialized { get; }
    }

    /// <summary>
    /// A frame (the main one or another) has loaded: its address and the server's HTTP status.
    /// </summary>
    public class WebBrowserFrameLoadEndEventArgs : EventArgs
    {
        public WebBrowserFrameLoadEndEventArgs(string url, int httpStatusCode, bool isMainFrame)
        {
            Url = url;
            HttpStatusCode = httpStatusCode;
            IsMainFrame = isMainFrame;
        }

        public string Url { get; }

        public int HttpStatusCode { get; }

        public bool IsMainFrame { get; }
    }
}
