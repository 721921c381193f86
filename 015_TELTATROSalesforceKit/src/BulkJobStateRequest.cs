namespace TELTATRO.SalesforceKit
{
  using System.Runtime.Serialization;
  using TELTATRO.CoreKit;

  /// <summary>
  /// Represents a bulk job state request.
  /// </summary>
  [DataContract(Name = @"jobInfo", Namespace = @"http://www.force.com/2009/06/asyncapi/dataload")]
  public class BulkJobStateRequest
  {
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
  }
}
