/*
 * Data contract for a parent–child link between two content objects within one document version.
 * Zero ids are left out when serialized.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
    [DataContract]
    public class ContentObjectLink
    {
        [DataMember(Name = "class", EmitDefaultValue = false)]
        public string Class { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int Id { get; set; }

        [DataMember(Name = "documentVersionId", EmitDefaultValue = false)]
        public int DocumentVersionId { get; set; }

        /// <summary>
        /// ParentId and ChildId hold the ids of the linked content objects; an unset id of 0 is not
        /// emitted.
        /// </summary>
        [DataMember(Name = "parentId", EmitDefaultValue = false)]
        public int ParentId { get; set; }

        [DataMember(Name = "childId", EmitDefaultValue = false)]
        public int ChildId { get; set; }
    }
}
