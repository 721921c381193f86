using TELTATRO.ElasticPcl;

namespace Web.ContentServices
{
    /// <summary>
    /// Class representing stuff we want on pages.
    /// </summary>
    public class ViewModel
    {
        /// <summary>
        /// Read live from the static settings on every access, so nothing is captured when the view
        /// model is built.
        /// </summary>
        public string Version
        {
            get
            {
                return ContentServicesSettings.Version;
            }
        }

        public string Build
        {
            get
            {
                return ContentServicesSettings.Build;
            }
        }
        
        /// <summary>
        /// Gets or sets PagedData object meant for tables.
        /// </summary>
        public PagedData<IRow> PagedData { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModel"/> class.
        /// </summary>
        public ViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModel"/> class.
        /// </summary>
        /// <param name="pagedData">PagedData object representing table data.</param>
        public ViewModel(PagedData<IRow> pagedData)
        {
            // Stored as given; the parameterless constructor leaves PagedData null, so views must
            // check before paging.
            this.PagedData = pagedData;
        }
    }
}
