/*
 * Decodes an upload response: an envelope whose upload key holds a token, a single attachment and
 * a list of attachments.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace TELTATRO.ZendeskKit
{
    [DataContract]
    public class UploadResultEnvelope            
    {
        [DataMember(Name = "upload", EmitDefaultValue = false)]
        public UploadResult Upload { get; set; }
    }

    [DataContract]
    public class UploadResult            
    {
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [DataMember(Name = "attachment")]
        public UploadAttachment Attachment { get; set; }

        [DataMember(Name = "attachments")]
        public List<UploadAttachment> Attachments { get; set; }
    }
}
