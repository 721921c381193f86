using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit.Dialogs;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// The steps of a web sign-in that WebAuthenticationDialog's browser goes through: the start
    /// page (a landing page that asks for the domain, or the authorization page), the domain the
    /// user entered, and the end of the sign-in at the redirect address, where the authorization
    /// code is traded for a token (JsonBody) or the token is read from a cookie (Cookie). It holds
    /// no WPF, so the same steps run where the browser cannot be shown.
    /// </summary>
    public class WebAuthenticationControl
    {
        public AuthorizationUri AuthorizationUri { get; private set; }

        /// <summary>
        /// A page the browser visits before the sign-in starts (a sign-out page, so that the
        /// sign-in starts without a session); may be null.
        /// </summary>
        public SimpleRequestUri LoginUri { get; private set; }

        public TokenRequestUri TokenRequestUri { get; private set; }

        public CookieRequestUri CookieRequestUri { get; private set; }

        public IUrl LandingPageUrl { get; private set; }

        public TokenPayloadType TokenType { get; private set; }

        public WebAuthenticationControlScriptObject ScriptObject { get; private set; }

        /// <summary>
        /// The domain the user entered on the landing page.
        /// </summary>
        public string EnteredDomain { get; set; }

        public event EventHandler<AuthenticationEventArgs> Authenticated;

        /// <summary>
        /// Raised when the browser is to go to another page (the sign-in page once the domain is
        /// known).
        /// </summary>
        public event EventHandler<Uri> NavigationRequested;

        public void Configure(AuthorizationUri authorizationUri, SimpleRequestUri loginUri, TokenRequestUri tokenUri, CookieRequestUri cookieUri,
            IUrl landingPageUrl, TokenPayloadType tokenType, WebAuthenticationControlScriptObject scriptObject)
        {
            AuthorizationUri = authorizationUri;
            LoginUri = loginUri;
            TokenRequestUri = tokenUri;
            CookieRequestUri = cookieUri;
            LandingPageUrl = landingPageUrl;
            TokenType = tokenType;
            ScriptObject = scriptObject;
            EnteredDomain = authorizationUri?.Domain;
            if (scriptObject != null)
                scriptObject.Control = this;
        }

        /// <summary>
        /// The first page: the landing page when there is one, else the authorization page.
        /// </summary>
        public Uri StartUri => LandingPageUrl != null ? new Uri(LandingPageUrl.ToFileSystemPath()) : AuthorizationUri.Uri;

        /// <summary>
        /// Puts one domain in place of another in every address of the sign-in (the redirect
        /// addresses too).
        /// </summary>
        public void Substitute(string from, string to)
        {
            foreach (var uri in new SimpleRequestUri[] { AuthorizationUri, LoginUri, TokenRequestUri, CookieRequestUri })
            {
                if (uri != null && string.Equals(uri.Domain, from, StringComparison.OrdinalIgnoreCase))
                    uri.Domain = to;
            }
            if (AuthorizationUri?.Parameters != null)
                AuthorizationUri.Parameters.RedirectUri = Substitute(AuthorizationUri.Parameters.RedirectUri, from, to);
            if (TokenRequestUri?.TokenRequestPayload != null)
                TokenRequestUri.TokenRequestPayload.RedirectUri = Substitute(TokenRequestUri.TokenRequestPayload.RedirectUri, from, to);
        }

        private static Uri Substitute(Uri uri, string from, string to)
        {
            if (uri == null || !string.Equals(uri.Authority, from, StringComparison.OrdinalIgnoreCase))
                return uri;
            return new Uri(uri.Scheme + "://" + to + uri.PathAndQuery + uri.Fragment);
        }

        /// <summary>
        /// The landing page's part once the user has entered the domain: the script object names
        /// the sign-in page, and the browser goes there.
        /// </summary>
        public async Task SubmitDomainAsync(string domain)
        {
            string next = await ScriptObject.UpdateDomain(domain);
            if (!string.IsNullOrEmpty(next))
                NavigationRequested?.Invoke(this, new Uri(next));
        }

        /// <summary>
        /// Whether the browser has reached the address the sign-in ends at (the query aside).
        /// </summary>
        public bool IsRedirect(Uri uri)
        {
            Uri redirect = AuthorizationUri?.Parameters?.RedirectUri;
            return redirect != null && uri != null && uri.IsAbsoluteUri &&
                string.Equals(uri.GetLeftPart(UriPartial.Path).TrimEnd('/'), redirect.GetLeftPart(UriPartial.Path).TrimEnd('/'), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Ends the sign-in at the redirect address: trades the code it carries for a token, or
        /// reads the token from the cookies the browser holds for the cookie's domain
        /// ("name=value; name=value"). Raises Authenticated with the token or the error.
        /// </summary>
        public async Task<AuthenticationEventArgs> CompleteAsync(Uri redirected, string cookies = null)
        {
            var result = new AuthenticationEventArgs();
            try
            {
                result.Token = TokenType == TokenPayloadType.Cookie ? ReadCookie(cookies) : await RequestTokenAsync(redirected);
            }
            catch (Exception e)
            {
                result.Error = e;
            }
            Authenticated?.Invoke(this, result);
            return result;
        }

        private TokenResponse ReadCookie(string cookies)
        {
            string name = CookieRequestUri?.CookieName;
            string value = (cookies ?? string.Empty).Split(';').Select(c => c.Split(new[] { '=' }, 2))
                .Where(c => c.Length == 2 && c[0].Trim() == name).Select(c => c[1].Trim()).FirstOrDefault();
            if (string.IsNullOrEmpty(value))
                throw new InvalidOperationException(string.Format("The sign-in set no cookie '{0}'.", name));
            return new TokenResponse { AccessToken = value, Scope = name };
        }

        private async Task<TokenResponse> RequestTokenAsync(Uri redirected)
        {
            var query = (redirected.Query ?? string.Empty).TrimStart('?').Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p[0].Length > 0)
                .GroupBy(p => Uri.UnescapeDataString(p[0])).ToDictionary(g => g.Key, g => g.First().Length > 1 ? Uri.UnescapeDataString(g.First()[1].Replace('+', ' ')) : string.Empty);
            if (query.TryGetValue("error", out var error))
                throw new InvalidOperationException(query.TryGetValue("error_description", out var description) && description.Length > 0 ? description : error);
            string state = AuthorizationUri?.Parameters?.State;
            if (state != null && (!query.TryGetValue("state", out var returned) || returned != state))
                throw new InvalidOperationException("The sign-in answered with another state than the one sent.");
            if (!query.TryGetValue("code", out var code) || code.Length == 0)
                throw new InvalidOperationException("The sign-in answered without an authorization code.");

            TokenRequest payload = TokenRequestUri.TokenRequestPayload;
            payload.Code = code;
            using (var root = new WebRequestRoot())
            {
                try
                {
                    return await root[TokenRequestUri.Uri.AbsoluteUri][Requests.POST].InvokeAsync<TokenResponse, TokenRequest>(payload);
                }
                catch (HttpWebException e)
                {
                    throw new HttpWebException(e.ResponseMessage, await ReadErrorAsync(e));
                }
            }
        }

        /// <summary>
        /// The description of an OAuth error reply, else its error code, else the status.
        /// </summary>
        private static async Task<string> ReadErrorAsync(HttpWebException e)
        {
            try
            {
                var reply = Codecs.Json.Decode<TokenErrorResponse>(await e.ResponseMessage.Content.ReadAsByteArrayAsync());
                if (!string.IsNullOrEmpty(reply?.ErrorDescription))
                    return reply.ErrorDescription;
                if (!string.IsNullOrEmpty(reply?.Error))
                    return reply.Error;
            }
            catch (Exception)
            {
                // Not an OAuth error body: the status tells.
            }
            return e.Message;
        }
    }
}
