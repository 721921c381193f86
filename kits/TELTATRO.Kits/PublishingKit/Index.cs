using System.Collections.Generic;
using System.Runtime.Serialization;
using TELTATRO.CoreKit;

namespace TELTATRO.PublishingKit
{
    /// <summary>
    /// A chunk of an HTML5 output's search index (Data/Index_Chunk*.js, read as JSON): each index
    /// term with the topics it links to ("l") and its sub-terms ("e").
    /// </summary>
    public class Index : Dictionary<string, IndexTerm>
    {
    }

    [DataContract]
    public class IndexTerm
    {
        [DataMember(Name = "l", EmitDefaultValue = false)]
        public List<IndexLink> Items { get; set; }

        [DataMember(Name = "e", EmitDefaultValue = false)]
        public Dictionary<string, IndexTerm> Extended { get; set; }
    }

    /// <summary>
    /// A topic an index term links to: its path in the output ("u") and title ("t").
    /// </summary>
    [DataContract]
    public class IndexLink
    {
        [DataMember(Name = "u", EmitDefaultValue = false)]
        public string UrlLiteral { get; set; }

        [DataMember(Name = "t", EmitDefaultValue = false)]
        public string Title { get; set; }

        public Url Url => new Url(UrlLiteral, UrlParseOptions.AllowRelative);
    }
}
