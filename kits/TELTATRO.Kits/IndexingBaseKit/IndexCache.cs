using System.Collections.Generic;
using System.Data;
using System.Linq;
using Lucene.Net.Tartarus.Snowball.Ext;

namespace TELTATRO.IndexingBaseKit
{
    /// <summary>
    /// The words of a search database by stem: each occurrence of a phrase (here a word) with the
    /// topic it is in, its weight there and its position.
    /// </summary>
    public class IndexCache
    {
        private readonly SortedDictionary<string, List<object[]>> _stems = new SortedDictionary<string, List<object[]>>(System.StringComparer.Ordinal);

        public void AddPhrase(string text, int topicId, int ranking, int wordIndex)
        {
            string stem = Stem(text);
            if (!_stems.TryGetValue(stem, out List<object[]> rows))
                _stems[stem] = rows = new List<object[]>();
            rows.Add(new object[] { text, topicId, ranking, wordIndex });
        }

        public List<string> GetStems()
        {
            return _stems.Keys.ToList();
        }

        /// <summary>
        /// The occurrences of the stem's phrases: columns Text, TopicID, Ranking, WordIndex.
        /// </summary>
        public DataTable LookupPhrases(string stem)
        {
            var table = new DataTable();
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("TopicID", typeof(int));
            table.Columns.Add("Ranking", typeof(int));
            table.Columns.Add("WordIndex", typeof(int));
            if (_stems.TryGetValue(stem, out List<object[]> rows))
            {
                foreach (var row in rows)
                    table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// The stem of an English word, by the Snowball English (Porter) stemmer ("pruning" and
        /// "pruned" give "prune", "branches" gives "branch", "spring" stays).
        /// </summary>
        public static string Stem(string word)
        {
            var stemmer = new EnglishStemmer();
            stemmer.SetCurrent(word);
            stemmer.Stem();
            return stemmer.Current;
        }
    }
}
