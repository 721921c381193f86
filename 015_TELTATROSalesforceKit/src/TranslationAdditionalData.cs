/*
 * Carries permission flags, version markers and descriptive strings for a translation, bound by
 * DataContract serialization to camel-case JSON names.
 */
using System.Runtime.Serialization;

namespace TELTATRO.SalesforceKit;

/// <summary>
/// Wire-format API definition for Knowledge object.
/// </summary>
[DataContract( Name="translation_additional_data" )]
public class TranslationAdditionalData
{
    /// <summary>
    /// A bool member whose key is missing from the input stays false, so an absent permission reads
    /// as false rather than failing.
    /// </summary>
    [DataMember( Name = "canArchive" )]
    public bool CanArchive { get; set; }

    [DataMember( Name ="canDelete" )]
    public bool CanDelete { get; set; }

    [DataMember( Name = "canEdit" )]
    public bool CanEdit { get; set; }

    [DataMember( Name = "canPublish" )]
    public bool CanPublish { get; set; }

    [DataMember( Name = "data" )]
    public string? Data { get; set; }

    [DataMember( Name = "latestVersion" )]
    public bool LatestVersion { get; set; }

    [DataMember( Name = "masterVersion" )]
    public bool MasterVersion { get; set; }

    [DataMember( Name = "summary" )]
    public string? Summary { get; set; }

    [DataMember( Name = "title" )]
    public string? Title { get; set; }

    [DataMember( Name = "type" )]
    public string? Type { get; set; }

    [DataMember( Name = "url" )]
    public string? Url { get; set; }
}
