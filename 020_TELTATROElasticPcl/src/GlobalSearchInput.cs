/*
 * Maps one shared search phrase to the global-search type, with the time it was last searched and
 * a count. The two-argument constructor starts Count at one, while the parameterless one leaves it
 * at zero.
 */
using System;
using Nest;

namespace TELTATRO.ElasticPcl
{
    [ElasticsearchType(RelationName = "global-search")]
    public class GlobalSearchInput : IElasticSearchInput
    {
        [Text(Name = "input")]
        public string Input { get; set; }

        [Date(Name = "date_last_searched")]
        public DateTime DateLastSearched { get; set; }

        [Number(Name = "count", DocValues = true)]
        public int Count { get; set; }

        public GlobalSearchInput() { }
        public GlobalSearchInput(string input, DateTime date)
        {
            Input = input;
            DateLastSearched = date;
            Count = 1;
        }
    }
}
