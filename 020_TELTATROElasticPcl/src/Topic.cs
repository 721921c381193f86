/*
 * Maps a help topic, extending Document with a title, a description and a page-rank score, and
 * uses HashId as its Elasticsearch document id.
 */
using Nest;

namespace TELTATRO.ElasticPcl
{
    [ElasticsearchType(RelationName = "topic", IdProperty = "HashId")]
    public class Topic : Document
    {
        [Text(Name = "title")]
        public string Title { get; set; }
        
        [Text(Name = "description")]
        public string Description { get; set; }

        [Number(Name = "pagerank")]
        public double PageRank { get; set; }


        public override string ToString()
        {
            return "{ path: '" + this.Path + "', title: '" + this.Title + ",' file: '" + this.Attachment + "' }";
        }
    }
}
