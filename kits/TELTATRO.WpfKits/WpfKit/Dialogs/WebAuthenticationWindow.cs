using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using TELTATRO.AppKit;

namespace TELTATRO.WpfKit.Dialogs
{
    /// <summary>
    /// WebAuthenticationDialog's window: a browser that goes through the control's pages. The
    /// landing page calls the control's script object; at the redirect address the control ends
    /// the sign-in (the code is not sent to the redirect's site) and the window closes, true when
    /// a token came back.
    /// </summary>
    internal class WebAuthenticationWindow : WpfDialog
    {
        private readonly WebAuthenticationControl _control;
        private readonly WebBrowser _browser = new WebBrowser();
        private bool _started;

        public WebAuthenticationWindow(WebAuthenticationControl control)
        {
            _control = control;
            Content = _browser;
            _browser.ObjectForScripting = control.ScriptObject;
            _browser.Navigating += OnNavigating;
            _browser.LoadCompleted += OnLoadCompleted;
            control.NavigationRequested += OnNavigationRequested;
            Loaded += (o, e) =>
            {
                _started = control.LoginUri == null;
                _browser.Navigate(control.LoginUri?.Uri ?? control.StartUri);
            };
        }

        private void OnNavigationRequested(object sender, Uri uri)
        {
            Dispatcher.BeginInvoke((Action)(() => _browser.Navigate(uri)));
        }

        private async void OnNavigating(object sender, NavigatingCancelEventArgs e)
        {
            if (_control.TokenType != TokenPayloadType.JsonBody || !_control.IsRedirect(e.Uri))
                return;
            e.Cancel = true;
            var result = await _control.CompleteAsync(e.Uri);
            DialogResult = result.Token != null;
        }

        private async void OnLoadCompleted(object sender, NavigationEventArgs e)
        {
            if (!_started)
            {
                _started = true;
                _browser.Navigate(_control.StartUri);
                return;
            }
            if (_control.TokenType != TokenPayloadType.Cookie || !_control.IsRedirect(e.Uri))
                return;
            var result = await _control.CompleteAsync(e.Uri, System.Windows.Application.GetCookie(_control.CookieRequestUri.Uri));
            DialogResult = result.Token != null;
        }

        protected override void CleanUp()
        {
            _control.NavigationRequested -= OnNavigationRequested;
            base.CleanUp();
        }
    }
}
