/*
 * Carries an error's message and detail text under the error_model contract name. Null members are
 * not written.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "error_model")]
	public class Error
    {
		[DataMember(Name = "message", EmitDefaultValue = false)]
		public string Message { get; set; }

		[DataMember(Name = "detail", EmitDefaultValue = false)]
		public string Detail { get; set; }
	}
}
