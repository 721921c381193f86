using System.Runtime.Serialization;
using TELTATRO.CoreKit;
using PublishStatus = TELTATRO.SalesforceKit.SalesforceFileTransporter.PublishStatus;

namespace TELTATRO.SalesforceKit;

/// <summary>
/// Publishing configuration transmitted to Salesforce when publishing.
/// </summary>
[DataContract( Name="publish_entity" )]
public class PublishConfiguration
{
    /// <summary>
    /// Publishing state.
    /// </summary>
    [DataMember( Name = "publishStatus", IsRequired = true )]
    public string? PublishStatusLiteral { get; set; }

    /// <inheritdoc cref="PublishStatusLiteral"/>
    [IgnoreDataMember]
    public PublishStatus PublishStatus
    {
        // A missing or unrecognised literal is mapped by GetEnum; setting the enum rewrites the
        // literal, so the two never drift apart.
        get => PublishStatusLiteral.GetEnum<PublishStatus>();
        set => PublishStatusLiteral = value.GetLiteral();
    }

    /// <summary>
    /// Publishing version.
    /// </summary>
    [DataMember( Name = "versionNumber", EmitDefaultValue = false )]
    public string? VersionNumber { get; set; }
}
