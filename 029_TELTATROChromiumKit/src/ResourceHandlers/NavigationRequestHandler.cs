using System;
using System.Linq;
using CefSharp;
using CefSharp.Handler;

namespace TELTATRO.ChromiumKit.ResourceHandlers
{
    /// <summary>
    /// Lets the browser go only where the navigation filter allows; with Microsoft sign-on on,
    /// Microsoft's sign-in pages are allowed too, so a sign-in can pass through them.
    /// </summary>
    public class NavigationRequestHandler : RequestHandler
    {
        private static readonly string[] MicrosoftSignInHosts = { "login.microsoftonline.com", "login.live.com", "login.windows.net" };

        private readonly Func<string, bool> _navigationAllowed;
        private readonly Func<bool> _enableMicrosoftSSO;

        public NavigationRequestHandler(Func<string, bool> navigationAllowed, Func<bool> enableMicrosoftSSO)
        {
            _navigationAllowed = navigationAllowed;
            _enableMicrosoftSSO = enableMicrosoftSSO;
        }

        /// <summary>
        /// True cancels the navigation.
        /// </summary>
        protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            if (_enableMicrosoftSSO() && Uri.TryCreate(request.Url, UriKind.Absolute, out var uri)
                && MicrosoftSignInHosts.Contains(uri.Host, StringComparer.OrdinalIgnoreCase))
                return false;
            return !_navigationAllowed(request.Url);
        }
    }
}
