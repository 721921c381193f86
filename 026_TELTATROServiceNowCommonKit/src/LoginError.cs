/*
 * Holds an error string and its description under error and error_description. Unlike
 * ErrorResponse, both are flat strings with no nested model.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "login_response_model")]
    public class LoginError
    {
        [DataMember(Name = "error", EmitDefaultValue = false)]
        public string Error { get; set; }

        [DataMember(Name = "error_description", EmitDefaultValue = false)]
        public string Description { get; set; }
	}
}
