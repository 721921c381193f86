/*
 * Declares its own "result" member holding a UserResult instead of using Response<T>. These
 * members set no EmitDefaultValue, so nulls are written rather than skipped.
 */
using System.Runtime.Serialization;

namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract]
    public class UserRoleInheritance
    {
        [DataMember(Name = "result")]
        public UserResult Result { get; set; }
    }

    [DataContract]
    public  class UserResult 
    {
        [DataMember(Name = "user_name")]
        public string UserName { get; set; }

        [DataMember(Name = "from_group")]
        public System.Collections.Generic.List<string> FromGroup { get; set; }

        [DataMember(Name = "from_role")]
        public System.Collections.Generic.List<string> FromRole { get; set; }
    }
}
