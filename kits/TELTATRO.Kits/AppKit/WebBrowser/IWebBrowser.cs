using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using TELTATRO.AppKit.WebBrowser.Events;

namespace TELTATRO.AppKit.WebBrowser
{
    /// <summary>
    /// An embedded browser, whatever engine it runs on.
    /// </summary>
    public partial interface IWebBrowser : IDisposable
    {
        /// <summary>
        /// Asked before the browser goes to an address; false keeps it from going there.
        /// </summary>
        Func<string, bool> NavigationAllowed { get; set; }

        /// <summary>
        /// Raised when the browser has gone to another address.
        /// </summary>
        event WebBrowserAddressChangedEventHandler AddressChanged;

        void Navigate(string url);

        /// <summary>
        /// The cookies of the browser's (shared) cookie store.
        /// </summary>
        Task<List<Cookie>> ReadCookiesAsync();

        Task DeleteCookiesAsync(IEnumerable<Cookie> cookiesToDelete);
    }

    /// <summary>
    /// The kinds of browser: Standard is the program's usual one.
    /// </summary>
    public enum BrowserType
    {
        Standard,
        WebBrowser,
        ChromiumBrowser,
        TorbeTraBrowser
    }
}
