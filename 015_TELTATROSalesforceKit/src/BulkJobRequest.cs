namespace TELTATRO.SalesforceKit
{
  using System.Runtime.Serialization;
  using TELTATRO.CoreKit;

  /// <summary>
  /// Represents a bulk job request.
  /// </summary>
  [DataContract(Name = @"jobInfo", Namespace = @"http://www.force.com/2009/06/asyncapi/dataload")]
  public class BulkJobRequest  
  {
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
    /// Gets or sets the object name.
    /// </summary>
    [DataMember(Name = @"object")]
    public string ObjectName { get; set; }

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
  }

  /// <summary>
  /// Represents a bulk job request.
  /// </summary>
  [DataContract(Name = @"jobInfo", Namespace = @"http://www.force.com/2009/06/asyncapi/dataload")]
  internal class BulkJobRequestEx
  {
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
    /// Gets or sets the object name.
    /// </summary>
    [DataMember(Name = @"object")]
    public string ObjectName { get; set; }

    /// <summary>
    /// Gets or sets the external Id field name.
    /// </summary>
    [DataMember(Name = @"externalIdFieldName", EmitDefaultValue = false)]
    public string ExternalIdFieldName { get; set; }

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
  }
}
