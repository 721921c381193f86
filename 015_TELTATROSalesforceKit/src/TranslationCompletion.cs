using System.Runtime.Serialization;

namespace TELTATRO.SalesforceKit
{
    /// <summary>
    /// Wire-format API definition for translation completion object.
    /// </summary>
    [DataContract( Name="translation_completion" )]
    public class TranslationCompletion
    {
        /// <summary>
        /// Required, so false is always sent explicitly rather than omitted.
        /// </summary>
        [DataMember( Name = "complete", IsRequired = true )]
        public bool Complete { get; set; }
    }
}
