namespace TELTATRO.SalesforceKit
{
  using System.Runtime.Serialization;

  /// <summary>
  /// The operation of a Bulk API job ("operation" of jobInfo).
  /// </summary>
  public enum OperationEnum
  {
    [EnumMember(Value = "upsert")]
    Upsert
  }

  /// <summary>
  /// The content type of a Bulk API job and of its batches ("contentType" of jobInfo).
  /// </summary>
  public enum ContentType
  {
    /// <summary>
    /// A zip holding request.txt, a JSON array of records, with the files it refers to.
    /// </summary>
    [EnumMember(Value = "ZIP_JSON")]
    ZippedJson
  }

  /// <summary>
  /// The state of a Bulk API job (Open to Closed, Aborted or Failed) or of one of its batches
  /// (Queued, InProgress, Completed, Failed or NotProcessed).
  /// </summary>
  public enum JobStateEnum
  {
    Open,
    Closed,
    Aborted,
    Failed,
    Queued,
    InProgress,
    Completed,
    NotProcessed
  }

  /// <summary>
  /// How the batches of a Bulk API job run.
  /// </summary>
  public enum ConcurrencyModeEnum
  {
    Parallel,
    Serial
  }

  /// <summary>
  /// The HTTP method of one sub-request of a composite batch.
  /// </summary>
  public enum MultiRecordBatchRequestMethod
  {
    POST,
    PATCH
  }

  /// <summary>
  /// The kind of change an update mapping asks for.
  /// </summary>
  public enum UpdateItemUpdateType
  {
    [EnumMember(Value = "update")]
    Update
  }
}
