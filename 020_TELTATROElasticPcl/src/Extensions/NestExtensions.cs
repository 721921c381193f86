/*
 * Adds NEST mapping helpers. Most of them add one text subfield to a properties descriptor, named
 * by an ElasticSuffixFields constant and indexed with the matching ElasticAnalyzers entry. Each
 * field helper has two overloads. One takes a selector that can configure the field further. The
 * other passes the descriptor through unchanged. TextFields combines these helpers according to
 * the search settings, and SortBy adds an optional single-field sort to a search.
 */
using Nest;

namespace TELTATRO.ElasticPcl.Extensions
{
	public static class NestExtensions
	{
		public static PropertiesDescriptor<T> NGramField<T>(this PropertiesDescriptor<T> pd, System.Func<TextPropertyDescriptor<T>, ITextProperty> selector) where T : class
		{
			return pd.Text(delegate(TextPropertyDescriptor<T> tt)
			{
				// The selector runs after the name, analyzers and storage are set, so it sees and
				// can change them. Only the ITextProperty it returns is mapped. Queries use the
				// simple analyzer, so search text is not itself split into n-grams.
				return selector(tt.Name(ElasticSuffixFields.NGram).Analyzer(ElasticAnalyzers.NGram).SearchAnalyzer(ElasticAnalyzers.Simple).Store(true));
			});
		}

		public static PropertiesDescriptor<T> NGramField<T>(this PropertiesDescriptor<T> pd) where T : class
		{
			return pd.NGramField((TextPropertyDescriptor<T> t) => t);
		}

		public static PropertiesDescriptor<T> EdgeNGramField<T>(this PropertiesDescriptor<T> pd, System.Func<TextPropertyDescriptor<T>, ITextProperty> selector) where T : class
		{
			return pd.Text(delegate(TextPropertyDescriptor<T> tt) 
			{
				// Unlike NGramField, this subfield is not marked as stored.
				return selector(tt.Name(ElasticSuffixFields.EdgeNGram).Analyzer(ElasticAnalyzers.EdgeNGram).SearchAnalyzer(ElasticAnalyzers.Simple));
			});
		}

		public static PropertiesDescriptor<T> EdgeNGramField<T>(this PropertiesDescriptor<T> pd) where T : class
		{
			return pd.EdgeNGramField((TextPropertyDescriptor<T> t) => t);
		}

		public static PropertiesDescriptor<T> LangField<T>(this PropertiesDescriptor<T> pd, System.Func<TextPropertyDescriptor<T>, ITextProperty> selector) where T : class
		{
			return pd.Text(delegate(TextPropertyDescriptor<T> tt)
			{
				return selector(tt.Name(ElasticSuffixFields.Language).Analyzer(ElasticAnalyzers.Language).Store(true));
			});
		}

		public static PropertiesDescriptor<T> LangField<T>(this PropertiesDescriptor<T> pd) where T : class
		{
			return pd.LangField((TextPropertyDescriptor<T> t) => t);
		}

		public static PropertiesDescriptor<T> ShingleField<T>(this PropertiesDescriptor<T> pd, System.Func<TextPropertyDescriptor<T>, ITextProperty> selector) where T : class
		{
			return pd.Text(delegate(TextPropertyDescriptor<T> tt)
			{
				return selector(tt.Name(ElasticSuffixFields.Shingle).Analyzer(ElasticAnalyzers.Shingle).Store(true));
			});
		}

		public static PropertiesDescriptor<T> ShingleField<T>(this PropertiesDescriptor<T> pd) where T : class
		{
			return pd.ShingleField((TextPropertyDescriptor<T> t) => t);
		}

		public static PropertiesDescriptor<T> ReverseField<T>(this PropertiesDescriptor<T> pd, System.Func<TextPropertyDescriptor<T>, ITextProperty> selector) where T : class
		{
			return pd.Text(delegate(TextPropertyDescriptor<T> tt)
			{
				// No search analyzer is set here, so Elasticsearch also uses the reverse analyzer
				// on query text.
				return selector(tt.Name(ElasticSuffixFields.Reverse).Analyzer(ElasticAnalyzers.Reverse));
			});
		}

		public static PropertiesDescriptor<T> ReverseField<T>(this PropertiesDescriptor<T> pd) where T : class
		{
			return pd.ReverseField((TextPropertyDescriptor<T> t) => t);
		}

		public static PropertiesDescriptor<T> TextFields<T>(this PropertiesDescriptor<T> pd, ElasticSearchSettings searchSettings, System.Func<TextPropertyDescriptor<T>, ITextProperty> selector) where T : class
		{
			// The same selector is applied to every subfield added here, so anything it sets lands
			// on each one. searchSettings must not be null, because it is read below.
			PropertiesDescriptor<T> properties = pd.LangField(selector).ReverseField(selector);
			// With PartialWordSearch false, only the language and reverse subfields are mapped.
			// With true, the n-gram subfield is added as a third.
			if (searchSettings.PartialWordSearch)
			{
				properties = properties.NGramField(selector);
			}
			return properties;
		}

		public static PropertiesDescriptor<T> TextFields<T>(this PropertiesDescriptor<T> pd, ElasticSearchSettings searchSettings) where T : class
		{
			return pd.TextFields(searchSettings, (TextPropertyDescriptor<T> t) => t);
		}

    /// <summary>
    /// Extension method to sort brief document metadata in search results
    /// </summary>
    public static SearchDescriptor<T> SortBy<T>(this SearchDescriptor<T> sd, string field, SortOrder sortOrder = SortOrder.Descending) where T : class
    {
      // A null or empty field leaves the search unsorted, so callers can pass through an optional
      // sort field.
      if (string.IsNullOrEmpty(field))
        return sd;

      return sd.Sort(s1 => s1.Field(field, sortOrder));
    }
  }
}
