namespace TELTATRO.SalesforceKit
{
  using System;
  using System.Runtime.Serialization;
  using TELTATRO.CoreKit;

  /// <summary>
  /// Represents a bulk batch info response.
  /// </summary>
  [DataContract(Name = @"batchInfo", Namespace = @"http://www.force.com/2009/06/asyncapi/dataload")]
  public class BulkBatchInfo
  {
    /// <summary>
    /// Gets or sets the batch Id.
    /// </summary>
    [DataMember(Name = @"id")]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the job Id.
    /// </summary>
    [DataMember(Name = @"jobId")]
    public string JobId { get; set; }

    /// <summary>
    /// Gets or sets the state.
    /// </summary>
    [IgnoreDataMember]
    public JobStateEnum State { get; set; }

    /// <summary>
    /// Gets or sets the state literal.
    /// </summary>
    [DataMember(Name = @"state")]
    public string StateLiteral { get { return State.GetLiteral(); } set { State = value.GetEnum<JobStateEnum>(); } }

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
    /// Gets or sets the number of records processed.
    /// </summary>
    [DataMember(Name = @"numberRecordsProcessed")]
    public int NumberRecordsProcessed { get; set; }

    /// <summary>
    /// Gets or sets the number of records failed.
    /// </summary>
    [DataMember(Name = @"numberRecordsFailed")]
    public int NumberRecordsFailed { get; set; }

    /// <summary>
    /// Gets or sets the total processing time.
    /// </summary>
    [DataMember(Name = @"totalProcessingTime")]
    public int TotalProcessingTime { get; set; }

    /// <summary>
    /// Gets or sets the API active processing time.
    /// </summary>
    [DataMember(Name = @"apiActiveProcessingTime")]
    public int ApiActiveProcessingTime { get; set; }

    /// <summary>
    /// Gets or sets the Apex processing time.
    /// </summary>
    [DataMember(Name = @"apexProcessingTime")]
    public int ApexProcessingTime { get; set; }
  }
}
