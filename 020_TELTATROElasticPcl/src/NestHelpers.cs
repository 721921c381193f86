/*
 * Builds NEST query objects for Elasticsearch and maps document classes to document types and
 * per-type index names. Each query builder sets only the fields it takes as arguments, and the
 * match and query-string builders require every term through the And operator. CreateFuzziness
 * turns user settings into a Fuzziness value or null, which can then be passed to those builders.
 */
using System;
using System.Collections.Generic;
using TELTATRO.CorePcl;
using Nest;

namespace TELTATRO.ElasticPcl
{
    public static class NestHelpers
    {
        /// <summary>
        /// Selects child documents whose parent of type T has a field that matches input.
        /// </summary>
        public static HasParentQuery CreateHasParentQuery<T>(string field, string input)
        {
            var q = new HasParentQuery
            {
                ParentType = typeof(T),
                Query = CreateMatchQuery(field, input)
            };

            return q;
        }

        /// <summary>
        /// Values equal to or above threshold match, with no upper bound.
        /// </summary>
        public static NumericRangeQuery CreateNumericRangeQuery<T>(string field, double threshold)
        {
            var query = new NumericRangeQuery
            {
                Field = field,
                GreaterThanOrEqualTo = threshold
            };

            return query;
        }

        public static MatchQuery CreateMatchQuery(
            string field,
            string input,
            Fuzziness fuzziness = null,
            double? boost = null)
        {
            // With Operator.And every analyzed term must appear, so install guide matches only
            // documents holding both words.
            var query = new MatchQuery
            {
                Field = field,
                Query = input,
                Boost = boost,
                Fuzziness = fuzziness,
                Operator = Operator.And
            };

            return query;
        }

        public static MatchPhraseQuery CreateMatchPhraseQuery(
            string field,
            string input,
            double? boost = null)
        {
            var query = new MatchPhraseQuery
            {
                Field = field,
                Query = input,
                Boost = boost,
            };

            return query;
        }

        public static QueryStringQuery CreateStringQuery(
            string field,
            string input,
            Fuzziness fuzziness = null,
            double? boost = null)
        {
            // Fields takes the single field name; DefaultOperator.And applies to terms written
            // without an explicit operator.
            var query = new QueryStringQuery
            {
                Fields = field,
                Query = input,
                Boost = boost,
                Fuzziness = fuzziness,
                DefaultOperator = Operator.And
            };

            return query;
        }

        /// <summary>
        /// auto takes priority over editDistance; otherwise a positive integer string sets that
        /// distance. Example: false and 2 give distance 2, while 0, -1, abc or null give null,
        /// meaning no fuzziness.
        /// </summary>
        public static Fuzziness CreateFuzziness(
            bool auto,
            string editDistance)
        {
            Fuzziness fuzziness = null;

            if (auto)
                fuzziness = Fuzziness.Auto;

            else if (int.TryParse(editDistance, out int distance) && distance > 0)
                fuzziness = Fuzziness.EditDistance(distance);

            return fuzziness;
        }

        /// <summary>
        /// None keeps the base name; any other type appends an underscore and its name converted by
        /// ToHyphenatedCase.
        /// </summary>
        public static string GetDocumentTypeIndex(this string baseIndex, DocumentType type)
        {
            return type == DocumentType.None
                ? baseIndex
                : $"{baseIndex}_{type.ToString().ToHyphenatedCase()}";
        }

        public static DocumentType GetDocumentType(Type type)
        {
            if (type == typeof(Topic))
                return DocumentType.Topic;

            if (type == typeof(MicroContent))
                return DocumentType.MicroContent;

            // User and PersonalSearchInput both map to PersonalSearch, so users and their searches
            // share one document type.
            if (type == typeof(User))
                return DocumentType.PersonalSearch;

            if (type == typeof(PersonalSearchInput))
                return DocumentType.PersonalSearch;

            // Any other type, including Document itself, gives None.
            return type == typeof(GlobalSearchInput) ? DocumentType.GlobalSearch : DocumentType.None;
        }

        public static IEnumerable<DocumentType> GetDocumentTypes()
        {
            // Every enum value except None, in ascending value order.
            foreach (DocumentType type in Enum.GetValues(typeof(DocumentType)))
            {
                if (type != DocumentType.None)
                    yield return type;
            }
        }
    }
}
