/*
 * Decides where a page's request for a new window goes, according to the PopupBehavior setting
 * read each time a request arrives: into the current browser, out to the system's default browser,
 * or into a popup window that Chromium creates itself.
 */
using System.Diagnostics;
using CefSharp;
using CefSharp.Handler;
using BrowserPopupBehavior = TELTATRO.AppKit.WebBrowser.BrowserPopupBehavior;

namespace TELTATRO.ChromiumKit.ResourceHandlers
{
    /// <summary>
    /// Pages that ask for a new window open as PopupBehavior says.
    /// </summary>
    public class ChromiumLifespanHandler : LifeSpanHandler
    {
        public BrowserPopupBehavior PopupBehavior { get; set; }

        protected override bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName,
            WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings,
            ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        {
            // The out parameter must be assigned on every path; null leaves any popup window to
            // Chromium rather than to a browser made here.
            newBrowser = null;
            switch (PopupBehavior)
            {
                case BrowserPopupBehavior.SameWindow:
                    chromiumWebBrowser.Load(targetUrl);
                    // Returning true cancels the popup, so the target is loaded only into the
                    // current browser.
                    return true;
                case BrowserPopupBehavior.ExternalBrowser:
                    // With shell execution the URL opens in the program the system associates with
                    // it.
                    Process.Start(new ProcessStartInfo(targetUrl) { UseShellExecute = true });
                    return true;
                default:
                    // False lets Chromium open the popup itself, as it would without this handler.
                    return false;
            }
        }
    }
}
