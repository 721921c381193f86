/*
 * Data contract of document details sent when a document version is updated.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
    [DataContract]
    public class DocumentDetails
    {
        [DataMember(Name = "author", EmitDefaultValue = false)]
        public string Author { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(Name = "languages", EmitDefaultValue = false)]
        public string Languages { get; set; }

        /// <summary>
        /// ResourceType is a plain string here, unlike the enum in ContentObject.
        /// </summary>
        [DataMember(Name = "resourceType", EmitDefaultValue = false)]
        public string ResourceType { get; set; }

        /// <summary>
        /// With EmitDefaultValue false, a UseCdn of false is left out of the output.
        /// </summary>
        [DataMember(Name = "useCdn", EmitDefaultValue = false)]
        public bool UseCdn { get; set; }
    }
}
