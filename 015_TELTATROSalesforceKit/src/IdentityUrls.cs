namespace TELTATRO.SalesforceKit
{
  using System.Runtime.Serialization;

  /// <summary>
  /// Represents identity URLs.
  /// </summary>
  [DataContract]
  public class IdentityUrls
  {
    /// <summary>
    /// Gets or sets the enterprise URL.
    /// </summary>
    [DataMember(Name = @"enterprise")]
    public string Enterprise { get; set; }

    /// <summary>
    /// Gets or sets the metadata URL.
    /// </summary>
    [DataMember(Name = @"metadata")]
    public string Metadata { get; set; }

    /// <summary>
    /// Gets or sets the partner URL.
    /// </summary>
    [DataMember(Name = @"partner")]
    public string Partner { get; set; }

    /// <summary>
    /// Gets or sets the REST URL.
    /// </summary>
    [DataMember(Name = @"rest")]
    public string Rest { get; set; }

    /// <summary>
    /// Gets or sets the SObjects URL.
    /// </summary>
    [DataMember(Name = @"sobjects")]
    public string SObjects { get; set; }

    /// <summary>
    /// Gets or sets the search URL.
    /// </summary>
    [DataMember(Name = @"search")]
    public string Search { get; set; }

    /// <summary>
    /// Gets or sets the query URL.
    /// </summary>
    [DataMember(Name = @"query")]
    public string Query { get; set; }

    /// <summary>
    /// Gets or sets the recent URL.
    /// </summary>
    [DataMember(Name = @"recent")]
    public string Recent { get; set; }

    /// <summary>
    /// Gets or sets the profile URL.
    /// </summary>
    [DataMember(Name = @"profile")]
    public string Profile { get; set; }

    /// <summary>
    /// Gets or sets the feeds URL.
    /// </summary>
    [DataMember(Name = @"feeds")]
    public string Feeds { get; set; }

    /// <summary>
    /// Gets or sets the groups URL.
    /// </summary>
    [DataMember(Name = @"groups")]
    public string Groups { get; set; }

    /// <summary>
    /// Gets or sets the users URL.
    /// </summary>
    [DataMember(Name = @"users")]
    public string Users { get; set; }

    /// <summary>
    /// Gets or sets the feed items URL.
    /// </summary>
    [DataMember(Name = @"feed_items")]
    public string FeedItems { get; set; }

    /// <summary>
    /// Gets or sets the feed elements URL.
    /// </summary>
    [DataMember(Name = @"feed_elements")]
    public string FeedElements { get; set; }
  }
}
