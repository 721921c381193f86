namespace TELTATRO.SalesforceKit
{
  using System.Collections.Generic;
  using System.Runtime.Serialization;
  using TELTATRO.CoreKit;

  /// <summary>
  /// Contains the request data needed to execute a Salesforce batch operation.
  /// </summary>
  [DataContract]
  public class MultiRecordBatchRequestItem
  {
    /// <summary>
    /// Gets or sets the HTTP method to use for this subrequest.
    /// </summary>
    [IgnoreDataMember]
    public MultiRecordBatchRequestMethod Method { get; set; }

    /// <summary>
    /// Gets or sets the HTTP method to use for this subrequest.
    /// </summary>
    [DataMember(Name = "method", IsRequired = true)]
    public string MethodLiteral { get => Method.GetLiteral(); set => Method = value.GetEnum<MultiRecordBatchRequestMethod>(); }

    /// <summary>
    /// Gets or sets the relative URL of the subrequest, including any query string parameters. 
    /// This is relative to the base URL of the Salesforce REST API: http://{instance}/services/data/
    /// </summary>
    [DataMember(Name = "url", IsRequired = true)]
    public string Url
    {
      // When Fields is null the Id segment is dropped if Id is null or empty, e.g.
      // "v38.0/sobjects/Account" or "v38.0/sobjects/Account/001X". With Fields set, "/{Id}" is
      // always added and the names are joined by commas, e.g. Fields {"Name","Title"} gives
      // "v38.0/sobjects/Account/001X?fields=Name,Title".
      get => this.Fields == null ? 
        $"{Version}/sobjects/{this.ObjectName}{(!string.IsNullOrEmpty(this.Id) ? $"/{this.Id}" : string.Empty)}" :
        $"{Version}/sobjects/{this.ObjectName}/{this.Id}?fields={string.Join(",", this.Fields)}";
      // The URL is always computed from ObjectName, Id, Fields and Version, so an assigned or
      // deserialized value is discarded. The setter exists only so the data contract serializer
      // can treat the property as a read-write member.
      set => _ = value;
    }

    /// <summary>
    /// Gets or sets the object name.
    /// </summary>
    [IgnoreDataMember]
    public string ObjectName { get; set; }

    /// <summary>
    /// Gets or sets the object Id.
    /// </summary>
    [IgnoreDataMember]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the list of fields to be returned in the results of the update
    /// </summary>
    [IgnoreDataMember]
    public string[] Fields { get; set; }

    /// <summary>
    /// Gets or sets the rich input.
    /// </summary>
    [DataMember(Name = "richInput", IsRequired = false)]
    public Dictionary<string, object> RichInput { get; set; }
    
    /// <summary>
    /// Gets or sets the version of the instance.
    /// </summary>
    [IgnoreDataMember]
    public string Version { get; set; } = "v38.0";
  }
}
