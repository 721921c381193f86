/*
 * One result row for a topic or a search suggestion, with plain and highlighted title and input, a
 * link, an abstract and a count.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TELTATRO.ElasticPcl
{
    public class SearchResult
    {
        public double? Score { get; set; }
        public double Rank { get; set; }
        public string Title { get; set; }
        public string TitleHighlighted { get; set; }
        public string Link { get; set; }
        public string AbstractText { get; set; }
        public string Input { get; set; }
        public string InputHighlighted { get; set; }
        public int Count { get; set; }

        /// <summary>
        /// Json.NET writes this as the enum member's name instead of its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SearchResultType Type { get; set; }
    }
}
