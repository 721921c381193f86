using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using TELTATRO.CorePcl;

namespace TELTATRO.ElasticPcl
{
	public class ElasticSearchSettings
	{
		// elastic search version we use to serialize and search data
		public static string Version
		{
			get
			{
				return "7.10.2";
			}
		}

		// search version json path
		public static string VersionJsonPath
		{
			get
			{
				return "$.version.number";
			}
		}

		// fragment character limit for highlight
		public int FragCharLimit
		{
			get;
			set;
		}

		// number of fragments per search result
		public int FragsPerResult
		{
			get;
			set;
		}

		// when enabled we derive the fuzzy score using a function whose value depends on the number of terms in the search phrase
		public bool AutoFuzziness
		{
			get;
			set;
		}

		// specify a Fuzziness value for fuzzy search algorithm, eg. AUTO:3,5 or 1 or 2
		// Fuzziness is used when the query does not match and we do Single term fuzzy search instead of a phrase query
		// (see https://lucene.apache.org/core/7_6_0/queryparser/org/apache/lucene/queryparser/flexible/standard/StandardQueryParser.html#setFuzzyPrefixLength-int-)
		public string Fuzziness
		{
			get;
			set;
		}

		// maximum number of words that are allowed to appear in between the words in a phrase query
		public int Slop
		{
			get;
			set;
		}

		// setting this to true enables partial search
		public bool PartialWordSearch
		{
			get;
			set;
		}

		// this setting is used when partial word search is enabled and defines the minimum word size we use to partition words
		// for partial search
		public int MinNGramSize
		{
			get;
			set;
		}

		// enables stemming for basic forms in the search phrase
		public bool Stemming
		{
			get;
			set;
		}

		// setting this to true will remove stop words from the index;
		// this is important to set this before you upload your topics because stop words will be removed during indexing and will not be
		// searched for at runtime within the index, even if you change this setting post-indexing the topic
		public bool IncludeStopWords
		{
			get;
			set;
		}

		// setting this to true will use the synonyms.txt file to translate
		// similar words during analysis; analysis only runs once on the indexed data and not at search time
		public bool Synonyms
		{
			get;
			set;
		}

		// setting to true will return importance values with microcontent and searches; there is a performance cost on scoring
		// because ES will have to return 2 scores respectivley for importance and matches
		public bool IncludeImportance
		{
			get;
			set;
		}

		// if synonyms.txt file is present then this property will have a non-empty string value
		public string SynonymsFile
		{
			get
			{
				return this._synonymsFile;
			}
			set
			{
				this._synonymsFile = value;
			}
		}

		// if stopWords.txt file exists, set it here
		public string StopWordsFile
		{
			get
			{
				return this._stopWordsFile;
			}
			set
			{
				this._stopWordsFile = value;
			}
		}

		// list of synonyms in string format read from synonyms.txt file
		// this list is used to compare and update the index if necessary
		public List<string> SynonymsList
		{
			get
			{
				return this._synonymsList;
			}
			set
			{
				this._synonymsList = value;
			}
		}

		// synonyms flag, true if the SynonymsList contains values
		public bool HasSynonyms
		{
			get
			{
				// SynonymsList must not be null, or this throws. The constructor and
				// ParseResourceFile always supply a list.
				return this.SynonymsList.Count > 0;
			}
		}

		// list of stop words in string format read from the StopWords.txt file
		public List<string> StopWordsList
		{
			get
			{
				return this._stopWordsList;
			}
			set
			{
				this._stopWordsList = value;
			}
		}
		
		// stopWords flag, true if the StopWordsList contains values
		public bool HasStopWords
		{
			get
			{
				// StopWordsList must not be null, or this throws.
				return this.StopWordsList.Count > 0;
			}
		}

		// number of featured snippets results to return on direct-answer searches
		public int FeaturedSnippetsResults
		{
			get;
			set;
		}

		// number of knowledge panel items to return on direct-answer searches
		public int KnowledgePanelResults
		{
			get;
			set;
		}

		// specifies which scopes, if any, can display featured snippets type results (direct answers)
		public string FeaturedSnippetsScopeID
		{
			get;
			set;
		}

		// specifies which scopes, if any, can display knowledge panel type results (direct answers)
		public string KnowledgePanelScopeID
		{
			get;
			set;
		}

		// Includes MicroContents in search
		public bool IncludeMicroContent
		{
			get;
			set;
		}

		// Boost value for Title field
		public double BoostTitle
		{
			get
			{
				return this._boostTitle;
			}
			set
			{
				this._boostTitle = value;
			}
		}

		// Boost value for Fuzzy search
		public double BoostFuzzy
		{
			get
			{
				return this._boostFuzzy;
			}
			set
			{
				this._boostFuzzy = value;
			}
		}

		// Boost value for partial search
		public double BoostPartial
		{
			get
			{
				return this._boostPartial;
			}
			set
			{
				this._boostPartial = value;
			}
		}

		// minimum score for a microcontent to be considered a result
		public double MicroContentMinScore
		{
			get;
			set;
		}

		// html nodes to be inserted at the beginning of highlights; default '<span class="search-result-highlight">'
		public string HighlightPreTags
		{
			get
			{
				return this._highlightPreTags;
			}
			set
			{
				this._highlightPreTags = value;
			}
		}

		// html nodes to be inserted at the end of highlights; default '</span>'
		public string HighlightPostTags
		{
			get
			{
				return this._highlightPostTags;
			}
			set
			{
				this._highlightPostTags = value;
			}
		}

		public bool AutocompleteEnabled
		{
			get
			{
				return this._autocompleteEnabled;
			}
			set
			{
				this._autocompleteEnabled = value;
			}
		}

		public bool AutocompleteProjectContent
		{
			get
			{
				return this._autocompleteProjectContent;
			}
			set
			{
				this._autocompleteProjectContent = value;
			}
		}

		public bool AutocompleteSearchHistory
		{
			get
			{
				return this._autocompleteSearchHistory;
			}
			set
			{
				this._autocompleteSearchHistory = value;
			}
		}

		public int AutocompleteTotalResults
		{
			get
			{
				return this._autocompleteTotalResults;
			}
			set
			{
				this._autocompleteTotalResults = value;
			}
		}

		public int AutocompletePersonalResults
		{
			get
			{
				return this._autocompletePersonalResults;
			}
			set
			{
				this._autocompletePersonalResults = value;
			}
		}

		public int GlobalThreshold
		{
			get
			{
				return this._globalThreshold;
			}
			set
			{
				this._globalThreshold = value;
			}
		}

		public ContentServicesSettings ContentServicesSettings
		{
			get;
			set;
		}

		
		/// <summary>
		/// Returns null when the file is missing or lacks either the WebHelpSystem root or its
		/// Elasticsearch child. A file that is not well-formed XML makes XDocument.Load throw
		/// instead.
		/// </summary>
		public static ElasticSearchSettings GetSearchSettings(string helpSystemXml)
		{
		  if (!File.Exists(helpSystemXml))
		  {
			return null;
		  }
		  else
		  {
			XDocument document = XDocument.Load(helpSystemXml);
			// Both elements are required. General search flags are read from the root element, and
			// engine tuning values from the Elasticsearch child.
			XElement element = document.XPathSelectElement("/WebHelpSystem");
			XElement xElement = document.XPathSelectElement("/WebHelpSystem/Elasticsearch");
			if (element != null && xElement != null)
			{
				ElasticSearchSettings result = new ElasticSearchSettings();
				// This re-reads the same XML file through ContentServicesSettings, so the file is
				// loaded twice.
				result.ContentServicesSettings = ContentServicesSettings.GetContentServicesSettings(helpSystemXml);
				// A missing attribute yields null, which Convert turns into false or 0. Text such
				// as "yes" or "abc" throws a FormatException.
				result.IncludeStopWords = Convert.ToBoolean(element.Attribute("IncludeStopWords")?.Value);
				result.PartialWordSearch = Convert.ToBoolean(element.Attribute("PartialWordSearch")?.Value);
				result.MinNGramSize = Convert.ToInt32(element.Attribute("MinimumWordSize")?.Value);
				result.IncludeImportance = Convert.ToBoolean(element.Attribute("IncludeImportance")?.Value);
				// The invariant culture makes "0.5" parse the same way whatever the machine locale
				// is.
				result.MicroContentMinScore = Convert.ToDouble(element.Attribute("MicroContentMinScore")?.Value, CultureInfo.InvariantCulture);
				result.FeaturedSnippetsScopeID = element.Attribute("FeaturedSnippetsScopeID")?.Value;
				result.KnowledgePanelScopeID = element.Attribute("KnowledgePanelScopeID")?.Value;
				// The result count is never below 1, so a missing, zero or negative value becomes
				// 1.
				result.FeaturedSnippetsResults = Math.Max(1, Convert.ToInt32(element.Attribute("FeaturedSnippetsResults")?.Value));
				result.KnowledgePanelResults = Math.Max(1, Convert.ToInt32(element.Attribute("KnowledgePanelResults")?.Value));
				result.IncludeMicroContent = Convert.ToBoolean(element.Attribute("IncludeMicroContent")?.Value);

				result.FragCharLimit = Convert.ToInt32(xElement.Attribute("FragCharLimit")?.Value);
				result.FragsPerResult = Convert.ToInt32(xElement.Attribute("FragsPerResult")?.Value);
				// Missing attributes here also overwrite the field defaults with false or 0, except
				// AutocompleteEnabled, the autocomplete result counts and GlobalThreshold, which keep
				// their field defaults when absent.
				result.AutoFuzziness = Convert.ToBoolean(xElement.Attribute("AutoFuzzy")?.Value);
				// This stays null when the attribute is absent; it is not converted.
				result.Fuzziness = xElement.Attribute("Fuzziness")?.Value;
				result.Slop = Convert.ToInt32(xElement.Attribute("Slop")?.Value);
				result.Stemming = Convert.ToBoolean(xElement.Attribute("Stemming")?.Value);
				result.Synonyms = Convert.ToBoolean(xElement.Attribute("Synonyms")?.Value);
				result.AutocompleteEnabled = Convert.ToBoolean(xElement.Attribute("AutocompleteEnabled")?.Value ?? result.AutocompleteEnabled.ToString());
				result.AutocompleteProjectContent = Convert.ToBoolean(xElement.Attribute("AutocompleteProjectContent")?.Value);
				result.AutocompleteSearchHistory = Convert.ToBoolean(xElement.Attribute("AutocompleteSearchHistory")?.Value);
				result.AutocompleteTotalResults = Convert.ToInt32(xElement.Attribute("AutocompleteTotalResults")?.Value ?? result.AutocompleteTotalResults.ToString());
				result.AutocompletePersonalResults = Convert.ToInt32(xElement.Attribute("AutocompletePersonalResults")?.Value ?? result.AutocompletePersonalResults.ToString());
				result.GlobalThreshold = Convert.ToInt32(xElement.Attribute("GlobalThreshold")?.Value ?? result.GlobalThreshold.ToString());
				return result;
			}
		  }

		  return null;
		}

		// private member variables

		private string _synonymsFile = string.Empty;

		private string _stopWordsFile = string.Empty;

		private List<string> _synonymsList = new List<string>();

		private List<string> _stopWordsList = new List<string>();

		private double _boostTitle = 5.0;

		private double _boostFuzzy = 0.01;

		private double _boostPartial = 0.01;

		private string _highlightPreTags = "<span class=\"search-result-highlight\">";

		private string _highlightPostTags = "</span>";

		private bool _autocompleteEnabled = true;

		private bool _autocompleteProjectContent = false;

		private bool _autocompleteSearchHistory = false;

		private int _autocompleteTotalResults = 6;

		private int _autocompletePersonalResults = 2;

		private int _globalThreshold = 50;
	}
}
