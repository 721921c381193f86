/*
 * Data contract for an OAuth2 client-credentials request. Each property maps to a snake_case
 * member, and EmitDefaultValue = false leaves unset (null) properties out when serialized.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen.Models
{
    /// <summary>
    /// OAuth2 client credentials request.
    /// </summary>
    [DataContract]
    public class OAuth2
    {
        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public string Client_Id { get; set; }

        [DataMember(Name = "client_secret", EmitDefaultValue = false)]
        public string Client_Secret { get; set; }

        [DataMember(Name = "grant_type", EmitDefaultValue = false)]
        public string Grant_Type { get; set; }

    }//CLASS_END
}//NAMESPACE_END
