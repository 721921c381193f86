using System;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.WpfKit.PaneViews.WebBrowser
{
    /// <summary>
    /// An editor that shows a page (a file or web address) in a browser. Where no browser
    /// engine runs (Mono), the page is shown as text in a CustomWebBrowser and navigation is
    /// followed by Navigate alone. Holds no WPF type (its namespace is the WPF kit's).
    /// </summary>
    public class WebBrowserEditorBase : Editor
    {
        private CustomWebBrowser _textView;

        public Dialog OwnerDialog { get; set; }

        public bool ShowOpenInXmlEditorCommand { get; set; } = true;

        /// <summary>
        /// The browser, or null where none can run.
        /// </summary>
        public System.Windows.Forms.WebBrowser WebBrowser { get; private set; }

        /// <summary>
        /// The text the page shows (where no browser engine runs).
        /// </summary>
        public string PageText => _textView?.DocumentVisibleText;

        public override void Init()
        {
            if (Type.GetType("Mono.Runtime") == null)
            {
                WebBrowser = new System.Windows.Forms.WebBrowser { Dock = DockStyle.Fill };
                WebBrowser.Navigating += (o, e) => OnNavigating(e);
                Controls.Add(WebBrowser);
            }
            else
            {
                _textView = new CustomWebBrowser { Dock = DockStyle.Fill };
                Controls.Add(_textView);
            }
            base.Init();
        }

        /// <summary>
        /// Shows the page at the url.
        /// </summary>
        public override Editor Open(IUrl url)
        {
            SourceUrl = url;
            Navigate(url.ToUrl().IsLocalFile ? new Uri(url.ToFileSystemPath()) : new Uri(url.ToString()));
            return this;
        }

        public void Navigate(Uri uri)
        {
            if (WebBrowser != null)
            {
                WebBrowser.Navigate(uri);
                return;
            }
            var e = new WebBrowserNavigatingEventArgs(uri, null);
            OnNavigating(e);
            if (!e.Cancel)
                _textView?.Navigate(uri.IsFile ? uri.LocalPath : uri.ToString());
        }

        /// <summary>
        /// The browser is about to go to a page; cancelling stays on the current one.
        /// </summary>
        public virtual void OnNavigating(WebBrowserNavigatingEventArgs e)
        {
        }
    }
}
