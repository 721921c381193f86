/*
 * Fixes Attachment's type argument to Reference, giving a non-generic attachment type.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract]
	public class AttachmentResponse : Attachment<Reference> { }
}
