namespace TELTATRO.SalesforceKit
{
  using System.Runtime.Serialization;

  /// <summary>
  /// Represents an article spec.
  /// </summary>
  [DataContract(Name = "article_spec")]
  public class ArticleSpec
  {
    /// <summary>
    /// Gets or sets the Id of the article.
    /// </summary>
    [DataMember(Name = @"articleId")]
    public string ArticleId { get; set; }
  }
}
