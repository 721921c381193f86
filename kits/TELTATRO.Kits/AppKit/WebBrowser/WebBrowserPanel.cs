using System.Windows.Forms;

namespace TELTATRO.AppKit.WebBrowser
{
    /// <summary>
    /// A panel holding an embedded browser from the shared provider.
    /// </summary>
    public class WebBrowserPanel : UserControl
    {
        private IWebBrowser _webBrowser;

        public IWebBrowser WebBrowser => _webBrowser ??= WebBrowserProvider.Shared.AcquireWebBrowser(this);
    }
}
