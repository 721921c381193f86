namespace TELTATRO.SalesforceKit
{
  using System.Runtime.Serialization;

  /// <summary>
  /// Represents a category group.
  /// </summary>
  [DataContract(Name = @"category_group")]
  public class CategoryGroup : Category
  {
    /// <summary>
    /// Gets or sets the object usages.
    /// </summary>
    [DataMember(Name = @"objectUsage")]
    public string ObjectUsage { get; set; }
  }
}
