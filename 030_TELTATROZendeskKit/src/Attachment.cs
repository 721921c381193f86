/*
 * Describes article attachments for data-contract JSON. It holds a paged list envelope keyed
 * article_attachments, a single-item envelope, the attachment record and a request body that
 * carries only attachment ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TELTATRO.CoreKit;

namespace TELTATRO.ZendeskKit
{
    [DataContract]
    public class AttachmentsEnvelope : PageListBase<Attachment>
    {
        [DataMember(Name = "article_attachments")]
        public List<Attachment> Attachments
        {
            get => Data;
            set => Data = value;
        }
    }

    [DataContract]
    public class AttachmentEnvelope
    {
        [DataMember(Name = "article_attachment", IsRequired = true)]
        public Attachment Attachment { get; set; }
    }


    [DataContract]
    public class Attachment
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public UInt64? Id { get; set; }

        /// <summary>
        /// Required with EmitDefaultValue = false, so deserialization fails without a url key, and
        /// serializing an attachment whose Url is null throws.
        /// </summary>
        [DataMember(Name = "url", EmitDefaultValue = false, IsRequired = true)]
        public string Url { get; set; }

        [DataMember(Name = "article_id", EmitDefaultValue = false)]
        public UInt64? ArticleId { get; set; }

        [DataMember(Name = "file_name", EmitDefaultValue = false)]
        public string FileName { get; set; }

        [DataMember(Name = "content_url", EmitDefaultValue = false)]
        public Uri ContentUrl
        {
            get;
            set;
        }

        [DataMember(Name = "content_type", EmitDefaultValue = false)]
        public string ContentType { get; set; }

        [DataMember(Name = "size", EmitDefaultValue = false)]
        public int? Size { get; set; }

        [DataMember(Name = "inline", EmitDefaultValue = false)]
        public bool? Inline { get; set; }
    }

    /// <summary>
    /// Serializes as an object with one attachment_ids array. A null list is written as null, since
    /// EmitDefaultValue keeps its default of true here.
    /// </summary>
    [DataContract]
    public class BulkAttachments
    {
        [DataMember(Name = "attachment_ids")]
        public List<UInt64> AttachmentIds { get; set; }
    }
}
