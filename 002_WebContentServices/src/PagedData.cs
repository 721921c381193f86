using System.Collections.Generic;

namespace Web.ContentServices
{
    /// <summary>
    /// Generic container for holding data meant for paging.
    /// </summary>
    /// <typeparam name="T">The generic data type.</typeparam>
    public class PagedData<T>
    {
        /// <summary>
        /// Gets or sets data.
        /// </summary>
        /// <value>
        /// The data the container is built on.
        /// </value>
        public List<T> Data { get; set; }

        /// <summary>
        /// Gets or sets the total amount of items (T) in the container.
        /// </summary>
        public int TotalDataCount { get; set; }

        /// <summary>
        /// Gets or sets number of pages in the container, based on Data.
        /// </summary>
        public int NumberOfPages { get; set; }

        /// <summary>
        /// Gets or sets current page in the container.
        /// </summary>
        public int CurrentPage { get; set; }

        /// <summary>
        /// Gets or sets any search string passed to pagination call.
        /// </summary>
        public string Query { get; set; }

        /// <summary>
        /// Gets or sets the column our current set is being sorted by.
        /// </summary>
        public string SortColumn { get; set; }

        /// <summary>
        /// Gets or sets the sort order for our current set - BUT, sorting is just reverse order of the current column being sorted.
        /// </summary>
        public string SortOrder { get; set; }

        /// <summary>
        /// Gets or sets list of columns that are relevant for this table.
        /// </summary>
        public List<Column> Columns { get; set; }

        /// <summary>
        /// Gets or sets the type of the table
        /// </summary>
        /// <value>
        /// The type of the table.
        /// </value>
        public TableType? TableType { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PagedData{T}"/> class.
        /// </summary>
        public PagedData()
        {
            // Collections start empty rather than null, so views can enumerate Data and Columns
            // without null checks.
            Data = new List<T>();
            TotalDataCount = 0;
            NumberOfPages = 0;
            // Zero means no page has been chosen yet; whether pages count from zero or one is
            // decided by whoever fills this in.
            CurrentPage = 0;
            Query = null;
            SortColumn = null;
            SortOrder = null;
            Columns = new List<Column>();
            // Null means no table type has been set, which is why the property is nullable.
            TableType = null;
        }
    }
}
