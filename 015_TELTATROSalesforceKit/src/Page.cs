namespace TELTATRO.SalesforceKit
{
  using System.Collections.Generic;
  using System.Runtime.Serialization;

  /// <summary>
  /// Represents the base class for a paged response.
  /// </summary>
  [DataContract(Name = @"page")]
  public abstract class Page<T>
  {
    /// <summary>
    /// Gets or sets the page number.
    /// </summary>
    [DataMember(Name = @"pageNumber")]
    public int PageNumber { get; set; }

    /// <summary>
    /// Gets or sets the current page.
    /// </summary>
    [DataMember(Name = @"currentPageUrl")]
    public string CurrentPage { get; set; }

    /// <summary>
    /// Gets or sets the next page.
    /// </summary>
    [DataMember(Name = @"nextPageUrl")]
    public string NextPage { get; set; }

    /// <summary>
    /// Gets the page items.
    /// </summary>
    [IgnoreDataMember]
    public abstract IList<T> Items { get; }
  }
}
