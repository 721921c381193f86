namespace TELTATRO.SalesforceKit
{
  /// <summary>
  /// Represents a knowledge article library in Salesforce.
  /// </summary>
  public class LibrarySelector
  {
    /// <summary>
    /// Gets or sets the Id.
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Returns the Id.
    /// </summary>
    public override string ToString()
    {
      // Returns the Id, not the Name, so any text built from this object shows the Id and is null
      // when Id is unset.
      return this.Id;
    }
  }

  /// <summary>
  /// Represents a knowledge article in Salesforce.
  /// </summary>
  public class ArticleSelector
  {
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the full name.
    /// </summary>
    public string FullName { get; set; }

    /// <summary>
    /// Returns the full name.
    /// </summary>
    public override string ToString()
    {
      // Returns FullName rather than Name, and null when FullName is unset.
      return this.FullName;
    }
  }

  /// <summary>
  /// Represents a record type in Salesforce.
  /// </summary>
  public class RecordTypeSelector
  {
    /// <summary>
    /// Gets or sets the Id.
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Returns the Id.
    /// </summary>
    public override string ToString()
    {
      // Returns the Id, not the Name, so any text built from this object shows the Id.
      return this.Id;
    }
  }
}
