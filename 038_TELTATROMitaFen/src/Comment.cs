/*
 * Data contract for a comment on a document version, with its text, author details and created and
 * edited times kept as strings. Every member has EmitDefaultValue set to false, so a serializer
 * that honors these attributes leaves out null strings and zero integers.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
    [DataContract]
	public class Comment
	{
        [DataMember(Name = "class", EmitDefaultValue = false)]
        public string Class { get; set; }

        /// <summary>
        /// With EmitDefaultValue false, an Id of 0 is not written at all, so a comment without an
        /// id is sent without the "id" key.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int Id { get; set; }

        [DataMember(Name = "guid", EmitDefaultValue = false)]
        public string Guid { get; set; }

        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }

        [DataMember(Name = "documentVersionId", EmitDefaultValue = false)]
        public int DocumentVersionId { get; set; }

        [DataMember(Name = "authorId", EmitDefaultValue = false)]
        public int AuthorId { get; set; }

        [DataMember(Name = "authorName", EmitDefaultValue = false)]
        public string AuthorName { get; set; }

        [DataMember(Name = "authorEmail", EmitDefaultValue = false)]
        public string AuthorEmail { get; set; }

        /// <summary>
        /// Both dates are plain strings; nothing here parses them or checks their format.
        /// </summary>
        [DataMember(Name = "dateCreated", EmitDefaultValue = false)]
        public string DateCreated { get; set; }

        [DataMember(Name = "dateEdited", EmitDefaultValue = false)]
		public string DateEdited { get; set; }
    }
}
