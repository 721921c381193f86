namespace TELTATRO.SalesforceKit
{
  using System.Runtime.Serialization;

  /// <summary>
  /// Represents a Knowledge Base result from Salesforce.
  /// </summary>
  [DataContract]
  public class KnowledgeBaseResult
  {
    /// <summary>
    /// Gets or sets the Id of the Knowledge Base that was modified.
    /// </summary>
    [DataMember(Name = @"id")]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the Knowledge Base was successfully modified.
    /// </summary>
    [DataMember(Name = @"success")]
    public bool Success { get; set; }

    /// <summary>
    /// Gets or sets the errors the ocurred during the modification.
    /// </summary>
    [DataMember(Name = @"errors")]
    public RestError[] Errors;
  }
}
