/*
 * Carries the micro-content hits returned for a search.
 */
using System.Collections;
using System.Collections.Generic;

namespace TELTATRO.ElasticPcl
{
    public class MicroContentSearchResponse
    {
        public IList<MicroContentHit> MicroContent { get; set; }
    }
}
