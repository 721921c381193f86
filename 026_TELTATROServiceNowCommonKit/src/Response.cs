/*
 * A generic envelope that reads or writes a payload of type T under the "result" key.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract]
	public class Response<T>
    {
		[DataMember(Name = "result", EmitDefaultValue = false)]
        public T Result { get; set; }
    }
}
