using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.AppKit.WebBrowser;
using TELTATRO.AppKit.WebBrowser.Events;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.SalesforceKit.Controls;

namespace TELTATRO.SalesforceKit;

/// <summary>
/// Publishing destination that signs in through an embedded browser and stores the refresh token in
/// the password safe.
/// </summary>
public class SalesforceDestinationProvider : DestinationProvider
{
    /// <summary>
    /// Maximum time to wait for cookie deletion to complete during logout.
    /// </summary>
    private static readonly TimeSpan CookieDeleteTimeout = TimeSpan.FromSeconds( 5 );

    /// <summary>
    /// Salesforce domain suffixes owned by Salesforce. Used to identify Salesforce cookies for logout cleanup.
    /// </summary>
    static readonly string[] SalesforceCookieDomains = new[]
    {
        "salesforce.com",
        "force.com",
        "salesforce-setup.com",
        "visualforce.com",
    };

    #region Properties

    /// <summary>
    /// The literal string for the supported destination provider.
    /// </summary>
    public static string TypeString => "salesforce";

    /// <see cref="TELTATRO.PublishingKit.DestinationProvider.DestinationType"/>
    public override string DestinationType => TypeString;

    /// <see cref="TELTATRO.PublishingKit.DestinationProvider.Name"/>
    public override string Name => "TorbeTra Connect for Salesforce®";

    /// <see cref="TELTATRO.PublishingKit.DestinationProvider.HasDestinationId"/>
    public override bool HasDestinationId => true;

    /// <see cref="TELTATRO.PublishingKit.DestinationProvider.HasLogout"/>
    public override bool HasLogout => true;

    /// <see cref="TELTATRO.PublishingKit.DestinationProvider.HasSandbox"/>
    public override bool HasSandbox => true;

    /// <see cref="TELTATRO.PublishingKit.DestinationProvider.PluginLicenseController"/>
    public override IPluginLicenseController PluginLicenseController => SalesforceLicenseController.Shared;

    #endregion

    #region Methods

    /// <summary>
    /// Options control shown for this destination.
    /// </summary>
    public override object CreateDestinationOptionsControl()
    {
        return new SalesforceDestinationOptions();
    }

    /// <see cref="TELTATRO.PublishingKit.DestinationProvider.GetHostName"/>
    public override string GetHostName( bool isSandbox = false )
    {
        return SalesforceClient.GetLoginHost( isSandbox );
    }

    /// <see cref="TELTATRO.PublishingKit.DestinationProvider.GetPath"/>
    public override string GetPath()
    {
        return "services/oauth2/authorize";
    }

    /// <see cref="TELTATRO.PublishingKit.DestinationProvider.Login"/>
    public override bool Login( object refw, IUserAssistant ua, string directory, Registry passwordRegistryRoot, bool isSandbox = false, bool isBasicLogin = false )
    {
        var success = false;
        var host = GetHostName( isSandbox );

        #region Check princple network connection
        // Checked first so an offline machine gets a clear message instead of a blank browser.
        if ( !GlobalVariables.OperatingSystem.IsConnectedToInternet() )
        {
            ua.ReportException( S.Get( 67, "There is no network connection.  Please establish a network connection and try to log in again." ) );
            return success;
        }
        #endregion

        using ( var dialog = new Dialog() )
        {
            #region Event handlers
            void dialog_VisibleChanged( object? o, EventArgs eh )
            {
                // Sized on first show so the login page fits at any DPI; the minimum keeps it from
                // shrinking below that.
                dialog.MinimumSize = new System.Drawing.Size( dialog.Width = DpiScaleHelper.GetScaledIntX( 471 ), dialog.Height = DpiScaleHelper.GetScaledIntY( 674 ) );
                dialog.Text = S.Get( 41, "Salesforce Login" );
            }
            #endregion

            // Disposed with the dialog, after any awaited token exchange has finished or been
            // abandoned.
            using var client = new SalesforceClient { IsSandbox = isSandbox };
            var browserPanel = new WebBrowserPanel { Dock = DockStyle.Fill };
            var webBrowser = browserPanel.WebBrowser;
            var signingInLabel = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Font = new System.Drawing.Font( System.Drawing.SystemFonts.MessageBoxFont.FontFamily, 14 ), Text = "Logging in to Salesforce...", Visible = false };
            dialog.Controls.Add( browserPanel );
            dialog.Controls.Add( signingInLabel );
            // Redirect target registered for the app; the same string must go to both authorize
            // and token requests.
            var oauthCallbackBase = "https://" + host + "/services/oauth2/success";
            // The verifier stays local and only the challenge goes into the URL, so an intercepted
            // code cannot be redeemed on its own.
            var (codeVerifier, codeChallenge) = GeneratePkceCodes();
            // Guards against redeeming the code twice, since both the navigation hook and the
            // address change can reach the callback.
            bool codeReceived = false;

            // Returning false for the callback keeps the browser from loading the redirect page.
            webBrowser.NavigationAllowed = delegate ( String url )
            {
                if ( !url.StartsWith( oauthCallbackBase, StringComparison.OrdinalIgnoreCase ) )
                {
                    return true;
                }

                try
                {
                    // Marshalled to the UI thread; the dialog may already be closing, hence the
                    // catch below.
                    dialog.BeginInvoke( new Action( async () => await TryGetAuthTokenAndCreateCredentialAsync( new Uri( url ) ) ) );
                }
                catch ( Exception e ) when ( e is InvalidOperationException or ObjectDisposedException )
                {
                }

                return false;
            };
            dialog.VisibleChanged += dialog_VisibleChanged;
            // Catches sign-ins that land on the other login host, which would yield a token for
            // the wrong environment.
            webBrowser.AddressChanged += async delegate ( Object? o, WebBrowserAddressChangedEventArgs wbnea )
            {
                var addy = wbnea.NewUri;

                if ( !isSandbox && addy.Host == GetHostName( isSandbox: true ) )
                {
                    ua.ConfirmOK( S.Get( 70, "Logging into sandboxes is not allowed." ) );
                    dialog.Close();
                }

                if ( isSandbox && addy.Host == GetHostName( isSandbox: false ) )
                {
                    ua.ConfirmOK( S.Get( 42, "Attempts to login to a production or development domain will fail with SandBox Login enabled (this message should not be visible in non-debug mode release of flare)." ) );
                    dialog.Close();
                }

                // Ordinal, case-sensitive match, unlike the case-insensitive check in
                // NavigationAllowed.
                if ( addy.ToString().StartsWith( oauthCallbackBase ) )
                {
                    // After visiting the callback, we're done.  Get our authorization token
                    // and store it in our existing password safe - just as if we had logged
                    // in using username+password.
                    await TryGetAuthTokenAndCreateCredentialAsync( addy );
                    return;
                }
            };

            // A visibility change loads the URL into the browser.
            dialog.VisibleChanged += ( sender, args ) =>
            {
                // Yes - '%20' is a flavor of URL encoding - and in this case, double-encoding of the space between
                // 'api' and 'refresh_token'.  Would have prefered to pass the actual space char - but Salesforce's
                // failure message intercepts the ' ' char within the redirect uri and refuses to render as 
                // invalid redirect - instead telling me that I can't use https%3A%2F%2F - so that worked 
                var url = "https://" + host + "/" + directory + "?response_type=code" +
                          "&scope=api%20refresh_token" +
                          "&client_id=" + client.ClientID +
                          "&redirect_uri=" + oauthCallbackBase +
                          "&code_challenge=" + codeChallenge +
                          "&code_challenge_method=S256" +
                          "&state=goodtogo";
                // Runs on every visibility change, including hiding, so the authorize page may be
                // requested again.
                webBrowser.Navigate( url );
            };

            // Swaps the authorization code for tokens and saves them; returns quietly when a code
            // was already used or the dialog is gone.
            async Task TryGetAuthTokenAndCreateCredentialAsync( Uri req )
            {
                // url will be of the form "...?code=<authorization code>..."
                if ( codeReceived || dialog.IsDisposed )
                {
                    return;
                }

                // Checked on the raw query before parsing, so these markers match anywhere in it.
                if ( req.Query.Contains( "access_denied" ) )
                {
                    // user refused to authenticate TorbeTra Connect - no error message is correct
                    dialog.Close();
                    return;
                }
                else if ( req.Query.Contains( "OAUTH_APP_ACCESS_DENIED" ) )
                {
                    ua.ReportException( S.Get( 43, "Unable to log in using TorbeTra Connect. Please contact your Salesforce system administrator." ) );
                    dialog.Close();
                    return;
                }

                var queryArgs = HttpUtility.ParseQueryString( req.Query );
                var error = queryArgs["error"];

                if ( !string.IsNullOrEmpty( error ) )
                {
                    var description = queryArgs["error_description"];
                    ua.ReportException( string.IsNullOrEmpty( description ) ? error : description );
                    dialog.Close();
                    return;
                }

                // Redirects without a code are ignored and the dialog stays open.
                var authCode = queryArgs["code"];
                if ( string.IsNullOrEmpty( authCode ) )
                {
                    return;
                }

                // Set before the await so a second callback arriving during the exchange is
                // dropped.
                codeReceived = true;
                browserPanel.Visible = false;
                signingInLabel.Visible = true;

                try
                {
                    var token = await client.GetAuthTokenFromCodeAsync( authCode, oauthCallbackBase, codeVerifier );

                    // The user may have closed the dialog while the exchange ran; nothing is saved
                    // then.
                    if ( dialog.IsDisposed )
                    {
                        return;
                    }

                    #region Save refresh token and instance_url to registry
                    var safe = new PasswordSafe( Publisher.SafeRegistryFolder, passwordRegistryRoot );
                    safe.Load();
                    // Keyed by host and directory, which is how Logout finds it again.
                    safe.AddCredential( host, directory, token.IdLiteral!, token.RefreshToken! );
                    safe.Save();
                    #endregion

                    success = true;
                }
                catch ( Exception e )
                {
                    if ( dialog.IsDisposed )
                    {
                        return;
                    }

                    ua.ReportException( e.Message );
                }

                // Reached on both success and reported failure; success is read after Run returns.
                dialog.Close();
            }

            dialog.Run( owner: (IWin32Window)refw );
        }

        return success;
    }

    /// <see cref="TELTATRO.PublishingKit.DestinationProvider.Logout"/>
    public override bool Logout( object refw, IUserAssistant ua, string directory, Registry passwordRegistryRoot, bool isSandbox = false, bool isBasicLogin = false )
    {
        // Remove the user's refresh token from the password safe
        var safe = new PasswordSafe( Publisher.SafeRegistryFolder, passwordRegistryRoot );
        // A missing credential leaves refreshToken empty, which the revoke step skips.
        safe.Load();
        safe.LookupCredential( GetHostName( isSandbox ), directory, out _, out var refreshToken );
        safe.RemoveCredential( GetHostName( isSandbox ), directory );
        safe.Save();

        // Clear Salesforce cookies from the shared cookie container so that
        // the next login prompt shows the login page instead of silently reusing the session.
        // The async work runs on a separate thread and is awaited with a timeout.
        using ( var cookieBrowser = WebBrowserProvider.Shared.CreateWebBrowser( BrowserType.Standard ) )
        {
            try
            {
                // Bounded wait so a stuck cookie store cannot hold up logout; the browser is
                // disposed after at most 5 seconds.
                Task.Run( () => DeleteSalesforceCookiesAsync( cookieBrowser ) ).Wait( CookieDeleteTimeout );
            }
            catch ( AggregateException )
            {
                // Timeout or failure - still proceed with revokation, which won't wait.
            }
        }

        // Revoke the refresh token on a background task. Logout proceeds immediately so
        // that a disconnected machine doesn't hang waiting for the network call.
        _ = Task.Run( () => RevokeRefreshTokenAsync( refreshToken, isSandbox ) );

        // Always reports success, even when cookie removal or revocation fails.
        return true;
    }

    /// <summary>
    /// Revokes the given refresh token against the Salesforce token endpoint.
    /// </summary>
    /// <remarks>
    /// Fire-and-forget: an offline machine shouldn't wedge the logout flow waiting
    /// on a network round-trip. Any failure (no network, timeout, HTTP error) is swallowed.
    /// </remarks>
    private static async Task RevokeRefreshTokenAsync( string refreshToken, bool isSandbox )
    {
        // Nothing to revoke when no credential was stored.
        if ( string.IsNullOrEmpty( refreshToken ) )
        {
            return;
        }

        try
        {
            using var client = new SalesforceClient { IsSandbox = isSandbox };
            await client.RevokeTokenAsync( refreshToken );
        }
        catch ( Exception )
        {
            // Best-effort: the token is already removed locally; a stale token on the server
            // is preferable to hanging logout on a network failure.
        }
    }

    /// <summary>
    /// Reads all current cookies from the shared container and deletes Salesforce cookies.
    /// </summary>
    private static async Task DeleteSalesforceCookiesAsync( IWebBrowser webBrowser )
    {
        // A null browser or cookie list means there is nothing to delete.
        var cookies = webBrowser is null ? null : await webBrowser.ReadCookiesAsync();
        if ( cookies is null )
        {
            return;
        }

        var toDelete = cookies.FindAll( IsSalesforceCookie );
        if ( toDelete.Count > 0 )
        {
            await webBrowser!.DeleteCookiesAsync( toDelete );
        }
    }

    /// <summary>
    /// Determines whether the given cookie belongs to a Salesforce domain.
    /// </summary>
    private static bool IsSalesforceCookie( Cookie cookie )
    {
        // A leading dot is dropped so ".force.com" matches "force.com"; a null domain becomes
        // empty and matches nothing.
        var domain = cookie.Domain?.TrimStart( '.' ) ?? string.Empty;
        // Exact match or a subdomain only, so "notforce.com" does not match "force.com".
        return SalesforceCookieDomains.Any( d =>
            domain.Equals( d, StringComparison.OrdinalIgnoreCase ) ||
            domain.EndsWith( "." + d, StringComparison.OrdinalIgnoreCase ) );
    }
    #endregion

}
