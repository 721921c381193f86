// Stands in for CefSharp.Wpf's ChromiumWebBrowser (the WPF Chromium control): its address, history
// flags, handlers, events and script calls, as the Chromium kit (029) uses them. No engine is
// behind it: its browser is never initialized, so it loads and shows nothing and raises no event.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CefSharp.Handler;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control, IWebBrowser, IDisposable
    {
        public string Address { get; set; }

        public bool CanGoBack { get; private set; }

        public bool CanGoForward { get; private set; }

        public bool IsBrowserInitialized { get; private set; }

        public bool CanExecuteJavascriptInMainFrame { get; private set; }

        public ContextMenuHandler MenuHandler { get; set; }

        public DownloadHandler DownloadHandler { get; set; }

        public LifeSpanHandler LifeSpanHandler { get; set; }

        public RequestHandler RequestHandler { get; set; }

        public IJavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        public event DependencyPropertyChangedEventHandler AddressChanged;
        public event DependencyPropertyChangedEventHandler TitleChanged;
        public event DependencyPropertyChangedEventHandler IsBrowserInitializedChanged;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<LoadErrorEventArgs> LoadError;
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<JavascriptMessageReceivedEventArgs> JavascriptMessageReceived;

        public void Load(string url)
        {
            Address = url;
        }

        public void Back()
        {
        }

        public void Forward()
        {
        }

        public void Stop()
        {
        }

        public void Reload()
        {
        }

        public void Print()
        {
        }

        /// <summary>
        /// The engine's browser; null until it is initialized.
        /// </summary>
        public IBrowser GetBrowser()
        {
            return null;
        }

        public IBrowserHost GetBrowserHost()
        {
            return GetBrowser()?.GetHost();
        }

        public void ExecuteScriptAsync(string script, params object[] args)
        {
        }

        public Task<JavascriptResponse> EvaluateScriptAsync(string script, params object[] args)
        {
            return Task.FromResult(new JavascriptResponse { Message = "The browser is not initialized.", Success = false });
        }

        public void Dispose()
        {
        }
    }
}
