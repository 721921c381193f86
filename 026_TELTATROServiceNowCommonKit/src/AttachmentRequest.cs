/*
 * Fixes Attachment's type argument to string, giving a non-generic attachment type.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
	[DataContract]
	public class AttachmentRequest : Attachment<string> { }
}
