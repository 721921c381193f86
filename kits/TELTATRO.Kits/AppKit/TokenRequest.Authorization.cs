using System.Runtime.Serialization;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The fields of an authorization-code grant with PKCE and of token lifetimes (seconds).
    /// </summary>
    public partial class TokenRequest
    {
        [DataMember(Name = "code_verifier", EmitDefaultValue = false)]
        public virtual string CodeVerifier { get; set; }

        [DataMember(Name = "expires_in", EmitDefaultValue = false)]
        public virtual int? ExpiresIn { get; set; }

        [DataMember(Name = "refresh_token_expires_in", EmitDefaultValue = false)]
        public virtual int? RefreshTokenExpiresIn { get; set; }
    }

    /// <summary>
    /// The error reply of an OAuth token endpoint (RFC 6749, 5.2).
    /// </summary>
    [DataContract]
    public class TokenErrorResponse
    {
        [DataMember(Name = "error", EmitDefaultValue = false)]
        public string Error { get; set; }

        [DataMember(Name = "error_description", EmitDefaultValue = false)]
        public string ErrorDescription { get; set; }
    }
}
