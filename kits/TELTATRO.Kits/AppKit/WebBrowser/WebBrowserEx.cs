/*
 * Wraps the Windows Forms browser as an IWebBrowser. OnNavigating asks NavigationAllowed before
 * each navigation and cancels refused ones, and OnNavigated tracks the last address so that
 * AddressChanged is raised only on a real change. The cookie methods work through the current
 * page's document.cookie and complete synchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using TELTATRO.AppKit.WebBrowser.Events;

namespace TELTATRO.AppKit.WebBrowser
{
    /// <summary>
    /// The Windows Forms browser as an IWebBrowser. Its cookies are those its document sees.
    /// </summary>
    public partial class WebBrowserEx : System.Windows.Forms.WebBrowser, IWebBrowser
    {
        /// <summary>
        /// The last navigated address; it starts null, so the first navigation raises
        /// AddressChanged with a null old address.
        /// </summary>
        private string _address;

        public Func<string, bool> NavigationAllowed { get; set; } = url => true;

        public event WebBrowserAddressChangedEventHandler AddressChanged;

        protected override void OnNavigating(System.Windows.Forms.WebBrowserNavigatingEventArgs e)
        {
            // A null Url skips the check; base runs afterwards, so Navigating handlers already see
            // e.Cancel set.
            if (e.Url != null && !NavigationAllowed(e.Url.ToString()))
                e.Cancel = true;
            base.OnNavigating(e);
        }

        protected override void OnNavigated(System.Windows.Forms.WebBrowserNavigatedEventArgs e)
        {
            base.OnNavigated(e);
            string old = _address;
            _address = e.Url?.ToString();
            if (_address != old)
                AddressChanged?.Invoke(this, new WebBrowserAddressChangedEventArgs(old, _address));
        }

        public Task<List<Cookie>> ReadCookiesAsync()
        {
            var cookies = new List<Cookie>();
            string text = Document?.Cookie;
            if (!string.IsNullOrEmpty(text) && Url != null)
            {
                // "a=1; b" yields a with value 1 and b with an empty value; document.cookie gives
                // neither path nor domain, so "/" and the current host are used.
                foreach (var pair in text.Split(';').Select(p => p.Trim()).Where(p => p.Length > 0))
                {
                    int equals = pair.IndexOf('=');
                    string name = equals < 0 ? pair : pair.Substring(0, equals);
                    string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
                    cookies.Add(new Cookie(name, value, "/", Url.Host));
                }
            }
            return Task.FromResult(cookies);
        }

        public Task DeleteCookiesAsync(IEnumerable<Cookie> cookiesToDelete)
        {
            if (Document != null)
            {
                foreach (var cookie in cookiesToDelete)
                    Document.Cookie = $"{cookie.Name}=; expires=Thu, 01 Jan 1970 00:00:00 GMT; path={cookie.Path}";
            }
            return Task.CompletedTask;
        }
    }
}
