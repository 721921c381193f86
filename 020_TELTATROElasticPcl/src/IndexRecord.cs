/*
 * Describes one Elasticsearch index as a display row, with project, target, document counts,
 * health, status and sizes all kept as strings. IndexType is derived from the suffix of the Index
 * name each time it is read.
 */
using System.ComponentModel.DataAnnotations;

namespace TELTATRO.ElasticPcl
{
    public class IndexRecord
    {
        /// <summary>
        /// Holds the type derived on the last read of IndexType.
        /// </summary>
        private IndexType _indexType;

        [Display(Name = "Project")]
        public string Project { get; set; }

        [Display(Name = "Target")]
        public string Target { get; set; }

        [Display(Name = "Count")]
        public string DocsCount { get; set; }

        [Display(Name = "Deleted")]
        public string DocsDeleted { get; set; }

        [Display(Name = "Health")]
        public string Health { get; set; }

        [Display(Name = "Index")]
        public string Index { get; set; }

        [Display(Name = "Primary")]
        public string Primary { get; set; }

        [Display(Name = "Primary Store Size")]
        public string PrimaryStoreSize { get; set; }

        [Display(Name = "Replica")]
        public string Replica { get; set; }

        [Display(Name = "Status")]
        public string Status { get; set; }

        [Display(Name = "Store Size")]
        public string StoreSize { get; set; }
        
        [Display(Name = "Total Memory")]
        public string TotalMemory { get; set; }

        [Display(Name = "Index Alias")]
        public IndexType IndexType
        {
            // An index ending in -users gives Users, one ending in -searches gives Searches, e.g.
            // help-searches gives Searches; otherwise the value from an earlier read is kept, or
            // the enum default if none matched. Index must not be null, or EndsWith throws.
            get
            {
                if (Index.EndsWith("-users"))
                    _indexType = IndexType.Users;

                if (Index.EndsWith("-searches"))
                    _indexType = IndexType.Searches;

                return _indexType;
            }
        }
    }
}
