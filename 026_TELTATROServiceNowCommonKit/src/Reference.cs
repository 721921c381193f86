/*
 * Carries a link Uri and a value string. Neither is required, and each is left out of output when
 * null.
 */
using System;
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "reference")]
	public class Reference
    {
		[DataMember(Name = "link", IsRequired = false, EmitDefaultValue = false)]
		public Uri Link { get; set; }

		[DataMember(Name = "value", IsRequired = false, EmitDefaultValue = false)]
		public string Value { get; set; }
    }
}
