namespace TELTATRO.SalesforceKit
{
  using System.Runtime.Serialization;

  /// <summary>
  /// Represents an bulk Salesforce exception. 
  /// </summary>
  /// <remarks>
  /// This exception is returned by the bulk query service as an "application/xml" content type 
  /// despite the use of "JSON" in all other bulk responses. 
  /// Because of this, "JSON" serialization will always fail. 
  /// As a result, consumers should deserialize using "XML".
  /// </remarks>
  [DataContract(Name = @"error", Namespace = "http://www.force.com/2009/06/asyncapi/dataload")]
  public class BulkException
  {
    /// <summary>
    /// Gets or sets the exception code.
    /// </summary>
    [DataMember(Name = @"exceptionCode")]
    public string ExceptionCode { get; set; }

    /// <summary>
    /// Gets or sets the exception message.
    /// </summary>
    [DataMember(Name = @"exceptionMessage")]
    public string ExceptionMessage { get; set; }
  }
}
