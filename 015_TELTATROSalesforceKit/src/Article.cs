namespace TELTATRO.SalesforceKit
{
  using System;
  using System.Collections.Generic;
  using System.Runtime.Serialization;
  using TELTATRO.CoreKit;

  /// <summary>
  /// Represents a Knowledge Base Article.
  /// </summary>
  [DataContract(Name = "Article")]
  public class Article
  {
    /// <summary>
    /// Gets or sets the article Id.
    /// </summary>
    [DataMember(Name = @"id", EmitDefaultValue = false)]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the article number.
    /// </summary>
    [DataMember(Name = @"articleNumber", EmitDefaultValue = false)]
    public string ArticleNumber { get; set; }

    /// <summary>
    /// Gets or sets the article title.
    /// </summary>
    [DataMember(Name = @"title", EmitDefaultValue = false)]
    public string Title { get; set; }

    /// <summary>
    /// Gets or sets the article summary.
    /// </summary>
    [DataMember(Name = @"summary", EmitDefaultValue = false)]
    public string Summary { get; set; }

    /// <summary>
    /// Gets or sets the article Url literal.
    /// </summary>
    [DataMember(Name = @"url", EmitDefaultValue = false)]
    public string UrlLiteral { get; set; }

    /// <summary>
    /// Gets the article Url.
    /// </summary>
    [IgnoreDataMember]
    public IUrl Url => new Url(this.UrlLiteral);

    /// <summary>
    /// Gets or sets the article created date literal.
    /// </summary>
    [DataMember(Name = @"createdDate", EmitDefaultValue = false)]
    public string CreatedDateLiteral { get; set; }

    /// <summary>
    /// Gets the article created date literal.
    /// </summary>
    [IgnoreDataMember]
    public DateTime CreatedDate => DateTime.Parse(this.CreatedDateLiteral);

    /// <summary>
    /// Gets or sets who created the article.
    /// </summary>
    [DataMember(Name = @"createdBy", EmitDefaultValue = false)]
    public User CreatedBy { get; set; }

    /// <summary>
    /// Gets or sets the date when the article was last modified.
    /// </summary>
    [DataMember(Name = @"lastModifiedDate", EmitDefaultValue = false)]
    public string LastModifiedDateLiteral { get; set; }

    /// <summary>
    /// Gets the article last modified date literal.
    /// </summary>
    [IgnoreDataMember]
    public DateTime LastModifiedDate => DateTime.Parse(this.LastModifiedDateLiteral);

    /// <summary>
    /// Gets or sets who the article was last modified by.
    /// </summary>
    [DataMember(Name = @"lastModifiedBy", EmitDefaultValue = false)]
    public User LastModifiedBy { get; set; }

    /// <summary>
    /// Gets or sets the date when the article was last published.
    /// </summary>
    [DataMember(Name = @"lastPublishedDate", EmitDefaultValue = false)]
    public string LastPublishedDateLiteral { get; set; }

    /// <summary>
    /// Gets the article last published date literal.
    /// </summary>
    [IgnoreDataMember]
    public DateTime LastPublishedDate => DateTime.Parse(this.LastPublishedDateLiteral);

    /// <summary>
    /// Gets or sets the layout items.
    /// </summary>
    [DataMember(Name = @"layoutItems", EmitDefaultValue = false)]
    public List<ArticleField> LayoutItems { get; set; }

    /// <summary>
    /// Gets or sets the categories.
    /// </summary>
    [DataMember(Name = @"categories", EmitDefaultValue = false)]
    public List<ArticleField> Categories { get; set; }
  }
}
