/*
 * Collects the string names and size limits used for Elasticsearch analysis settings and field
 * mappings: analyzers, char filters, token filters, tokenizers, field names and sub-field
 * suffixes. Several groups hold the same string, such as edgengram, but each is a separate
 * constant, so changing one leaves the others as they were.
 */
namespace TELTATRO.ElasticPcl
{
    /// <summary>
    /// Minimum and maximum pairs for the three gram kinds, with the plain n-gram minimum of 3 set
    /// higher than the edge n-gram minimum of 1.
    /// </summary>
    public static class ElasticAnalysisDefaultValues
    {
        public static int MaxEdgeNGramSize => 25;
        public static int MinEdgeNGramSize => 1;

        public static int MaxNGramSize => 25;
        public static int MinNGramSize => 3;

        /// <summary>
        /// Shingle sizes count tokens, not characters, so 2 to 4 words are joined.
        /// </summary>
        public static int MaxShingleSize => 4;
        public static int MinShingleSize => 2;

        /// <summary>
        /// The underscores belong to the value.
        /// </summary>
        public static string None => "_none_";
    }

    /// <summary>
    /// Analyzer names; Language here is language, while the matching suffix in ElasticSuffixFields
    /// is lang.
    /// </summary>
    public static class ElasticAnalyzers
    {
        public static string EdgeNGram => "edgengram";
        public static string Language => "language";
        public static string NGram => "ngram";
        public static string NormalizeInput => "normalize_input";
        public static string Reverse => "reverse";
        public static string Shingle => "shingle";
        public static string Simple => "simple";
        public static string Standard => "standard";
        public static string Synonym => "synonym";
    }
    
    public static class ElasticCharFilters
    {
        public static string HtmlStrip => "html_strip";
    }

    /// <summary>
    /// Each name matches a mapped property name on the document classes, e.g. ip_address on User,
    /// count on GlobalSearchInput and title on Topic.
    /// </summary>
    public static class ElasticFields
    {
        public static string IpAddress => "ip_address";
        public static string Input => "input";
        public static string Content => "content";
        public static string Count => "count";
        public static string Description => "description";
        public static string File => "file";
        public static string Title => "title";
        
        // Phrase suggestions
        public static string PhraseSuggestTitle => "phrase-suggest-title";
        /// <summary>
        /// Hyphenated, unlike the other field names, which use underscores or single words.
        /// </summary>
        public static string PhraseSuggestContent => "phrase-suggest-content";
    }

    /// <summary>
    /// Suffixes for sub-fields; e.g. content with the ngram suffix names the n-gram variant of
    /// content.
    /// </summary>
    public static class ElasticSuffixFields
    {
        public static string EdgeNGram => "edgengram";
        public static string Language => "lang";
        public static string NGram => "ngram";
        public static string Reverse => "reverse";
        public static string Shingle => "shingle";
    }

    /// <summary>
    /// Token filter names; Standard and Synonym repeat analyzer strings, and the separate class
    /// groups them by role.
    /// </summary>
    public static class ElasticTokenFilters
    {
        public static string AsciiFolding => "asciifolding";
        public static string EdgeNGram => "edgengram";
        public static string Lowercase => "lowercase";
        public static string NGram => "ngram";
        public static string Reverse => "reverse";
        public static string Shingle => "shingle";
        public static string Standard => "standard";
        public static string Stop => "stop";
        public static string Synonym => "synonym";
    }

    /// <summary>
    /// Keyword appears only as a tokenizer name here.
    /// </summary>
    public static class ElasticTokenizers
    {
        public static string EdgeNGram => "edgengram";
        public static string Keyword => "keyword";
        public static string NGram => "ngram";
        public static string Standard => "standard";
    }
}
