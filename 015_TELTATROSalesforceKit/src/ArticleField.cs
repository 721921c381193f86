namespace TELTATRO.SalesforceKit
{
  using System.Runtime.Serialization;

  /// <summary>
  /// Represents an article field.
  /// </summary>
  [DataContract(Name = @"article_field")]
  public class ArticleField
  {
    /// <summary>
    /// Gets or sets the field type.
    /// </summary>
    [DataMember(Name = @"type")]
    public string Type { get; set; }

    /// <summary>
    /// Gets or sets the field name.
    /// </summary>
    [DataMember(Name = @"name")]
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the field label.
    /// </summary>
    [DataMember(Name = @"label")]
    public string Label { get; set; }

    /// <summary>
    /// Gets or sets the field value.
    /// </summary>
    [DataMember(Name = @"value")]
    public string Value { get; set; }
  }
}
