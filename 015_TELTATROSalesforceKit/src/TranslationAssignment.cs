/*
 * Data contract naming a target language, with an optional assignee and due date, for one
 * translation request.
 */
using System;
using System.Runtime.Serialization;

namespace TELTATRO.SalesforceKit;

/// <summary>
/// Wire-format API definition for Knowledge object.
/// </summary>
[DataContract( Name="translation_assignment" )]
public class TranslationAssignment
{
    /// <summary>
    /// IsRequired makes DataContract deserialization throw when the language member is absent.
    /// </summary>
    [
        DataMember( Name = "language", IsRequired = true )
    ]
    public string? Language { get; set; }

    [
        DataMember( Name = "assigneeId" )
    ]
    public string? AssigneeId { get; set; }

    [
        DataMember( Name = "dueDate" )
    ]
    public DateTime? DueDate { get; set; }
}
