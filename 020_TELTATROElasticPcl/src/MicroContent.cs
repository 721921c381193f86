/*
 * Maps a micro-content entry, extending Document with nested phrases, feedback and truncated
 * flags, source details, stylesheets, raw HTML and keyword scopes; HashId serves as its document
 * id.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Nest;

namespace TELTATRO.ElasticPcl
{
    [ElasticsearchType(RelationName = "micro-content", IdProperty = "HashId")]
    public class MicroContent : Document
    {
        /// <summary>
        /// Nested, so each phrase is indexed as its own object and matched on its own.
        /// </summary>
        [Nested(Name = "phrases")]
        public List<MicroContentPhrase> Phrases { get; set; }

        [Boolean(Name = "feedback")]
        public bool Feedback { get; set; }

        [Boolean(Name = "truncated")]
        public bool Truncated { get; set; }
                
        /// <summary>
        /// Index = false: stored and returned with the document, but not searchable.
        /// </summary>
        [Text(Name = "source", Index = false)]
        public string Source { get; set; }

        [Text(Name = "source-title", Index = false)]
        public string SourceTitle { get; set; }

        [Text(Name = "stylesheets")]
        public List<string> Stylesheets { get; set; }

        [Text(Name = "html", Index = false)]
        public string Html { get; set; }


        /// <summary>
        /// Keyword, so each scope matches only as a whole value, not as analyzed words.
        /// </summary>
        [Keyword(Name = "scopes")]
        public string[] Scopes { get; set; }


        public override string ToString()
        {
            // Only the first phrase is printed; a null list prints as empty.
            return "{ path: '" + this.Path + "', phrases: '" + this.Phrases?[0] + ",' file: '" + this.Attachment + "' }";
        }
    }
}
