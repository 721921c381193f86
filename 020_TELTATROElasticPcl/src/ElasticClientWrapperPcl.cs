using TELTATRO.CorePcl;
using TELTATRO.ElasticPcl.Extensions;
using Elasticsearch.Net;
using Nest;
using Nest.Specification.IngestApi;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace TELTATRO.ElasticPcl
{
	public class ElasticClientWrapperPcl : IElasticClientWrapperPcl, ILegacyElasticClientWrapperPcl
	{
		protected bool _writeToConsole = false;

		public string Url { get; private set; }

		public ElasticClient Client { get; private set; }

		#region Constructors
		public ElasticClientWrapperPcl(string url = null)
		{
			Url = url;

			if (!String.IsNullOrEmpty(url))
			{
				var settings = new ConnectionSettings(new Uri(url));
				Client = new ElasticClient(settings);
			}
		}
		#endregion

		#region Helpers
		static void LogInfo(Action<string> Log, string str)
		{
			if (Log != null)
			{
				Log(str);
			}
		}

		public static bool EstablishClientConnection(ElasticClientWrapperPcl wrapper, Action<string> Log = null)
		{
			LogInfo(Log, "Establishing Elasticsearch connection...");

			// Allow ten seconds for the connection to be established
			int count = 0;
			// Requires Client, so the wrapper must have been built with a non-empty url. The
			// server is pinged up to 11 times with a 1 second pause between tries, so it can wait
			// about ten seconds plus the time the pings take.
			while (!PingServer(wrapper.Client))
			{
				if (count == 10)
				{
					LogInfo(Log, "Elasticsearch connection failed.");
					return false;
				}

				Task.Delay(1000).Wait();

				count++;
			}

			LogInfo(Log, "Elasticsearch connection established.");

			return true;
		}

		public static bool PingServer(ElasticClient client)
		{
			PingResponse response = client.Ping();

			return response.IsValid;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Incrementally updates an existing index with the provided list of documents.  In the list of documents, if the Delete flag is true,
		/// the document will be removed from the index if it exists.  If the document does not have the Delete flag set, an existing entry will
		/// be overwritten by the new record or the new record will be inserted if it does not already exist.
		/// </summary>
		public async virtual Task<bool> UpdateIndexAsync<T>(ElasticSearchSettings searchSettings, List<T> topics) where T : Document
		{
			// If no documents were provided, there is nothing to do
			if (topics.Count == 0)
			{
				LogWarning("There are no documents to update.");
				return true;
			}

			// Any removals must be performed first
			await DeleteTopicsAsync(searchSettings, topics);

			// Insert/update remaining documents
			await UpdateTopicsAsync(searchSettings, topics);

			return true;
		}

		/// <summary>
		/// Inserts or updates the list of given documents to the appropriate document index in a single Bulk Indexing operation.
		/// Any documents in the list that have the Delete flag set to true will be ignored.
		/// </summary>
		public async virtual Task<bool> UpdateTopicsAsync<T>(ElasticSearchSettings searchSettings, List<T> topics) where T : Document
		{
			if (topics.Count == 0)
			{
				LogWarning("There are no documents to index.");
				return true;
			}

			// Chunk up bulk indexing to avoid NEST chunk buffer allocation errors from inserting a large number of documents
			await ChunkBulkAsync(searchSettings, topics, BulkAddAsync);

			return true;
		}

		/// <summary>
		/// Deletes the list of given documents to the appropriate document index in a single Bulk Delete operation.
		/// Any documents in the list that do not have the Delete flag set to true will be ignored.
		/// </summary>
		public async Task DeleteTopicsAsync<T>(ElasticSearchSettings searchSettings, List<T> topics) where T : Document
		{
			// Any removals must be performed first
			List<T> deleteList = topics.FindAll(x => x.Delete);
			var deleteDocIndexList = new List<T>();
			// Each flagged document is looked up by its HashId as _id, and only the copies the
			// index returns are bulk-deleted. Flagged entries are always removed from the caller's
			// list. The list passed in is changed here, which
			// is why UpdateIndexAsync must call this before UpdateTopicsAsync.
			if (deleteList.Count > 0)
			{
				// Get the type of the first document in the list.  All should be of the same type so the first can be used.
				DocumentType firstDocumentType = NestHelpers.GetDocumentType(typeof(T));

				// The index is worked out from T, not from any element, so every document in the
				// list goes to the same per-type index.
				string docIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, firstDocumentType);

				foreach (var indexToDelete in deleteList)
				{

					var searchResponse = await Client.SearchAsync<T>(new SearchRequest<T>(docIndex)
					{
						Query = new TermQuery()
						{
							Field = "_id",
							Value = indexToDelete.HashId
						}
					});

					if (searchResponse.Documents.Count() > 0)
					{
						var documentToDelete = searchResponse.Documents.First();
						deleteDocIndexList.Add(documentToDelete);
					}
				}

				topics.RemoveAll(x => x.Delete);

				if (deleteDocIndexList.Count > 0)
				{
					await BulkDeleteAsync(searchSettings, deleteDocIndexList);
				}
			}
		}

		public async Task ChunkBulkAsync<T>(ElasticSearchSettings appConfigsSettings, List<T> topics, Func<ElasticSearchSettings, List<T>, Task> BulkAsync) where T : Document
		{
			// The limit is compared with each document's FileSize, so it is in the same units. For
			// example, sizes 3e6, 1.5e6 and 1e6 send the first two together (4.5e6) and the third
			// in a new batch, because adding it would make 5.5e6. A document above the limit is
			// appended to the pending batch and sent with it at once, so one call can carry more
			// than 5e6.
			const double chunkSize = 5e6;

			long currentFileSize = 0;

			var chunkDocumentList = new List<T>();

			//Create queue of all the docs you need to add
			Queue<T> documentsToUpload = new Queue<T>(topics);

			//start dequeuing the docs to upload them
			while (documentsToUpload.Count > 0)
			{
				//Get first in queue
				T currentDoc = documentsToUpload.Dequeue();

				//If doc larger than 5MB add directly
				if (currentDoc.FileSize > chunkSize)
				{
					//File is larger than chunk size but we insert directly
					chunkDocumentList.Add(currentDoc);

					// The pending smaller documents go out in the same call as the oversized one,
					// and then the batch starts again from zero.
					await BulkAsync(appConfigsSettings, chunkDocumentList);

					//Reset
					currentFileSize = 0;
					chunkDocumentList = new List<T>();
				}
				else
				{
					//If doc will cause chunk size to be exceeded, insert batch first then add to new batch
					if ((currentFileSize + currentDoc.FileSize) > chunkSize)
					{
						await BulkAsync(appConfigsSettings, chunkDocumentList);
						currentFileSize = 0;
						chunkDocumentList = new List<T>();
					}

					currentFileSize += currentDoc.FileSize;
					chunkDocumentList.Add(currentDoc);
				}
			}

			//Insert any remaining
			if (chunkDocumentList.Count > 0)
			{
				await BulkAsync(appConfigsSettings, chunkDocumentList);
			}
		}

		// Private helpers for inserting/updating and deleting documents
		async Task BulkAddAsync<T>(ElasticSearchSettings searchSettings, List<T> addList) where T : Document
		{
			DocumentType documentType = NestHelpers.GetDocumentType(typeof(T));

			string documentIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, documentType);

			// Add or update any non-removal documents in the list to the index
			BulkResponse response = await Client.BulkAsync(b => b
				.Index(documentIndex)
				.IndexMany(addList)
				.Pipeline("attachments-1")
				//Useful to wait for index to refresh to ensure correct caching, but not required if data is consistent.
				.Refresh(Elasticsearch.Net.Refresh.True)
			);

			CheckResponse(response, "insertion");
		}

		async Task BulkDeleteAsync<T>(ElasticSearchSettings searchSettings, List<T> deleteList) where T : Document
		{
			DocumentType documentType = NestHelpers.GetDocumentType(typeof(T));

			string documentIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, documentType);

			// Remove the documents in the list from the index
			BulkResponse response = await Client.BulkAsync(b => b
				.Index(documentIndex)
				.DeleteMany(deleteList)
				.Pipeline("attachments-1")
				//Useful to wait for index to refresh to ensure correct caching, but not required if data is consistent.
				.Refresh(Elasticsearch.Net.Refresh.True)
			);

			CheckResponse(response, "deletion");
		}

		void CheckResponse(BulkResponse response, string mode)
		{
			// Failures are logged and thrown, so UpdateIndexAsync and UpdateTopicsAsync do not
			// return true for them.
			if (!response.IsValid)
			{
				string invalid = $"{mode} of topics was invalid";
				LogError(invalid);
				LogError(response.DebugInformation);
				throw new InvalidOperationException(invalid);
			}

			if (response.Errors)
			{
				string errors = response.ItemsWithErrors.Count().ToString() + $" error(s) occurred during the {mode} of topics.";
				LogError(errors);

				foreach (BulkResponseItemBase itemWithError in response.ItemsWithErrors.ToList())
				{
					LogError(itemWithError.Error.ToString());
				}

				throw new InvalidOperationException(errors);
			}
		}

		public async Task<bool> ReindexFromRemoteAsync(string index, string host)
		{
			// This script moves each typed document into its own index named index_type and sets
			// the type to _doc. User documents go to the _personal-search index, routed by their
			// own id so that children can share the shard.
			string script = @"
ctx._source.type = ctx._type;

if (ctx._type == 'user')
{
    ctx._index = ctx._index + ""_personal-search"";
    ctx._routing = ctx._id;
    ctx._source.user_relations = ctx._type;
}
else
{
    ctx._index = ctx._index + ""_"" + ctx._type;
}

if (ctx._type == 'personal-search')
{
    ctx._source.user_relations = new HashMap();
    ctx._source.user_relations.name = ctx._type;
    ctx._source.user_relations.parent = ctx._routing;
}

ctx._type = '_doc';
";

			var reindexResponse = await Client.ReindexOnServerAsync(r => r
				.Source(s => s
					.Remote(sr => sr.Host(new Uri(host)))
					.Index(index))
				.Destination(s => s.Index(index))
				.Script(script)
				.WaitForCompletion(true));

			// The server-side reindex waits until it finishes. As with update-by-query, Updated is
			// never negative.
			return reindexResponse.Updated >= 0;
		}

		public bool CheckIngestAttachmentPlugin()
		{
			CatResponse<CatPluginsRecord> pluginResponse = Client.Cat.Plugins();
			if (pluginResponse == null
				|| pluginResponse.Records == null
				|| pluginResponse.Records.FirstOrDefault(x => x.Component.Equals("ingest-attachment")) == null)
			{
				return false;
			}

			return true;
		}

		public async Task<bool> CreatePipelinesAsync()
		{
			IngestNamespace ingestNamespace = Client.Ingest;

			// The name attachments-1 must match the pipeline named in the bulk calls. An
			// IndexedCharacters value of -1 removes the limit on extracted text. The raw Content
			// is then dropped, so only the extracted attachment is stored.
			PutPipelineResponse response = await ingestNamespace.PutPipelineAsync("attachments-1", p => p
				.Description("Document attachment pipeline - Transfer content to attachment")
				.Processors(pr => pr
					.Attachment<Document>(a => a
						.Field(f => f.Content)
						.TargetField(f => f.Attachment)
						.IndexedCharacters(-1)
					)
					//Remove for bandwidth performance but keep for verification/debug
					.Remove<Document>(r => r
						.Field(f => f.Field(d => d.Content))
					)
			   )
			);

			return response.IsValid;
		}

		// Helper to update how a document index (topic/micro-content) will be indexed/searched
		public async Task<bool> UpdateDocumentIndex(ElasticSearchSettings searchSettings, string documentIndex)
		{
			IndexSettings baseIndexSettings = GetBaseIndexSettings(searchSettings);

			UpdateIndexSettingsRequest settingsRequest = new UpdateIndexSettingsRequest(documentIndex);
			settingsRequest.IndexSettings = baseIndexSettings;

			UpdateIndexSettingsResponse response = await Client.Indices.UpdateSettingsAsync(settingsRequest);

			return response.Acknowledged;
		}

		public bool OpenDocumentIndex(string documentIndex)
		{
			if (IndexExists(documentIndex))
			{
				OpenIndexResponse openResponse = Client.Indices.Open(documentIndex);
				if (openResponse.Acknowledged)
				{
					LogMessage($"Index '{documentIndex}' is opened.");

					return true;
				}
			}

			return false;
		}

		public bool CloseDocumentIndex(string documentIndex)
		{
			if (IndexExists(documentIndex))
			{
				CloseIndexResponse closeResponse = Client.Indices.Close(documentIndex);
				if (closeResponse.Acknowledged)
				{
					LogMessage($"Index '{documentIndex}' is closed.");

					return true;
				}
			}

			return false;
		}

		public bool IndexExists(string index)
		{
			// False when the client was never created, so an empty url makes every index look
			// absent instead of throwing.
			return Client?.Indices?.Exists(index)?.Exists ?? false;
		}

		//Checks to see if the type index exists
		public bool DocumentTypeIndexExists(string index, DocumentType documentType)
		{
			string docIndex = NestHelpers.GetDocumentTypeIndex(index, documentType);

			return IndexExists(docIndex);
		}

		public Dictionary<string, ICharFilter> CreateCharFilters()
		{
			return new Dictionary<string, ICharFilter>
			{
				{ ElasticCharFilters.HtmlStrip, new HtmlStripCharFilter() }
			};
		}

		public Dictionary<string, ITokenizer> CreateTokenizers(ElasticSearchSettings searchSettings)
		{
			return new Dictionary<string, ITokenizer>
			{
				{ ElasticTokenizers.Standard, new StandardTokenizer() },
				{ ElasticTokenizers.NGram, new NGramTokenizer()
				    {
				        MinGram = searchSettings.MinNGramSize,
				        MaxGram = ElasticAnalysisDefaultValues.MaxNGramSize,
				        TokenChars = new List<TokenChar>() { TokenChar.Letter, TokenChar.Digit }
				    }
				},
				{ ElasticTokenizers.EdgeNGram, new EdgeNGramTokenizer()
				    {
				        MinGram = ElasticAnalysisDefaultValues.MinEdgeNGramSize,
				        MaxGram = ElasticAnalysisDefaultValues.MaxEdgeNGramSize,
				        TokenChars = new List<TokenChar>() { TokenChar.Letter, TokenChar.Digit, TokenChar.Punctuation, TokenChar.Symbol }
				    }
				},
				{ ElasticTokenizers.Keyword, new KeywordTokenizer() }
			};
		}

		public Dictionary<string, ITokenFilter> CreateTokenFilters(ElasticSearchSettings searchSettings)
		{
			var tokenFilters = new Dictionary<string, ITokenFilter>
			{
				{ ElasticTokenFilters.Lowercase, new LowercaseTokenFilter() },
				{ ElasticTokenFilters.AsciiFolding, new AsciiFoldingTokenFilter() },
				{ ElasticTokenFilters.Reverse, new ReverseTokenFilter() },
				{ ElasticTokenFilters.NGram, new NGramTokenFilter() { MinGram = searchSettings.MinNGramSize, MaxGram = ElasticAnalysisDefaultValues.MaxNGramSize } },
				{ ElasticTokenFilters.EdgeNGram, new EdgeNGramTokenFilter() { MinGram = ElasticAnalysisDefaultValues.MinEdgeNGramSize, MaxGram = ElasticAnalysisDefaultValues.MaxEdgeNGramSize, Side = EdgeNGramSide.Front } },
				{ ElasticTokenFilters.Shingle, new ShingleTokenFilter() { MinShingleSize = ElasticAnalysisDefaultValues.MinShingleSize, MaxShingleSize = ElasticAnalysisDefaultValues.MaxShingleSize } }
			};

			// The stop filter is only defined when stop words are configured, and it matches them
			// regardless of case.
			if (searchSettings.HasStopWords)
			{
				tokenFilters.Add(ElasticTokenFilters.Stop, new StopTokenFilter() { StopWords = searchSettings.StopWordsList, IgnoreCase = true });
			}

			if (searchSettings.HasSynonyms)
			{
				tokenFilters.Add(ElasticTokenFilters.Synonym, new SynonymTokenFilter() { Synonyms = searchSettings.SynonymsList, Format = SynonymFormat.Solr, Expand = true });
			}

			return tokenFilters;
		}

		public Dictionary<string, IAnalyzer> CreateAnalyzers(ElasticSearchSettings searchSettings)
		{
			var analyzers = new Dictionary<string, IAnalyzer>();

			var baseAnalyzerFilters = new List<string>() { ElasticTokenFilters.Lowercase };
			var baseAnalyzerCharFilters = new List<string>() { ElasticCharFilters.HtmlStrip };

			// Basic language (english) analyzer to catch strings not differentiated
			var generalLanguageFilters = new List<string>(baseAnalyzerFilters); // copy
			generalLanguageFilters.Add(ElasticTokenFilters.AsciiFolding);

			IAnalyzer standardAnalyzer = new CustomAnalyzer()
			{
				Tokenizer = ElasticTokenizers.Standard,
				Filter = generalLanguageFilters,
				CharFilter = baseAnalyzerCharFilters
			};

			analyzers.Add(ElasticAnalyzers.Standard, standardAnalyzer);

			// Add the language analyzer proper to the master list.
			analyzers.Add(ElasticAnalyzers.Language, CreateLanguageAnalyzer(searchSettings.ContentServicesSettings.Language, searchSettings.IncludeStopWords, standardAnalyzer));

			// NGram analyzer to catch smaller length strings (partial)
			analyzers.Add(ElasticAnalyzers.NGram, new CustomAnalyzer()
			{
				Tokenizer = ElasticTokenizers.NGram,
				Filter = generalLanguageFilters,
				CharFilter = baseAnalyzerCharFilters
			});

			//EdgeNGram analyzer to catch partial search (partial)
			analyzers.Add(ElasticAnalyzers.EdgeNGram, new CustomAnalyzer()
			{
				Tokenizer = ElasticTokenizers.EdgeNGram,
				Filter = generalLanguageFilters,
				CharFilter = baseAnalyzerCharFilters
			});

			// Shingle analyzer to catch joined terms/phrases (double, triple, quad words, etc...)
			var shingleFilters = new List<string>(generalLanguageFilters); // copy
			shingleFilters.Add(ElasticTokenFilters.Shingle);
			analyzers.Add(ElasticAnalyzers.Shingle, new CustomAnalyzer()
			{
				Tokenizer = ElasticTokenizers.Standard,
				Filter = shingleFilters,
				CharFilter = baseAnalyzerCharFilters
			});

			// Reverse analyzer for reverse'd searching
			var strippedReverseLanguageFilters = new List<string>(generalLanguageFilters); // copy
			strippedReverseLanguageFilters.Add(ElasticTokenFilters.Reverse);
			analyzers.Add(ElasticAnalyzers.Reverse, new CustomAnalyzer()
			{
				Tokenizer = ElasticTokenizers.Standard,
				Filter = strippedReverseLanguageFilters,
				CharFilter = baseAnalyzerCharFilters
			});

			// Synonym analyzer for Synonym replacement from a list provided by the client
			var synonymFilters = new List<string>(generalLanguageFilters);
			// The synonym filter is defined only when synonyms are configured. Without them, this
			// analyzer is the same as the standard one.
			if (searchSettings.HasSynonyms)
            {
				synonymFilters.Add(ElasticTokenFilters.Synonym);
			}
			analyzers.Add(ElasticAnalyzers.Synonym, new CustomAnalyzer()
			{
				Tokenizer = ElasticTokenizers.Standard,
				Filter = synonymFilters,
				CharFilter = baseAnalyzerCharFilters
			});

			//Keyword analyzer searches for the full term only and needs to lose any that make it unsearchable/undesirable
			analyzers.Add(ElasticAnalyzers.NormalizeInput, new CustomAnalyzer()
			{
				Tokenizer = ElasticTokenizers.Standard,
				Filter = baseAnalyzerFilters,
				CharFilter = baseAnalyzerCharFilters
			});

			return analyzers;
		}

		IAnalyzer CreateLanguageAnalyzer(string language, bool includeStopWords, IAnalyzer defaultAnalyzer)
		{
			IAnalyzer foundAnalyzer = null;
			var analyzerLanguage = NestLanguages.GetAnalyzerLanguage(language);

			if (analyzerLanguage != null)
			{
				//Check language, if one of the Analyzers we are using, create Custom Analyzer from it
				//https://www.elastic.co/guide/en/elasticsearch/reference/5.4/analysis-lang-analyzer.html
				var languageName = language.ToString()?.ToLower();
				// IncludeStopWords true sets an empty (_none_) stop list so stop words stay
				// searchable. False uses the built-in list for that language, such as _english_.
				// ReindexRequired reads this value back from the index.
				foundAnalyzer = new LanguageAnalyzer() { Language = analyzerLanguage, StopWords = includeStopWords ? new StopWords(ElasticAnalysisDefaultValues.None) : new StopWords($"_{languageName}_") };
			}

			//Japanese uses the Kuromoji analyzer
			if (foundAnalyzer == null && string.Equals(language, "japanese", StringComparison.OrdinalIgnoreCase))
			{
				foundAnalyzer = new KuromojiAnalyzer() { Mode = KuromojiTokenizationMode.Search };
			}

			//Use Default (Standard) Analyzer
			if (foundAnalyzer == null)
			{
				foundAnalyzer = defaultAnalyzer;
			}

			return foundAnalyzer;
		}

		public IIndexState CreateIndexState(ElasticSearchSettings searchSettings)
		{
			var indexState = new IndexState()
			{
				Settings = GetBaseIndexSettings(searchSettings)
			};

			// Both new indexes and settings updates use GetBaseIndexSettings, but shard and
			// replica counts are set only here, because shard count cannot be changed on an
			// existing index.
			indexState.Settings.NumberOfReplicas = 1;
			indexState.Settings.NumberOfShards = 1;

			return indexState;
		}

		public IndexSettings GetBaseIndexSettings(ElasticSearchSettings searchSettings)
		{
			var indexSettings = new IndexSettings();

			indexSettings.Analysis = new Analysis()
			{
				Analyzers = new Analyzers(CreateAnalyzers(searchSettings)),
				CharFilters = new CharFilters(CreateCharFilters()),
				Tokenizers = new Tokenizers(CreateTokenizers(searchSettings)),
				TokenFilters = new TokenFilters(CreateTokenFilters(searchSettings))
			};

			// Gives a allowance of 25 so (Min, Max) can be set to (2, 25)
			indexSettings.Add("index.max_ngram_diff", 25);

			return indexSettings;
		}

		public async Task<IndexState> GetIndexStateAsync(string index)
		{
			if (IndexExists(index))
			{
				// Get current settings for index
				GetIndexSettingsResponse settingsResponse = await Client.Indices.GetSettingsAsync(index);
				// Null means either the index is missing or its settings came back empty. Callers
				// treat this as having no previous state.
				if (settingsResponse.Indices.Count == 0)
				{
					return null;
				}

				settingsResponse.Indices.TryGetValue(index, out IndexState previousIndexState);

				return previousIndexState;
			}

			return null;
		}

		public async Task<bool> CreateTopicDocumentIndexAsync(ElasticSearchSettings searchSettings, IIndexState indexState)
		{
			string topicIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, DocumentType.Topic);

			CreateIndexResponse response = await Client.Indices.CreateAsync(topicIndex, i => i
				.InitializeUsing(indexState)
				.Map<Topic>(m1 => m1
					.Properties(properties => GetTopicProperties(searchSettings, properties, ElasticAnalyzers.Standard))
					.AutoMap()
				)
			);

			return response.Acknowledged;
		}

		public async Task<bool> CreateMicroContentDocumentIndexAsync(ElasticSearchSettings searchSettings, IIndexState indexState)
		{
			string micIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, DocumentType.MicroContent);

			CreateIndexResponse response = await Client.Indices.CreateAsync(micIndex, i => i
				.InitializeUsing(indexState)
				.Map<MicroContent>(m1 => m1
					.Properties(properties => GetMicroContentProperties(searchSettings, properties, ElasticAnalyzers.Standard))
					.AutoMap()
				)
			);

			return response.Acknowledged;
		}

		public async Task<bool> CreatePersonalSearchDocumentIndexAsync(ElasticSearchSettings searchSettings, IIndexState indexState)
		{
			string personalSearchIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, DocumentType.PersonalSearch);

			CreateIndexResponse response = await Client.Indices.CreateAsync(personalSearchIndex, i => i
				.InitializeUsing(indexState)
				.Map<PersonalData>(m1 => m1
					.RoutingField(r => r.Required())
					.AutoMap<PersonalSearchInput>()
					.AutoMap<User>()
					.Properties(p2 => p2
						.Join(j => j
							.Name(n => n.UserRelations)
							.Relations(r => r
								.Join<User, PersonalSearchInput>()
							)
						)
						.Text(k => k
							.Name(n => ((PersonalSearchInput)n).Input)
							.Fields(f => f.EdgeNGramField())
							.Fielddata(true)
						)
					)
					.AutoMap()
				)
			);

			return response.Acknowledged;
		}

		public async Task<bool> CreateGlobalSearchDocumentIndexAsync(ElasticSearchSettings searchSettings, IIndexState indexState)
		{
			string globalSearchIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, DocumentType.GlobalSearch);

			CreateIndexResponse response = await Client.Indices.CreateAsync(globalSearchIndex, i => i
				.InitializeUsing(indexState)
				.Map<GlobalSearchInput>(m1 => m1
					.Properties(p2 => p2
						.Text(k => k
							.Name(n => n.Input)
							.Fields(f => f.EdgeNGramField())
							.Fielddata(true)
						)
					)
					.AutoMap()
				)
			);

			return response.Acknowledged;
		}

		//This only needs to return true/false and log the result as we are creating a new index and will re-index everything
		//so we don't need any consistency checks.
		public async Task<bool> CreateTargetIndexAsync(ElasticSearchSettings searchSettings)
		{
			IIndexState indexState = CreateIndexState(searchSettings);
			
			// CreateIndexState always returns an object, so this check does not fail in practice.
			// Success is combined across types, so one failure gives false while the other indexes
			// are still created.
			if (indexState == null)
			{
				return false;
			}

			bool success = true;

			//Update topic index
			foreach (DocumentType type in NestHelpers.GetDocumentTypes())
			{
				if (type == DocumentType.Topic)
				{
					success &= await CreateTopicDocumentIndexAsync(searchSettings, indexState);
				}
				else if (type == DocumentType.MicroContent)
				{
					success &= await CreateMicroContentDocumentIndexAsync(searchSettings, indexState);
				}
				else if (type == DocumentType.PersonalSearch)
				{
					success &= await CreatePersonalSearchDocumentIndexAsync(searchSettings, indexState);
				}
				else if (type == DocumentType.GlobalSearch)
				{
					success &= await CreateGlobalSearchDocumentIndexAsync(searchSettings, indexState);
				}
			}

			return success;
		}

		public async Task<bool> UpdateIndexTypeMappingAsync(ElasticSearchSettings searchSettings)
		{
			string standardAnalyzer = ElasticAnalyzers.Standard;
			string topicIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, DocumentType.Topic);
			string microContentIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, DocumentType.MicroContent);

			// Both mapping requests are started before either is awaited, so they run at the same
			// time. The result is false at the first one that is not acknowledged.
			var indexMappingTasks = new List<Task<PutMappingResponse>>() {
				Client.MapAsync<Topic>(m1 => m1
					.Index(topicIndex)
					.Properties(properties => GetTopicProperties(searchSettings, properties, standardAnalyzer))
					.AutoMap()
				),
				Client.MapAsync<MicroContent>(m1 => m1
					.Index(microContentIndex)
					.Properties(properties => GetMicroContentProperties(searchSettings, properties, standardAnalyzer))
					.AutoMap()
				)
			};

			foreach (Task<PutMappingResponse> task in indexMappingTasks)
			{
				PutMappingResponse response = await task;
				if (!response.Acknowledged)
				{
					return false;
				}
			}

			return true;
		}

		private static PropertiesDescriptor<Topic> GetTopicProperties(ElasticSearchSettings searchSettings, PropertiesDescriptor<Topic> properties, string standardAnalyzer)
		{
			return properties
				.Text(k => k
						.Name(t1 => t1.Title)
						.Analyzer(standardAnalyzer)
						.Store()
						.Norms(false)
						.Fields(ff => ff.TextFields(searchSettings, tt => tt.Norms(false)).EdgeNGramField())
				)
				.Text(k => k
						.Name(t1 => t1.Description)
						.Analyzer(standardAnalyzer)
						.Store()
						.Norms(false)
						.Fields(ff => ff.TextFields(searchSettings, tt => tt.Norms(false)).EdgeNGramField())
				)
				.Object<Attachment>(a => a
					.Name(t1 => t1.Attachment)
					//Additional types are auto-mapped
					.Properties(pr => pr
						.Text(k => k
							.Name(k1 => k1.Content)
							.Analyzer(standardAnalyzer)
							.Store()
							.Fields(ff => ff.TextFields(searchSettings))
						)
					)
					.AutoMap()
				);
		}

		private static PropertiesDescriptor<MicroContent> GetMicroContentProperties(ElasticSearchSettings searchSettings, PropertiesDescriptor<MicroContent> properties, string standardAnalyzer)
		{
			return properties
				.Nested<MicroContentPhrase>(n => n
					.Name(t1 => t1.Phrases)
					.Properties(pp => pp
						.Text(k => k
							.Name(p => p.Phrase)
							.Analyzer(standardAnalyzer)
							.Store()
							.Fields(ff => ff.TextFields(searchSettings))
						)
					)
				)
				.Object<Attachment>(a => a
					.Name(t1 => t1.Attachment)
					//Additional types are auto-mapped
					.Properties(pr => pr
						.Text(k => k
							.Name(k1 => k1.Content)
							.Analyzer(standardAnalyzer)
							.Store()
							.Fields(ff => ff.TextFields(searchSettings))
						)
					)
					.AutoMap()
				);
		}

		public async Task<bool> UpdateTargetIndexAsync(ElasticSearchSettings searchSettings)
		{
			// Verify current settings for the Topic index to see if a re-index is required
			bool reindexRequired = false;

			string standardAnalyzer = ElasticAnalyzers.Standard;

			string topicIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, DocumentType.Topic);

			IndexState previousIndexState = await GetIndexStateAsync(topicIndex);

			// Nothing is compared for a topic index that does not exist, so no re-index is
			// triggered for it.
			if (IndexExists(topicIndex))
			{
				// Stop-words NOT added at previous time but now enabled or vise-versa, re-indexing required
				reindexRequired |= ReindexRequired(searchSettings, previousIndexState);

				// A newly added NGram mapping also requires re-indexing
				reindexRequired |= await UpdateNGramMappingAsync(standardAnalyzer, searchSettings);
			}

			if (reindexRequired)
			{
				if (!await ReindexAllTopicsAsync(topicIndex))
				{
					return false;
				}
			}

			return true;
		}

		string GetCurrentStopWords(IndexState previousIndexState)
		{
			if (previousIndexState != null)
			{
				previousIndexState.Settings.Analysis.Analyzers.TryGetValue(ElasticAnalyzers.Language, out IAnalyzer analyzer);
				if (analyzer != null)
				{
					if (analyzer is LanguageAnalyzer languageAnalyzer)
					{
						return languageAnalyzer.StopWords.ToString();
					}
				}
			}

			return null;
		}

		bool ReindexRequired(ElasticSearchSettings searchSettings, IndexState previousIndexState)
		{
			string stopWords = GetCurrentStopWords(previousIndexState);

			// A missing analyzer or index state counts as _none_, the same as when stop words were
			// kept.
			if (string.IsNullOrEmpty(stopWords))
			{
				stopWords = ElasticAnalysisDefaultValues.None;
			}

			// _none_ = previously included stop words, if that does not equal configuration then Re-index is required
			return (stopWords == ElasticAnalysisDefaultValues.None) != searchSettings.IncludeStopWords;
		}

		async Task<bool> UpdateNGramMappingAsync(string analyzer, ElasticSearchSettings searchSettings)
		{
			var fieldsList = new List<Field> {
						ElasticFields.Title + "." + ElasticSuffixFields.NGram,
						ElasticFields.Description + "." + ElasticSuffixFields.NGram,
						ElasticFields.File + "." + ElasticFields.Content + "." + ElasticSuffixFields.NGram
					  };
			
			Fields fields = fieldsList.ToArray();

			if (searchSettings.PartialWordSearch)
			{
				// Check to see if exists already
				if (!await NGramFieldExists(searchSettings, fields))
				{
					return await PutNGramMappingAsync(analyzer, searchSettings);
				}
			}

			return false;
		}

		async Task<bool> PutNGramMappingAsync(string analyzer, ElasticSearchSettings searchSettings)
		{
			string topicDocumentIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, DocumentType.Topic);

			// The topic index is closed before the mapping is put and opened again afterwards.
			// True means the new ngram fields were added, and the caller then
			// re-indexes.
			if (CloseDocumentIndex(topicDocumentIndex))
			{
				PutMappingResponse response = await Client.MapAsync<Topic>(topic => topic
						.Index(topicDocumentIndex)
						.Properties(properties => GetTopicProperties(searchSettings, properties, ElasticAnalyzers.Standard))
				);

				if (response.Acknowledged)
				{
					return OpenDocumentIndex(topicDocumentIndex);
				}

				OpenDocumentIndex(topicDocumentIndex);
			}

			return false;
		}

		async Task<bool> ReindexAllTopicsAsync(string topicIndex)
		{
			// Update-by-query with no script rewrites every document in place, so existing content
			// is analyzed again with the current settings. The refresh first makes recently
			// indexed documents visible to the query.
			Client.Indices.Refresh(topicIndex);

			// The result is true only when the response is valid and no document failed.
			var response = await Client.UpdateByQueryAsync<Topic>(u => u
				.Index(topicIndex)
				.MatchAll()
			);

			return response.IsValid && !response.Failures.Any();
		}

		async Task<bool> NGramFieldExists(ElasticSearchSettings searchSettings, Fields fields)
		{
			bool success = false;

			//Need to refresh so the response data doesn't have to be hard-coded
			string topicIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, DocumentType.Topic);

			// Refreshing first means the mapping read reflects recent writes to the index.
			Client.Indices.Refresh(topicIndex);

			var fieldMappingTasks = Client.Indices.GetFieldMappingAsync<Topic>(fields, f => f.Index(topicIndex));

			GetFieldMappingResponse fieldMappingResponse = await fieldMappingTasks;

			if (fieldMappingResponse.Indices.Count > 0)
			{
                Dictionary<string, TypeFieldMappings> testIndice = fieldMappingResponse?.Indices as Dictionary<string, TypeFieldMappings>;
                TypeFieldMappings val = null;
                
                testIndice?.TryGetValue(topicIndex, out val);

				if (val != null)
				{
					// The field mapping is treated as present only when there is exactly one
					// entry, keyed "topic", that holds three field mappings. Any other shape
					// reports the field as missing, which causes the mapping to be put again.
					if (val.Mappings?.Count == 1)
					{
						FieldMapping mFirstOrDefault = null;

						val.Mappings.TryGetValue("topic", out mFirstOrDefault);

						//NGram fields will have 3 mappings with one of them being NGram
						if (mFirstOrDefault != null && mFirstOrDefault.Mapping.Keys.Count() == 3)
						{
							success = true;
						}
					}
				}
			}

			return success;
		}

		public virtual void LogMessage(string message)
		{
			if (_writeToConsole)
			{
				Console.WriteLine(message);
			}
		}

		public virtual void LogWarning(string warning)
		{
			if (_writeToConsole)
			{
				Console.WriteLine("Warning: " + warning);
			}
		}

		public virtual void LogError(string error)
		{
			if (_writeToConsole)
			{
				Console.WriteLine("Error: " + error);
			}
		}

		//Due to XmlPcl not allowing Url by Dictionary key as a Serializable primitive
		private Dictionary<Url, string> ConvertToUrl(Dictionary<Uri, string> dict)
		{
			var urlDict = new Dictionary<Url, string> { };

			foreach (var kvp in dict)
			{
				var newUrl = new Url(kvp.Key.OriginalString);

				//Prevent dups
				if (!urlDict.ContainsKey(newUrl))
				{
					urlDict.Add(newUrl, kvp.Value);
				}
			}

			return urlDict;
		}

		private List<Url> ConvertToUrlList(List<Uri> urlList)
		{
			var urls = new List<Url>();

			foreach (var url in urlList)
			{
				var newUrl = new Url(url.OriginalString);

				if (!urls.Contains(newUrl))
				{
					urls.Add(newUrl);
				}
			}

			return urls;
		}

		public async Task<bool> UpdateIndexSettingsAsync(ElasticSearchSettings searchSettings)
		{
			bool success = true;

			foreach (DocumentType documentType in NestHelpers.GetDocumentTypes())
			{
				string docIndex = NestHelpers.GetDocumentTypeIndex(searchSettings.ContentServicesSettings.Index, documentType);

				// Analysis settings can only be changed on a closed index, so each per-type index
				// is closed, updated and opened in turn. The method stops at the first close or
				// update failure, reopening the index after an update failure.
				if (!CloseDocumentIndex(docIndex))
				{
					return false;
				}

				if (!await UpdateDocumentIndex(searchSettings, docIndex))
				{
					OpenDocumentIndex(docIndex);
					return false;
				}

				success &= OpenDocumentIndex(docIndex);
			}

			return success;
		}

		private Url UpdateResourceFile(Url file, string destinationFolder)
		{
			var destinationFile = new Url(destinationFolder + file.GetFileNameAndExtension());

			if (!Directory.Exists(destinationFolder))
			{
				Directory.CreateDirectory(destinationFolder);
			}

			//If previous file exists, delete it
			if (destinationFile.DoesFileExist())
			{
				File.Delete(destinationFile.ToFileSystemPath());
			}

			if (file.DoesFileExist())
			{
				File.Copy(file.ToFileSystemPath(), destinationFile.ToFileSystemPath());
				file = destinationFile;
			}
			else
			{
				// When the source is missing, any stale copy is removed and null is returned.
				File.Delete(destinationFile.ToFileSystemPath());
				file = null;
			}

			return file;
		}

		#endregion
	}
}
