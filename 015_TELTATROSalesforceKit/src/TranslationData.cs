/*
 * Mirrors a translation record received from the API, with nested additional information and a
 * publish status kept as its wire string.
 */
using System;
using System.Runtime.Serialization;
using TELTATRO.CoreKit;
using PublishStatus = TELTATRO.SalesforceKit.SalesforceFileTransporter.PublishStatus;

namespace TELTATRO.SalesforceKit;

/// <summary>
/// Wire-format API definition for Knowledge object.
/// </summary>
[DataContract( Name="translation_data" )]
public class TranslationData
{
    /// <summary>
    /// Nested object, left null when additionalInformation is absent.
    /// </summary>
    [DataMember( Name = "additionalInformation" )]
    public TranslationAdditionalData? AdditionalInformation { get; set; }

    [DataMember( Name = "articleId" )]
    public string? ArticleId { get; set; }

    [DataMember( Name = "articleNumber" )]
    public string? ArticleNumber { get; set; }

    [DataMember( Name = "articleVersionId" )]
    public string? ArticleVersionId { get; set; }

    [DataMember( Name = "assigneeId" )]
    public string? AssigneeId { get; set; }

    [DataMember( Name = "complete" )]
    public bool Complete { get; set; }

    /// <summary>
    /// Nullable, so a missing due date stays null rather than becoming DateTime.MinValue.
    /// </summary>
    [DataMember( Name = "dueDate" )]
    public DateTime? DueDate { get; set; }

    [DataMember( Name = "instruction" )]
    public string? Instruction { get; set; }

    [DataMember( Name = "language" )]
    public string? Language { get; set; }

    [DataMember( Name = "locked" )]
    public bool Locked { get; set; }

    [DataMember( Name = "outOfDate" )]
    public bool OutOfDate { get; set; }

    [DataMember( Name = "publishStatus" )]
    public string? PublishStatusLiteral { get; set; }
    
    /// <summary>
    /// Converts PublishStatusLiteral on every read through GetEnum. Unlike PublishConfiguration,
    /// there is no setter, so changes must go through the literal.
    /// </summary>
    [IgnoreDataMember]
    public PublishStatus PublishStatus => PublishStatusLiteral.GetEnum<PublishStatus>();

    /// <summary>
    /// Held as an int here, whereas PublishConfiguration carries versionNumber as a string.
    /// </summary>
    [DataMember( Name = "versionNumber")]
    public int VersionNumber { get; set; }
}
