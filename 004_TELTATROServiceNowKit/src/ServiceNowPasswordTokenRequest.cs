/*
 * Adds a user name and password to the token request for the password grant, serialized under the
 * keys "username" and "password".
 */
using System.Runtime.Serialization;
using TELTATRO.AppKit;

namespace TELTATRO.ServiceNowKit
{
    public class ServiceNowPasswordTokenRequest : TokenRequest
    {
        /// <summary>
        /// With EmitDefaultValue false, a null value is left out of the serialized output rather
        /// than written as null.
        /// </summary>
        [DataMember(Name = "username", EmitDefaultValue = false)]
        public virtual string Username { get; set; }

        [DataMember(Name = "password", EmitDefaultValue = false)]
        public virtual string Password { get; set; }
    }
}
