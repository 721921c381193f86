namespace Web.ContentServices
{
    /// <summary>
    /// Class representing a column in a table.
    /// </summary>
    public class Column
    {
        /// <summary>
        /// Gets or sets name of column.
        /// </summary>
        /// <value>
        /// The column name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets display name for column. This is the name displayed in the UI.
        /// </summary>
        /// <value>
        /// The column name to be displayed in the UI.
        /// </value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets field associated with column. This is what the field is called in the object itself.
        /// </summary>
        /// <value>
        /// The column field.
        /// </value>
        public string Field { get; set; }

        /// <summary>
        /// Gets or sets column text alignment.
        /// </summary>
        /// <value>
        /// The column text alignment.
        /// </value>
        public string TextAlignment { get; set; }

        /// <summary>
        /// Gets or sets sort order.
        /// </summary>
        /// <value>
        /// The column sort order.
        /// </value>
        public string SortOrder { get; set; }

        /// <summary>
        /// Constructor for a Column.
        /// </summary>
        /// <param name="name">The column name.</param>
        /// <param name="displayName">The column name to be displayed in the UI.</param>
        /// <param name="field">The column field.</param>
        /// <param name="textAlignment">The column text alignment.</param>
        public Column(string name, string displayName, string field, string textAlignment = "left", string sortOrder = "asc")
        {
            // Name, Field and SortOrder are kept as given; sortOrder defaults to "asc" when
            // omitted, and other values are not checked here.
            Name = name;
            DisplayName = displayName;
            Field = field;
            TextAlignment = textAlignment;
            // Callers depend on this being a plain string such as "asc" rather than an enum, so
            // any value passes through unchanged.
            SortOrder = sortOrder;
        }
    }
}
