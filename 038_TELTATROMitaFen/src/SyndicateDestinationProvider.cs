/*
 * Provides the "syndicate" publishing destination: it creates the options control, resolves the
 * host, and logs in or out by a credential dialog or embedded web authentication. Both login paths
 * save the credential in a PasswordSafe keyed by host and directory. When an options control
 * exists they also set its ClickUrl, which GetHostName reads back. During web login,
 * SyndicateWebAuthenticationScript strips the scheme from the typed domain and fetches the
 * server's auth config. It then raises AuthConfigChanged so that the dialog reads the cookie named
 * by the server's context name.
 */
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.WpfKit.Dialogs;
using TELTATRO.WpfKit.Extensions;

using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;

namespace TELTATRO.MitaFen;

public class AuthConfigChangedEventArgs : EventArgs
{
    public AuthConfig AuthConfig { get; set; }

    public AuthConfigChangedEventArgs(AuthConfig authConfig)
    {
        AuthConfig = authConfig;
    }
}

public class SyndicateWebAuthenticationScript : WpfKit.WebAuthenticationControlScriptObject
{
    /// <summary>
    /// A public delegate field, not an event: += adds a handler, but assigning with = replaces all
    /// existing ones.
    /// </summary>
    public EventHandler<AuthConfigChangedEventArgs> AuthConfigChanged;

    public override async Task<string> UpdateDomain(string domain)
    {
        try
        {
            domain = Regex.Replace(domain, @"^[a-zA-Z]+://", string.Empty);
            await base.UpdateDomain(domain);
            var uri = base.Control.AuthorizationUri.Uri;
            
            Url url = new Url($"{uri.Scheme}://{uri.Authority}");
            using (SyndicateClient client = new()
            {
                Root = url,
            })
            {
                // The handlers run before LoginUrl is returned. The client is disposed once the
                // config is fetched.
                var authConfig = await client.GetAuthConfigAsync();
                this.AuthConfigChanged?.Invoke(this, new AuthConfigChangedEventArgs(authConfig));
                return authConfig.LoginUrl;
            }
        }
        catch
        {
            // Any failure, such as a network error or a null config, yields null without raising
            // AuthConfigChanged.
            return null;
        }
    }
}


public class SyndicateDestinationProvider : DestinationProvider
{
    public override string DestinationType => "syndicate";

    public override string Name => S.Get(16, "Alnenia Syndicate");

    public override CommonInterfacesKit.IPluginLicenseController PluginLicenseController
    {
        get
        {
            return null;
        }
    }

    public override bool IsEnabled => true;

    public override bool HasLogout => true;

    /// <summary>
    /// Indicates if the provider has a basic username:password login.
    /// </summary>
    public override bool HasBasicLogin => GlobalVariables.DebugMode;

    protected SyndicateDestinationOptions Options { get; set; }
    /// <summary>
    /// Disposes any earlier control before creating a new one, so Options always points at the
    /// latest control.
    /// </summary>
    public override object CreateDestinationOptionsControl()
    {
        if (Options != null && !Options.IsDisposed)
        {
            Options.Dispose();
            Options = null;
        }

        return Options = new SyndicateDestinationOptions();
    }

    public override string GetHostName(bool isSandbox = false)
    {
        if (!String.IsNullOrEmpty(Options?.ClickUrl))
        {
            Url url = new Url(Options.ClickUrl, UrlParseOptions.Default, UriKind.RelativeOrAbsolute);
            return url.Host;
        }

        return "core-subdomain.host.example";
    }

    public override string GetPath() => "api/v3/authenticate";

    public override bool Login(object refw,
                               IUserAssistant ua,
                               string directory,
                               Registry passwordRegistryRoot,
                               bool isSandbox = false,
                               bool isBasicLogin = false)
    {
        // ua and isSandbox are ignored. Web login shows the landing page.
        if (isBasicLogin)
        {
            return ShowBasicLoginDialog(refw, directory, passwordRegistryRoot);
        }

        return ShowWebLoginDialog(directory, passwordRegistryRoot, true);
    }

    public override bool Logout(object refw,
                                IUserAssistant ua,
                                string directory,
                                Registry passwordRegistryRoot,
                                bool isSandbox = false,
                                bool isBasicLogin = false)
    {
        if(isBasicLogin)
        {
            // Basic logout is left to the base class, which is told isBasicLogin = false.
            return base.Logout(refw, ua, directory, passwordRegistryRoot, isSandbox, false);
        }

        // Opens the web dialog at login/logout without the landing page. Logout counts as done
        // when the dialog ends without an authenticated token.
        return !ShowWebLoginDialog(directory, passwordRegistryRoot, false, "login/logout");
    }

    private bool ShowBasicLoginDialog(object refw, string directory, Registry passwordRegistryRoot)
    {
        // A throwaway publisher acts as the dialog's login provider. The dialog may change its
        // Host, since AllowServerChange is on.
        Publisher publisher = Publisher.Create("syndicate");
        publisher.Host = GetHostName();
        publisher.Directory = directory;

        using (LoginDialog dialog = new())
        {
            dialog.RegistryFolder = Publisher.SafeRegistryFolder;
            dialog.PasswordRegistryRoot = passwordRegistryRoot;
            dialog.LoginProvider = publisher;
            dialog.DisplayAnonymousLogin = false;
            dialog.PersistCredentials = false;
            dialog.AlternateTitle = "Login Credentials";
            dialog.AllowServerChange = true;
            if (dialog.Run((refw as AppKit.Dialog)) == DialogResult.OK)
            {
                // We need to reload the safe, since the user may have changed servers, which would cause us to
                // lose the credentials for the new server.
                PasswordSafe safe = new PasswordSafe(Publisher.SafeRegistryFolder,
                                                     passwordRegistryRoot);
                safe.Load();
                safe.AddCredential(publisher.Host, publisher.Directory, publisher.User, publisher.Password);
                safe.Save();

                // Options is null when no options pane was created before the login.
                if (this.Options != null)
                {
                    // Always uses https, whatever scheme the server was entered with.
                    this.Options.ClickUrl = "https://" + publisher.Host;
                }
                return true;
            }
        }

        return false;
    }

    private bool ShowWebLoginDialog(string directory, Registry passwordRegistryRoot, bool useLandingPage, string path="login")
    {
        // Set by the Authenticated handler while the modal dialog runs, then read once ShowDialog
        // returns.
        bool isAuthenticated = false;
        string host = GetHostName();
        PasswordSafe safe = new PasswordSafe(Publisher.SafeRegistryFolder,
                                             passwordRegistryRoot);
        safe.Load();
        // The context name comes from the slot that the Authenticated handler fills with the
        // token's Scope. It starts as the cookie name until the server's config replaces it.
        safe.LookupCredential(host, directory, out string contextName, out string token);

        AuthorizationUri authorizationUri = new AuthorizationUri
        {
            Domain = host,
            Endpoint = path,
            Parameters = new AuthorizationParameters
            {
                RedirectUri = new Uri($"https://{host}/login/success"),
            }
        };
        SimpleRequestUri tokenUri = new SimpleRequestUri
        {
            Domain = host,
            Endpoint = "login/logout",
        };
        CookieRequestUri cookieRequestUri = new CookieRequestUri
        {
            Domain = host,
            CookieName = contextName,
        };
        // The landing page appears only for login; logout passes null.
        Url udl = useLandingPage
            ? new Url("resources:Alnenia/Pages/LandingPage.html", UrlParseOptions.Default, UriKind.RelativeOrAbsolute)
            : null;
        using (WpfKit.Dialogs.WebAuthenticationDialog dialog = new WpfKit.Dialogs.WebAuthenticationDialog())
        {
            dialog.WindowTitle = S.Get(17, "Syndicate Login");
            SyndicateWebAuthenticationScript scriptObject = new SyndicateWebAuthenticationScript();
            // Once the script fetches the auth config, the cookie read switches to the server's
            // context name.
            scriptObject.AuthConfigChanged += (object sender, AuthConfigChangedEventArgs args) =>
            {
                dialog.Control.CookieRequestUri.CookieName = args.AuthConfig.ContextName;
            };
            dialog.Configure(authorizationUri,
                             tokenUri,
                             null,
                             cookieRequestUri,
                             udl,
                             AppKit.TokenPayloadType.Cookie,
                             scriptObject);
            // Null tokens are ignored. The credential is keyed by the dialog's final authority,
            // which differs from host if the user changed domain.
            dialog.Authenticated += delegate (object o, AuthenticationEventArgs aea)
            {
                if(aea.Token != null)
                {
                    safe.AddCredential(dialog.AuthorizationUri.Uri.Authority, directory, aea.Token.Scope, aea.Token.AccessToken);
                    safe.Save();
                    isAuthenticated = true;
                }
            };
            // The minimum size works out to 610 by 627 and the starting size to 672 by 699.
            dialog.MinWidth = 550 + 60;
            dialog.MinHeight = 580 + 47;
            dialog.Width = 550 + 122;
            dialog.Height = 580 + 119;
            dialog.SetOwner();
            dialog.ShowDialog();
            if (isAuthenticated && this.Options != null)
            {
                // Keeps the authenticated scheme and authority, so the next GetHostName returns
                // this server.
                this.Options.ClickUrl = $"{dialog.AuthorizationUri.Uri.Scheme}://{dialog.AuthorizationUri.Uri.Authority}";
            }
            return isAuthenticated;
        }
    }
}
