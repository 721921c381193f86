/*
 * Pairs a nested Error, written under "error", with a flat status string. Either is left out when
 * null.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "error_response_model")]
    public class ErrorResponse
    {
        [DataMember(Name = "error", EmitDefaultValue = false)]
        public Error Error { get; set; }

        [DataMember(Name = "status", EmitDefaultValue = false)]
        public string Status { get; set; }
	}
}
