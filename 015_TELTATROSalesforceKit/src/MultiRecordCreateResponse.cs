namespace TELTATRO.SalesforceKit
{
  using System.Collections.Generic;
  using System.Runtime.Serialization;

  /// <summary>
  /// Represents an SObject tree response.
  /// </summary>
  [DataContract(Name = @"SObjectTreeResponse")]
  public class MultiRecordCreateResponse
  {
    /// <summary>
    /// Gets or sets a value indicating whether the batch has errors.
    /// </summary>
    [DataMember(Name = @"hasErrors")]
    public bool HasErrors { get; set; }

    /// <summary>
    /// Gets or sets the results.
    /// </summary>
    [DataMember(Name = @"results")]
    public List<MultiRecordCreateResponseItem> Results { get; set; }
  }

  /// <summary>
  /// Contains the result of an individual object.
  /// </summary>
  [DataContract]
  public class MultiRecordCreateResponseItem
  {
    /// <summary>
    /// Gets or sets the Id of the created object.
    /// </summary>
    [DataMember(Name = @"id")]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the reference Id of the created object. (Used to associate parent and child objects.)
    /// </summary>
    [DataMember(Name = @"referenceId")]
    public string ReferenceId { get; set; }

    /// <summary>
    /// Gets or sets the list of errors.
    /// </summary>
    [DataMember(Name = @"errors")]
    public List<MultiRecordCreateError> Errors { get; set; }
  }

  /// <summary>
  /// Contains details regarding an error.
  /// </summary>
  [DataContract]
  public class MultiRecordCreateError
  {
    /// <summary>
    /// Gets or sets the fields.
    /// </summary>
    [DataMember(Name = @"fields")]
    public List<string> Fields { get; set; }

    /// <summary>
    /// Gets or sets the message.
    /// </summary>
    [DataMember(Name = @"message")]
    public string Message { get; set; }

    /// <summary>
    /// Gets or sets the status code.
    /// </summary>
    [DataMember(Name = @"statusCode")]
    public string StatusCode { get; set; }
  }
}
