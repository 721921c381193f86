/*
 * Data contract for an authentication context: a context name and its login URL.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
    [DataContract]
    public class AuthConfig
    {
        [DataMember(Name = "name")]
        public string ContextName { get; set; }

        [DataMember(Name = "loginUrl")]
        public string LoginUrl { get; set; }
    }
}
