/*
 * Request body pairing an article id with the translation assignments to create for it.
 */
using System.Runtime.Serialization;
using TELTATRO.CoreKit;

namespace TELTATRO.SalesforceKit
{
    /// <summary>
    /// Wire-format API definition for Knowledge object.
    /// </summary>
    [DataContract( Name="translation_submission" )]
    public class TranslationSubmission
    {
        [
            DataMember( Name = "articleId", IsRequired = true )
        ]
        public string? ArticleId { get; set; }

        /// <summary>
        /// IsRequired only checks that the member is present on deserialization, so an empty array
        /// still satisfies it.
        /// </summary>
        [
            DataMember( Name = "assignments", IsRequired = true )
        ]
        public TranslationAssignment[]? Assignments { get; set; }
    }
}
