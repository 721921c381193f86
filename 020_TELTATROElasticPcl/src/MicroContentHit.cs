/*
 * One micro-content result handed to a caller: score, rank, phrases, link, and the content,
 * source, stylesheets and HTML needed to show it. Score is nullable while Rank is not.
 */
namespace TELTATRO.ElasticPcl
{
    public class MicroContentHit
    {
        public double? Score { get; set; }
        public double Rank { get; set; }
        public string[] Phrases { get; set; }
        public string Link { get; set; }
        public string Content { get; set; }
        public string Source { get; set; }
        public string SourceTitle { get; set; }
        public string[] Stylesheets { get; set; }
        public string Html { get; set; }
        public bool Truncated { get; set; }
    }
}
