/*
 * Holds a file's extracted text, mapped to the Elasticsearch field content.
 */
using Nest;

namespace TELTATRO.ElasticPcl
{
    [ElasticsearchType(RelationName = "file")]
    public class Attachment
    {
        [Text(Name = "content")]
        public string Content { get; set; }
    }
}
