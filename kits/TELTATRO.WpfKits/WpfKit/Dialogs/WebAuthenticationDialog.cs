using System;
using System.Runtime.CompilerServices;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.WpfKit.Dialogs
{
    /// <summary>
    /// The outcome of a web sign-in: the token, or the error that ended it.
    /// </summary>
    public class AuthenticationEventArgs : EventArgs
    {
        public TokenResponse Token { get; set; }

        public Exception Error { get; set; }
    }

    /// <summary>
    /// A modal browser window in which the user signs in to a web service: Configure names the
    /// pages and how the token comes back, Authenticated tells the outcome, and ShowDialog is true
    /// when the sign-in ended with a token. The sign-in's steps are the Control's; the window
    /// (WebAuthenticationWindow) is made only when shown, so the type itself holds no WPF.
    /// </summary>
    public class WebAuthenticationDialog : IDisposable
    {
        /// <summary>
        /// Where set, does the user's part in place of the window (a program that signs in
        /// without a user, or where WPF does not run) and returns what the window's ShowDialog
        /// would; it ends the sign-in through the dialog's Control, as the window does.
        /// </summary>
        public static Func<WebAuthenticationDialog, bool?> ShowInPlace { get; set; }

        public WebAuthenticationControl Control { get; } = new WebAuthenticationControl();

        public string WindowTitle { get; set; }

        public double MinWidth { get; set; }

        public double MinHeight { get; set; }

        public double Width { get; set; } = 672;

        public double Height { get; set; } = 623;

        /// <summary>
        /// The window the dialog is shown over (a native handle); zero for none.
        /// </summary>
        public IntPtr OwnerHandle { get; set; }

        public AuthorizationUri AuthorizationUri => Control.AuthorizationUri;

        public string EnteredDomain => Control.EnteredDomain;

        public event EventHandler<AuthenticationEventArgs> Authenticated
        {
            add { Control.Authenticated += value; }
            remove { Control.Authenticated -= value; }
        }

        public void Configure(AuthorizationUri authorizationUri, SimpleRequestUri loginUri, TokenRequestUri tokenUri, CookieRequestUri cookieUri,
            IUrl landingPageUrl, TokenPayloadType tokenType, WebAuthenticationControlScriptObject scriptObject)
        {
            Control.Configure(authorizationUri, loginUri, tokenUri, cookieUri, landingPageUrl, tokenType, scriptObject ?? new WebAuthenticationControlScriptObject());
        }

        public bool? ShowDialog()
        {
            return ShowInPlace != null ? ShowInPlace(this) : ShowWindow();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool? ShowWindow()
        {
            var window = new WebAuthenticationWindow(Control)
            {
                Title = WindowTitle ?? string.Empty,
                MinWidth = MinWidth,
                MinHeight = MinHeight,
                Width = Width,
                Height = Height
            };
            if (OwnerHandle != IntPtr.Zero)
                new System.Windows.Interop.WindowInteropHelper(window).Owner = OwnerHandle;
            return window.ShowDialog();
        }

        public void Dispose()
        {
        }
    }
}
