/*
 * Connects publishing to a Zendesk help center. Login runs an OAuth authorization-code flow with
 * PKCE inside an embedded web dialog, whose script can rewrite the host once the user enters their
 * domain. On success the refresh and access tokens go into the password safe under the entered
 * domain and directory. The options control, if one was created, then gets that domain as its URL,
 * and GetHostName reads the host from it on later calls.
 */
using System;
using System.Net.Http;
using System.Windows.Forms;
using System.Windows;
using System.Xml.Serialization;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.WpfKit;
using TELTATRO.WpfKit.Extensions;
using TELTATRO.WpfKit.Dialogs;
using S = TELTATRO.ZendeskKit.S;

namespace TELTATRO.ZendeskKit
{
	/// <summary>DestinationProvider for Zendesk publishing</summary>
	public class ZendeskDestinationProvider : DestinationProvider
	{
		private static readonly string AuthenticationDialogTitle = S.Get(83, "Enter Credentials...");

		/// <inheritdoc/>
		public override string DestinationType => "zendesk";

		/// <inheritdoc/>
		public override string Name => S.Get(88, "Northwind Connect for Zendesk");

		/// <inheritdoc/>
		public override bool HasLogout => true;
		/// <inheritdoc/>
		public override bool SyncsWithCommonHost => false;

		/// <inheritdoc/>
		public override IPluginLicenseController PluginLicenseController => ZendeskLicenseController.Shared;

		/// <summary>Gets the user interface to supply profile options</summary>
		protected ZendeskDestinationOptions Options { get; set; }

		/// <inheritdoc/>
		public override object CreateDestinationOptionsControl()
		{
			// Only one options control is kept: a live earlier one is disposed before the new one
			// replaces it.
			if (Options != null && !Options.IsDisposed)
			{
				Options.Dispose();
				Options = null;
			}

			return Options = new ZendeskDestinationOptions();
		}

		/// <summary>
		/// Gets the host name of the Zendesk site
		/// </summary>
		public override string GetHostName(bool isSandbox = false)
		{
			if (Options?.ClickUrl is string clickUrl && !string.IsNullOrEmpty(clickUrl))
			{
				return new Url(clickUrl, UrlParseOptions.None, UriKind.RelativeOrAbsolute).Host;
			}

			return "subdomain.zendesk.com";
		}

		/// <inheritdoc/>
		public override string GetPath() => "oauth/authorizations/new";

		/// <inheritdoc/>
		public override bool Login(object refw, IUserAssistant ua, string directory, Registry passwordRegistryRoot, bool isSandbox = false, bool isBasicLogin = false)
		{
			// Do the authentication
			var hasTokens = false;
			var accessToken = string.Empty;
			var refreshToken = string.Empty;
			Exception authError = null;
			var destinationHost = GetHostName();

			// The challenge travels with the authorization request and the verifier with the token
			// request; the S256 method means the server checks the hash of the verifier against
			// the challenge.
			var (verifier, codeChallenge) = GeneratePkceCodes();

			var authorizationUri = new AuthorizationUri()
			{
				Domain = destinationHost,
				Endpoint = "oauth/authorizations/new",
				Parameters = new AuthorizationParameters()
				{
					ClientId = "YOUR_CLIENT_ID",
					RedirectUri = new System.Uri("https://www.vendor.example/zendesk/auth/callback/"),
					ResponseType = "code",
					Scope = "read hc:write",
					CodeChallengeMethod = "S256",
					CodeChallenge = codeChallenge,
					State = "goodtogo"
				}
			};
			var tokenUri = new TokenRequestUri()
			{
				Domain = destinationHost,
				Endpoint = "oauth/tokens",
				TokenRequestPayload = new TokenRequest()
				{
					ClientId = "YOUR_CLIENT_ID",
					CodeVerifier = verifier,
					GrantType = "authorization_code",
					RedirectUri = new System.Uri("https://www.vendor.example/zendesk/auth/callback/"),
					ExpiresIn = 172800, // two days
					RefreshTokenExpiresIn = 7776000 // ninety days
				}
			};
			var landingPageUrl = new Url("resources:Zendesk/Pages/LandingPage.html", UrlParseOptions.None, UriKind.RelativeOrAbsolute);

			using (var dialog = new WebAuthenticationDialog())
			{
				dialog.WindowTitle = AuthenticationDialogTitle;
				dialog.Configure(
					authorizationUri,
					loginUri: null,
					tokenUri,
					cookieUri: null,
					landingPageUrl,
					tokenType: TokenPayloadType.JsonBody,
					new ZendeskWebAuthenticationScript());
				// The handler writes into the captured locals; a token sets hasTokens, otherwise
				// an error is kept for reporting after the dialog closes.
				dialog.Authenticated += (sender, args) =>
				{
					if (args.Token is { } token)
					{
						accessToken = token.AccessToken;
						refreshToken = token.RefreshToken;
						hasTokens = true;
					}
					else if (args.Error is { } error)
					{
						authError = error;
					}
				};
				dialog.MinWidth = 610;
				dialog.MinHeight = 460;
				dialog.Width = 672;
				dialog.Height = 623;
				dialog.SetOwner();
				// Both conditions are needed: a dialog closed with OK but no token still counts as
				// a failed login.
				if (dialog.ShowDialog() == true && hasTokens)
				{
					var passwordSafe = new TELTATRO.CoreKit.PasswordSafe(Publisher.SafeRegistryFolder, passwordRegistryRoot);
					// Stored under the domain the user actually entered, not the default host
					// computed before the dialog opened.
					passwordSafe.AddCredential(dialog.EnteredDomain, directory, refreshToken, accessToken);
					passwordSafe.Save();
					if (Options != null)
					{
						// Updating ClickUrl makes later GetHostName calls return the signed-in
						// domain.
						Options.ClickUrl = $"https://{dialog.EnteredDomain}";
					}
					return true;
				}

				if (authError != null)
				{
					// Only a captured error is reported; a cancelled dialog returns false
					// silently.
					ua.ReportException(String.Format("Unable to log in to Zendesk: {0}", authError.Message));
				}

				return false;
			}

		}

	}
}
