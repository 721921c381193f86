namespace TELTATRO.SalesforceKit
{
  using System.Collections.Generic;
  using System.Runtime.Serialization;
  using TELTATRO.CoreKit;

  /// <summary>
  /// Used to create a SObject tree as a single request.
  /// </summary>
  [DataContract]
  public class MultiRecordCreateRequest
  {
    /// <summary>
    /// Gets or sets the SObject records.
    /// </summary>
    [DataMember(Name = @"records")]
    public List<Dictionary<string, object>> Records { get; set; }
  }
}
