namespace TELTATRO.SalesforceKit
{
  using System;
  using System.Runtime.Serialization;
  using TELTATRO.CoreKit;

  /// <summary>
  /// Represents a bulk job info response.
  /// </summary>
  [DataContract(Name = @"jobInfo", Namespace = @"http://www.force.com/2009/06/asyncapi/dataload")]
  public class BulkJobInfo
  {
    /// <summary>
    /// Gets or sets the job Id.
    /// </summary>
    [DataMember(Name = @"id")]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the operation.
    /// </summary>
    [IgnoreDataMember]
    public OperationEnum Operation { get; set; }

    /// <summary>
    /// Gets or sets the operation literal.
    /// </summary>
    [DataMember(Name = @"operation")]
    public string OperationLiteral { get { return Operation.GetLiteral(); } set { Operation = value.GetEnum<OperationEnum>(); } }

    /// <summary>
    /// Gets or sets the object.
    /// </summary>
    [DataMember(Name = @"object")]
    public string Object { get; set; }

    /// <summary>
    /// Gets or sets the Id of the user who created the job.
    /// </summary>
    [DataMember(Name = @"createdById")]
    public string CreatedById { get; set; }

    /// <summary>
    /// Gets or sets the created date.
    /// </summary>
    [IgnoreDataMember]
    public DateTime CreatedDate { get; set; }

    /// <summary>
    /// Gets or sets the created date literal.
    /// </summary>
    [DataMember(Name = @"createdDate")]
    public string CreatedDateLiteral { get { return CreatedDate.ToString("%K"); } set { CreatedDate = DateTime.Parse(value); } }

    /// <summary>
    /// Gets or sets the system modified date.
    /// </summary>
    [IgnoreDataMember]
    public DateTime SystemModStamp { get; set; }

    /// <summary>
    /// Gets or sets the system modified date literal.
    /// </summary>
    [DataMember(Name = @"systemModStamp")]
    public string SystemModStampLiteral { get { return SystemModStamp.ToString("%K"); } set { SystemModStamp = DateTime.Parse(value); } }

    /// <summary>
    /// Gets or sets the job state.
    /// </summary>
    [IgnoreDataMember]
    public JobStateEnum State { get; set; }

    /// <summary>
    /// Gets or sets the job state literal.
    /// </summary>
    [DataMember(Name = @"state")]
    public string StateLiteral { get { return State.GetLiteral(); } set { State = value.GetEnum<JobStateEnum>(); } }

    /// <summary>
    /// Gets or sets the concurrency mode.
    /// </summary>
    [IgnoreDataMember]
    public ConcurrencyModeEnum ConcurrencyMode { get; set; }

    /// <summary>
    /// Gets or sets the concurrency mode literal.
    /// </summary>
    [DataMember(Name = @"concurrencyMode")]
    public string ConcurrencyModeLiteral { get { return ConcurrencyMode.GetLiteral(); } set { ConcurrencyMode = value.GetEnum<ConcurrencyModeEnum>(); } }

    /// <summary>
    /// Gets or sets the content type.
    /// </summary>
    [IgnoreDataMember]
    public ContentType ContentType { get; set; }

    /// <summary>
    /// Gets or sets the content type literal.
    /// </summary>
    [DataMember(Name = @"contentType")]
    public string ContentTypeLiteral { get { return this.ContentType.GetLiteral(); } set { this.ContentType = value.GetEnum<ContentType>(); } }

    /// <summary>
    /// Gets or sets the number of batches queued.
    /// </summary>
    [DataMember(Name = @"numberBatchesQueued")]
    public int NumberOfBatchesQueued { get; set; }

    /// <summary>
    /// Gets or sets the number of batches in process.
    /// </summary>
    [DataMember(Name = @"numberBatchesInProgress")]
    public int NumberOfBatchesInProgress { get; set; }

    /// <summary>
    /// Gets or sets the number of batches completed.
    /// </summary>
    [DataMember(Name = @"numberBatchesCompleted")]
    public int NumberOfBatchesCompleted { get; set; }

    /// <summary>
    /// Gets or sets the number of batches failed.
    /// </summary>
    [DataMember(Name = @"numberBatchesFailed")]
    public int NumberOfBatchesFailed { get; set; }

    /// <summary>
    /// Gets or sets the total number of batches.
    /// </summary>
    [DataMember(Name = @"numberBatchesTotal")]
    public int NumberOfBatchesTotal { get; set; }

    /// <summary>
    /// Gets or sets the API version.
    /// </summary>
    [DataMember(Name = @"apiVersion")]
    public string ApiVersion { get; set; }

    /// <summary>
    /// Gets or sets the number of records failed.
    /// </summary>
    [DataMember(Name = @"numberRecordsFailed")]
    public int NumberOfRecordsFailed { get; set; }

    /// <summary>
    /// Gets or sets the total processing time.
    /// </summary>
    [DataMember(Name = @"totalProcessingTime")]
    public long TotalProcessingTime { get; set; }

    /// <summary>
    /// Gets or sets the API active processing time.
    /// </summary>
    [DataMember(Name = @"apiActiveProcessingTime")]
    public long ApiActiveProcessingTime { get; set; }

    /// <summary>
    /// Gets or sets the Apex processing time.
    /// </summary>
    [DataMember(Name = @"apexProcessingTime")]
    public long ApexProcessingTime { get; set; }
  }
}
