namespace TELTATRO.SalesforceKit
{
  using System.Collections.Generic;
  using System.Runtime.Serialization;

  /// <summary>
  /// Represents a multi-record batch request.
  /// </summary>
  [DataContract]
  public class MultiRecordBatchRequest
  {
    /// <summary>
    /// Gets or sets the batch requests.
    /// </summary>
    [DataMember(Name = @"batchRequests")]
    public List<MultiRecordBatchRequestItem> BatchRequests { get; set; }
  }
}
