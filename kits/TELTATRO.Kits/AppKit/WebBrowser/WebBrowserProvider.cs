using System.Windows.Forms;

namespace TELTATRO.AppKit.WebBrowser
{
    /// <summary>
    /// Makes the embedded browsers.
    /// </summary>
    public partial interface IWebBrowserProvider
    {
        IWebBrowser CreateWebBrowser(BrowserType browserType);

        /// <summary>
        /// The browser placed in the control, made and placed there when it has none.
        /// </summary>
        IWebBrowser AcquireWebBrowser(object parentControl);
    }

    /// <summary>
    /// The provider of Windows Forms browsers (WebBrowserEx). Shared is the provider the program
    /// uses; a program with another engine replaces it.
    /// </summary>
    public class WebBrowserProvider : IWebBrowserProvider
    {
        public static IWebBrowserProvider Shared { get; set; } = new WebBrowserProvider();

        public IWebBrowser CreateWebBrowser(BrowserType browserType)
        {
            return new WebBrowserEx { Dock = DockStyle.Fill };
        }

        public IWebBrowser AcquireWebBrowser(object parentControl)
        {
            var parent = (Control)parentControl;
            foreach (Control child in parent.Controls)
            {
                if (child is IWebBrowser existing)
                    return existing;
            }

            var browser = CreateWebBrowser(BrowserType.Standard);
            parent.Controls.Add((Control)browser);
            return browser;
        }
    }
}
