namespace TELTATRO.SalesforceKit
{
  using System.Collections.Generic;
  using System.Runtime.Serialization;
  using TELTATRO.CoreKit;

  /// <summary>
  /// Represents a category.
  /// </summary>
  [DataContract(Name = @"category")]
  public class Category
  {
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [DataMember(Name = @"name", EmitDefaultValue = false)]
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the display label.
    /// </summary>
    [DataMember(Name = @"label", EmitDefaultValue = false)]
    public string Label { get; set; }

    /// <summary>
    /// Gets or sets the url literal.
    /// </summary>
    [DataMember(Name = @"url", EmitDefaultValue = false)]
    public string UrlLiteral { get; set; }

    /// <summary>
    /// Gets the url.
    /// </summary>
    [IgnoreDataMember]
    public IUrl Url => new Url(this.UrlLiteral);

    /// <summary>
    /// Gets or sets the top categories.
    /// </summary>
    [DataMember(Name = @"topCategories", EmitDefaultValue = false)]
    public List<Category> TopCategories { get; set; }

    /// <summary>
    /// Gets or sets the child categories.
    /// </summary>
    [DataMember(Name = @"childCategories", EmitDefaultValue = false)]
    public List<Category> ChildCategories { get; set; }
  }
}
