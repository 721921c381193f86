/*
 * Wraps a single phrase as an object mapped to the phrase field, so MicroContent can keep its
 * phrases as a nested list.
 */
using Nest;

namespace TELTATRO.ElasticPcl
{
    [ElasticsearchType(RelationName = "micro-content-phrase")]
    public class MicroContentPhrase
    {
        [Text(Name = "phrase")]
        public string Phrase { get; set; }
        
        public MicroContentPhrase() { }
        public MicroContentPhrase(string phrase)
        {
            Phrase = phrase;
        }

    }
}
