using System;
using System.Collections.Generic;
using System.Linq;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// How a web sign-in hands over its token: as the JSON reply of a token request that trades
    /// the authorization code, or as a cookie the service sets once the user has signed in.
    /// </summary>
    public enum TokenPayloadType
    {
        JsonBody,
        Cookie
    }

    /// <summary>
    /// An address on a service's domain: https://Domain/Endpoint.
    /// </summary>
    public class SimpleRequestUri
    {
        public string Domain { get; set; }

        public string Endpoint { get; set; }

        public virtual Uri Uri => new Uri($"https://{Domain}/{Endpoint}");
    }

    /// <summary>
    /// The page a web sign-in starts at: the endpoint with the authorization parameters as its
    /// query.
    /// </summary>
    public class AuthorizationUri : SimpleRequestUri
    {
        public AuthorizationParameters Parameters { get; set; }

        public override Uri Uri => new Uri(base.Uri + (Parameters?.Query ?? string.Empty));
    }

    /// <summary>
    /// The query of an OAuth authorization request; only the parameters that are set are sent.
    /// </summary>
    public class AuthorizationParameters
    {
        public string ClientId { get; set; }

        public Uri RedirectUri { get; set; }

        public string ResponseType { get; set; }

        public string Scope { get; set; }

        public string CodeChallengeMethod { get; set; }

        public string CodeChallenge { get; set; }

        public string State { get; set; }

        /// <summary>
        /// "?client_id=...&amp;redirect_uri=...", each value escaped; empty when none is set.
        /// </summary>
        public string Query
        {
            get
            {
                var parameters = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("client_id", ClientId),
                    new KeyValuePair<string, string>("redirect_uri", RedirectUri?.AbsoluteUri),
                    new KeyValuePair<string, string>("response_type", ResponseType),
                    new KeyValuePair<string, string>("scope", Scope),
                    new KeyValuePair<string, string>("code_challenge_method", CodeChallengeMethod),
                    new KeyValuePair<string, string>("code_challenge", CodeChallenge),
                    new KeyValuePair<string, string>("state", State)
                };
                var set = parameters.Where(p => p.Value != null).Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)).ToList();
                return set.Count == 0 ? string.Empty : "?" + string.Join("&", set);
            }
        }
    }

    /// <summary>
    /// The token endpoint is an address on the service's domain too.
    /// </summary>
    public partial class TokenRequestUri : SimpleRequestUri
    {
    }

    /// <summary>
    /// The cookie that carries the token once the user has signed in to the domain.
    /// </summary>
    public class CookieRequestUri : SimpleRequestUri
    {
        public string CookieName { get; set; }
    }
}
