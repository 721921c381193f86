namespace TELTATRO.SalesforceKit
{
  using System.Collections.Generic;
  using System.Runtime.Serialization;
  using System.Net;

  /// <summary>
  /// Represents a multi-record batch response.
  /// </summary>
  [DataContract]
  public class MultiRecordBatchResponse<T>
  {
    /// <summary>
    /// Gets or sets a value indicating whether the batch has errors.
    /// </summary>
    [DataMember(Name = @"hasErrors")]
    public bool HasErrors { get; set; }

    /// <summary>
    /// Gets or sets the multi-record results.
    /// </summary>
    [DataMember(Name = @"results")]
    public List<MultiRecordBatchResponseItem<T>> Results { get; set; }
  }

  /// <summary>
  /// Contains the result of an individual subrequest.
  /// </summary>
  [DataContract]
  public class MultiRecordBatchResponseItem<T>
  {
    /// <summary>
    /// Gets or sets the status code.
    /// </summary>
    [DataMember(Name = @"statusCode")]
    public HttpStatusCode StatusCode { get; set; }

    /// <summary>
    /// Gets or sets the result.
    /// </summary>
    [DataMember(Name = @"result")]
    public T Result { get; set; }
  }
}
