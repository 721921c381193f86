/*
 * Data contract for an OAuth2 token response with access_token, token_type and expires_in.
 * ExpiresIn is an int, so an absent value reads back as 0.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen.Models 
{
    //TYPE: Class
    /// <summary>
    /// OAuth2 token response.
    /// </summary>
    [DataContract]
    public class OAuthResponse
    {
        [DataMember(Name = "access_token", EmitDefaultValue = false)]
        public string AccessToken { get; set; }
        [DataMember(Name = "token_type", EmitDefaultValue = false)]
        public string TokenType { get; set; }
        [DataMember(Name = "expires_in", EmitDefaultValue = false)]
        public int ExpiresIn { get; set; }
    }
    

}//NAMESPACE_END
