namespace TELTATRO.SalesforceKit
{
  using System.Runtime.Serialization;

  /// <summary>
  /// Represents a result created from inserting, updating or upserting a batch in Salesforce.
  /// </summary>
  [DataContract]
  public class BulkBatchResult
  {
    /// <summary>
    /// Gets or sets the Id of the batch that was modified.
    /// </summary>
    [DataMember(Name = @"id")]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the batch was successfully modified.
    /// </summary>
    [DataMember(Name = @"success")]
    public bool Success { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the batch was created.
    /// </summary>
    [DataMember(Name = @"created")]
    public bool Created { get; set; }

    /// <summary>
    /// Gets or sets the errors the ocurred during the modification.
    /// </summary>
    [DataMember(Name = @"errors")]
    public RestError[] Errors { get; set; }
  }
}
