using System.IO;

namespace Web.ContentServices
{
    /// <summary>
    /// A nested object to incapsulate an archive resource and the relevant paths
    /// </summary>
    public class ZipContent
    {
        /// <summary>
        /// Gets or sets the original path.
        /// </summary>
        /// <value>
        /// The original path.
        /// </value>
        public string OriginalPath { get; set; }

        /// <summary>
        /// Gets or sets the full path.
        /// </summary>
        /// <value>
        /// The full path.
        /// </value>
        public string FullPath { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        public Stream Content { get; set; }
    }
}
