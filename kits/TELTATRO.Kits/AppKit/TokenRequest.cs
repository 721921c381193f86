/*
 * Defines the OAuth token request, its reply and the target that carries a request.
 * FormEncodedQuery turns a request's set properties into a form body through reflection, so it
 * also picks up members added in other parts or in derived classes. The reply types are filled by
 * DataContract deserialization under the wire names that their DataMember attributes give.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The body of an OAuth token request. Derived requests add their own [DataMember] fields;
    /// FormEncodedQuery sends every field that is set.
    /// </summary>
    [DataContract]
    public partial class TokenRequest
    {
        /// <summary>
        /// EmitDefaultValue = false only affects DataContract serialization; FormEncodedQuery drops
        /// null values by its own test, so an empty string is still sent, e.g. Code = "" gives
        /// "code=".
        /// </summary>
        [DataMember(Name = "grant_type", EmitDefaultValue = false)]
        public virtual string GrantType { get; set; }

        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public virtual string ClientId { get; set; }

        [DataMember(Name = "client_secret", EmitDefaultValue = false)]
        public virtual string ClientSecret { get; set; }

        [DataMember(Name = "refresh_token", EmitDefaultValue = false)]
        public virtual string RefreshToken { get; set; }

        [DataMember(Name = "code", EmitDefaultValue = false)]
        public virtual string Code { get; set; }

        [DataMember(Name = "redirect_uri", EmitDefaultValue = false)]
        public virtual Uri RedirectUri { get; set; }

        [DataMember(Name = "scope", EmitDefaultValue = false)]
        public virtual string Scope { get; set; }

        /// <summary>
        /// The set fields as an application/x-www-form-urlencoded body, e.g.
        /// "grant_type=refresh_token&amp;client_id=abc&amp;refresh_token=xyz".
        /// </summary>
        public string FormEncodedQuery
        {
            get
            {
                // Takes the public instance properties of the runtime type that carry a DataMember
                // attribute, keyed by the attribute's Name or, without one, the property name.
                // Null values, including an int? with no value, are dropped; the rest become
                // invariant-culture text and pass through EscapeDataString, so Scope "a b" becomes
                // "scope=a%20b" and RedirectUri is sent as its escaped full text.
                var fields = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Select(p => new { Property = p, Member = p.GetCustomAttribute<DataMemberAttribute>() })
                    .Where(f => f.Member != null)
                    .Select(f => new { Name = f.Member.Name ?? f.Property.Name, Value = f.Property.GetValue(this) })
                    .Where(f => f.Value != null)
                    .Select(f => Uri.EscapeDataString(f.Name) + "=" + Uri.EscapeDataString(Convert.ToString(f.Value, System.Globalization.CultureInfo.InvariantCulture)));
                return string.Join("&", fields);
            }
        }
    }

    /// <summary>
    /// The reply of an OAuth token endpoint.
    /// </summary>
    [DataContract]
    public class TokenResponse
    {
        [DataMember(Name = "access_token", EmitDefaultValue = false)]
        public string AccessToken { get; set; }

        [DataMember(Name = "refresh_token", EmitDefaultValue = false)]
        public string RefreshToken { get; set; }

        [DataMember(Name = "token_type", EmitDefaultValue = false)]
        public string TokenType { get; set; }

        [DataMember(Name = "scope", EmitDefaultValue = false)]
        public string Scope { get; set; }

        /// <summary>
        /// Not nullable: a reply without expires_in leaves this at 0.
        /// </summary>
        [DataMember(Name = "expires_in", EmitDefaultValue = false)]
        public long ExpiresIn { get; set; }
    }

    /// <summary>
    /// Where and what to send to get a token.
    /// </summary>
    public partial class TokenRequestUri
    {
        public TokenRequest TokenRequestPayload { get; set; }
    }
}
