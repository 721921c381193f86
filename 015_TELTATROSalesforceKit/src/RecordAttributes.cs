/*
 * Data contract pairing a record type with a reference id; either may be null.
 */
using System.Runtime.Serialization;

namespace TELTATRO.SalesforceKit;

[DataContract]
public class RecordAttributes
{
    [DataMember( Name = "type" )]
    public string? Type { get; set; }

    [DataMember( Name = "referenceId" )]
    public string? ReferenceId { get; set; }
}
