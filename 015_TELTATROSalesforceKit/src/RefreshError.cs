/*
 * Data contract for an error code and its description, both left null when absent.
 */
using System.Runtime.Serialization;

namespace TELTATRO.SalesforceKit;

[DataContract]
public class RefreshError
{
    [DataMember( Name = "error" )]
    public string? Error { get; set; }

    [DataMember( Name = "error_description" )]
    public string? Description { get; set; }
}
