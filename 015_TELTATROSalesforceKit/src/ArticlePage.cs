namespace TELTATRO.SalesforceKit
{
  using System.Collections.Generic;
  using System.Runtime.Serialization;

  /// <summary>
  /// Represents a page of articles.
  /// </summary>
  [DataContract(Name = "article_page")]
  public class ArticlePage : Page<Article>
  {
    /// <summary>
    /// Gets or sets the articles.
    /// </summary>
    [DataMember(Name = @"articles")]
    public List<Article> Articles { get; set; }

    /// <summary>
    /// Gets the articles.
    /// </summary>
    [IgnoreDataMember]
    public override IList<Article> Items => Articles;
  }
}
