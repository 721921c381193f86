using System.Windows.Controls;
using System.Windows.Forms.Integration;
using TELTATRO.AppKit.WebBrowser;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// A WPF panel holding an embedded browser from the shared provider: a WPF browser as its
    /// child, a Windows Forms one inside a WindowsFormsHost.
    /// </summary>
    public class WebBrowserPanel : Border
    {
        private IWebBrowser _webBrowser;

        public IWebBrowser WebBrowser
        {
            get
            {
                if (_webBrowser == null)
                {
                    _webBrowser = WebBrowserProvider.Shared.CreateWebBrowser(BrowserType.Standard);
                    Child = _webBrowser as System.Windows.UIElement ?? new WindowsFormsHost { Child = (System.Windows.Forms.Control)_webBrowser };
                }
                return _webBrowser;
            }
        }
    }
}
