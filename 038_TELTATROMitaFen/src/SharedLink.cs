/*
 * Data contract for a shared link record, using camelCase member names. Every member has
 * EmitDefaultValue = false, so on serialization nulls, zero ints and false bools are dropped.
 * Members missing from the input keep their C# defaults on reading.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
    [DataContract]
    public class SharedLink
    {
        [DataMember(Name = "class", EmitDefaultValue = false)]
        public string Class { get; set; }

        [DataMember(Name = "accessCounter", EmitDefaultValue = false)]
        public int AccessCounter { get; set; }
        /// <summary>
        /// A false value is never written, so a serialized false and an absent flag look the same.
        /// This also holds for WhiteListExempt, OpenInIframe, IsPublic, IsForThinPackage and
        /// Enabled.
        /// </summary>
        [DataMember(Name = "isIntegration", EmitDefaultValue = false)]
        public bool IsIntegration { get; set; }
        /// <summary>
        /// Null when the member is absent, not an empty list, so check for null before enumerating.
        /// </summary>
        [DataMember(Name = "labels", EmitDefaultValue = false)]
        public List<Label> Labels { get; set; }
        /// <summary>
        /// Kept as the raw string; no date parsing happens here.
        /// </summary>
        [DataMember(Name = "dateCreated", EmitDefaultValue = false)]
        public string DateCreated { get; set; }
        /// <summary>
        /// An Id of 0 is omitted on write, as are DocumentId, FolderId and AccessCounter when 0.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int Id { get; set; }
        [DataMember(Name = "whitelistExempt", EmitDefaultValue = false)]
        public bool WhiteListExempt { get; set; }
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }
        [DataMember(Name = "openInIframe", EmitDefaultValue = false)]
        public bool OpenInIframe { get; set; }
        [DataMember(Name = "documentId", EmitDefaultValue = false)]
        public int DocumentId { get; set; }
        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }
        [DataMember(Name = "token", EmitDefaultValue = false)]
        public string Token { get; set; }
        [DataMember(Name = "isPublic", EmitDefaultValue = false)]
        public bool IsPublic { get; set; }
        [DataMember(Name = "isForThinPackage", EmitDefaultValue = false)]
        public bool IsForThinPackage { get; set; }
        [DataMember(Name = "enabled", EmitDefaultValue = false)]
        public bool Enabled { get; set; }
        [DataMember(Name = "documentName", EmitDefaultValue = false)]
        public string DocumentName { get; set; }
        [DataMember(Name = "folderName", EmitDefaultValue = false)]
        public string FolderName { get; set; }
        [DataMember(Name = "folderId", EmitDefaultValue = false)]
        public int FolderId { get; set; }
        [DataMember(Name = "publisherName", EmitDefaultValue = false)]
        public string PublisherName { get; set; }
    } //CLASS_END
} //NAMESPACE_END
