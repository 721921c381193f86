/*
 * Bundles a search's results, its micro-content hits as a single hit or as a list of lists, and
 * the total count.
 */
using System.Collections;
using System.Collections.Generic;

namespace TELTATRO.ElasticPcl
{
    public class SearchResponse
    {
        public IList<SearchResult> Results { get; set; }
        public IList<IList<MicroContentHit>> MicroContentMany { get; set; }
        public MicroContentHit MicroContent { get; set; }
        public int Total { get; set; }
    }
}
