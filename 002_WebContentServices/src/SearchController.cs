/*
 * Runs site search over Elasticsearch indices picked per request by an index key: paged topic
 * search with highlighted titles and abstracts and optional micro content panels, phrase and term
 * spelling suggestions, autocomplete, and deletion of personal history entries. Each public action
 * first resolves ElasticSearchSettings through LoadSearchSettings and returns an empty or null
 * result when the key has no settings. Topic and micro content queries are lists of variants
 * (language-analyzed match, optional fuzzy match, optional n-gram match) joined under dis_max, so
 * a document is scored mainly by its best variant. Each Query call that finds settings also stores
 * the normalized input in a per-user history (a User parent keyed by client IP with
 * PersonalSearchInput children) and in a global counter index. Auto reads both back alongside
 * title-prefix matches.
 */
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using TELTATRO.ElasticPcl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Nest;
using Elasticsearch.Net;
using Microsoft.Extensions.Logging;

namespace Web.ContentServices
{
    /// <summary>
    /// The attribute names a CORS policy, so it only takes effect if a policy with exactly this
    /// name is registered in the application's CORS configuration.
    /// </summary>
    [EnableCors("AllowAnyOrigin")]
    public class SearchController : Controller
    {
        private readonly IWebHostEnvironment _hostingEnvironment;
        /// <summary>
        /// Holds per-target configuration; every action calls LoadTargetConfigSettings on it with
        /// the caller's index key to get that target's search settings.
        /// </summary>
        private readonly ContentServicesStartUpConfigSettings _elasticStartUpConfigSettings;
        private readonly TargetsContext _targetsContext;
        /// <summary>
        /// Its Client property is the NEST client behind every search, analyze, index,
        /// update-by-query and delete-by-query call in this controller.
        /// </summary>
        private readonly IElasticClientWrapperPcl _elasticClientWrapper;
        /// <summary>
        /// Each PerformanceLogger scope below is built from this logger and given a label such as
        /// "SearchController.Query" or "ElasticClient.SearchAsync".
        /// </summary>
        private readonly ILogger<SearchController> _logger;

        /// <summary>
        /// All five dependencies arrive through ASP.NET Core dependency injection and are stored
        /// for the lifetime of the controller instance.
        /// </summary>
        public SearchController(IWebHostEnvironment hostingEnvironment, 
            Microsoft.Extensions.Options.IOptions<ContentServicesStartUpConfigSettings> elasticStartUpConfigSettings, 
            TargetsContext targetsContext,
            IElasticClientWrapperPcl elasticClientWrapper,
            ILogger<SearchController> logger)
        {
            _hostingEnvironment = hostingEnvironment;
            // Options.Value is read once here, so later lookups in this instance use the settings
            // object obtained at construction.
            _elasticStartUpConfigSettings = elasticStartUpConfigSettings.Value;
            _targetsContext = targetsContext;
            _elasticClientWrapper = elasticClientWrapper;
            _logger = logger;
        }

        /// <summary>
        /// Returns null when the index key has no target configuration or the target has no search
        /// settings; every public action treats null as an unknown index and returns an empty or
        /// null result without calling Elasticsearch.
        /// </summary>
        private ElasticSearchSettings LoadSearchSettings(string index)
        {
            ElasticTargetConfigSettings configSettings = _elasticStartUpConfigSettings.LoadTargetConfigSettings(index);
            // The null-conditional turns a missing target into a null result instead of an
            // exception.
            return configSettings?.SearchSettings;
        }

        /// <summary>
        /// Runs the paged topic search, maps hits to SearchResult items with highlighted title and
        /// abstract, records the query in the history indices, and on the first page adds micro
        /// content.
        /// </summary>
        public async Task<SearchResponse> Query(string index, string input, SearchType searchType, int page = 0, int pageSize = 20)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.Query"))
            {
                var response = new SearchResponse();
                var searchSettings = LoadSearchSettings(index);
                if (searchSettings != null)
                {
                    // Page size is clamped to 0..100 and a negative page becomes 0; for example
                    // page 2 with pageSize 250 gives Size 100 and From 200, while pageSize 0
                    // returns only the total with no hits.
                    const int maxPageLimit = 100;
                    int pageIndex = Math.Max(page, 0);
                    pageSize = Math.Min(Math.Max(pageSize, 0), maxPageLimit);

                    var queries = new List<QueryContainer>();
                    var highlightFields = new List<Func<HighlightFieldDescriptor<Topic>, IHighlightField>>();
                    // These base field names get a sub-field suffix from GetFieldSuffix, so each
                    // query and highlight addresses a sub-field such as the title field under the
                    // Language suffix.
                    string titleProp = "title";
                    string descriptionProp = "description";
                    string contentProp = "file.content";

                    // All topic searches go to the index that the settings map to
                    // DocumentType.Topic.
                    string topicIndex = searchSettings.ContentServicesSettings.Index.GetDocumentTypeIndex(DocumentType.Topic);

                    // The first dis_max variant matches the input against title, description and
                    // content with the language suffix, with the title weighted by BoostTitle.
                    queries.Add(CreateTopicQuery(titleProp, descriptionProp, contentProp, ElasticSuffixFields.Language, input, searchSettings.BoostTitle));
                    // Highlights are requested on the same sub-fields, so the hit's Highlight
                    // dictionary is keyed by names such as title plus the Language suffix, which
                    // RetrieveTitleHighlight looks up later.
                    highlightFields.AddRange(CreateTopicHighlightFields(searchSettings, titleProp, descriptionProp, contentProp, ElasticSuffixFields.Language));

                    // The null check below treats a null result from CreateFuzziness as fuzzy
                    // matching being switched off.
                    var fuzziness = NestHelpers.CreateFuzziness(searchSettings.AutoFuzziness, searchSettings.Fuzziness);

                    if(fuzziness != null)
                    {
                        // The fuzzy variant repeats the three field matches with the fuzziness
                        // applied and every boost multiplied by BoostFuzzy; dis_max scores a
                        // document mainly by its best variant, so adding variants does not simply
                        // add their scores.
                        queries.Add(CreateTopicQuery(titleProp, descriptionProp, contentProp, ElasticSuffixFields.Language, input, searchSettings.BoostTitle, searchSettings.BoostFuzzy, fuzziness));
                    }

                    // Partial-word search adds an n-gram variant weighted by BoostPartial and also
                    // requests n-gram highlights, so a hit may carry highlights under either
                    // suffix.
                    if (searchSettings.PartialWordSearch)
                    {
                        queries.Add(CreateTopicQuery(titleProp, descriptionProp, contentProp, ElasticSuffixFields.NGram, input, searchSettings.BoostTitle, searchSettings.BoostPartial));
                        highlightFields.AddRange(CreateTopicHighlightFields(searchSettings, titleProp, descriptionProp, contentProp, ElasticSuffixFields.NGram));
                    }
                 
                    ISearchResponse<Topic> webLinkSearchResponse;
                    using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.SearchAsync"))
                    {
                        // The dis_max query is wrapped in function_score with a script from
                        // GetScoreFunction, so page rank can weight the score when
                        // IncludeImportance is set. The HTML encoder escapes the document text
                        // around the configured pre and post tags, so highlight strings can be
                        // emitted as HTML.
                        webLinkSearchResponse = await _elasticClientWrapper.Client.SearchAsync<Topic>(s => s
                            .Index(topicIndex)
                            .From(pageSize * pageIndex)
                            .Size(pageSize)
                            .SearchType(searchType)
                            .Query(q => q
                                .FunctionScore(fs => fs
                                    .Query(q1 => q1
                                        .DisMax(d => d
                                            .Queries(queries.ToArray())
                                        )
                                    )
                                    .Functions(f => f
                                        .ScriptScore(ss => ss
                                            .Script(s1 => s1.Source(GetScoreFunction(searchSettings.IncludeImportance)))
                                        )
                                    )
                                )
                            )
                            .Highlight(h => h
                                .Order(HighlighterOrder.Score) //highlight only the best scored fragments
                                .PreTags(searchSettings.HighlightPreTags)
                                .PostTags(searchSettings.HighlightPostTags)
                                .Encoder(HighlighterEncoder.Html)
                                .Fields(highlightFields.ToArray())
                            )
                        );
                    }

                    // The long hit total from Elasticsearch is narrowed to int for the response.
                    response.Total = (int)webLinkSearchResponse.Total;
                    response.Results = new List<SearchResult>();

                    // The language key is listed before the n-gram key, and RetrieveHighlight
                    // stops at the first key present, so language highlights win when both exist.
                    var highlightContentFields = new string[] {
                        contentProp + "." + ElasticSuffixFields.Language,
                        contentProp + "." + ElasticSuffixFields.NGram                    
                    };
                    var highlightDescriptionFields = new string[] {
                        descriptionProp + "." + ElasticSuffixFields.Language,
                        descriptionProp + "." + ElasticSuffixFields.NGram                   
                    };
                    foreach (var hit in webLinkSearchResponse.Hits)
                    {
                        // Title comes from highlights when any exist and otherwise from the
                        // HTML-encoded source title, so it is HTML-encoded text in both cases.
                        var searchResult = new SearchResult
                        {
                            Score = hit.Score,
                            Rank = hit.Source.PageRank,
                            Title = RetrieveTitleHighlight(searchSettings, hit,
                                titleProp + "." + ElasticSuffixFields.Language,
                                titleProp + "." + ElasticSuffixFields.NGram),
                            Link = hit.Source.Path,
                            AbstractText = string.Empty                            
                        };

                        // With FragsPerResult 0 or below, no content fragments are requested and
                        // the abstract stays empty.
                        if (searchSettings.FragsPerResult > 0)
                        {
                            // The abstract is tried in order: content highlight fragments ending
                            // in "…", then description highlight, then the raw content encoded and
                            // truncated to FragCharLimit.
                            searchResult.AbstractText = RetrieveAbstractTextHighlight(searchSettings, hit, 
                                highlightContentFields, 
                                highlightDescriptionFields, 
                                searchSettings.FragCharLimit, 
                                "…");
                        }

                        response.Results.Add(searchResult);
                    }

                    // History is recorded on every page and even when there are no hits, using the
                    // analyzer-normalized input and the client IP as the user key.
                    var normalizedInput = await NormalizeInputAsync(searchSettings, input);
                    await UpdateUserSearchIndexAsync(searchSettings, GetRemoteClientIPAddress(), normalizedInput);

                    // Micro content is fetched only for the first page, so later pages leave both
                    // MicroContent and MicroContentMany unset.
                    if (pageIndex == 0)
                    {
                        // The legacy single-hit path runs only when micro content is enabled and
                        // both scope IDs are null. Every other case, including IncludeMicroContent
                        // false or scope IDs that are empty strings, takes the else branch.
                        if (searchSettings.IncludeMicroContent
                            && searchSettings.FeaturedSnippetsScopeID == null
                            && searchSettings.KnowledgePanelScopeID == null)
                        {
                            response.MicroContent = await GetMicroContentAsyncLegacy(
                                input, 
                                searchType, 
                                searchSettings, 
                                fuzziness, 
                                searchSettings.MicroContentMinScore);
                        }
                        else
                        {
                            // This list always gets exactly two entries: index 0 for featured
                            // snippets and index 1 for the knowledge panel, with an empty list
                            // standing in for a scope that is not set so positions stay fixed.
                            response.MicroContentMany = new List<IList<MicroContentHit>>();
                            if (!string.IsNullOrEmpty(searchSettings.FeaturedSnippetsScopeID))
                            {
                                // Featured snippets use plain match queries (isMicroContentSearch
                                // false), no random ordering, the configured result count and the
                                // shared minimum score.
                                response.MicroContentMany.Add(await GetMicroContentAsync(
                                    input, searchSettings.FeaturedSnippetsScopeID, searchSettings.FeaturedSnippetsResults,
                                    false,
                                    searchType, searchSettings, fuzziness, searchSettings.MicroContentMinScore, false));
                            }
                            else
                            {
                                response.MicroContentMany.Add(new List<MicroContentHit>());
                            }

                            if (!string.IsNullOrEmpty(searchSettings.KnowledgePanelScopeID))
                            {
                                response.MicroContentMany.Add(await GetMicroContentAsync(
                                    input, searchSettings.KnowledgePanelScopeID, searchSettings.KnowledgePanelResults,
                                    false,
                                    searchType, searchSettings, fuzziness, searchSettings.MicroContentMinScore, false));
                            }
                            else
                            {
                                response.MicroContentMany.Add(new List<MicroContentHit>());
                            }
                        }
                    }
                }

                return response;
            }
        }

        /// <summary>
        /// Searches micro content within one scope for a caller. It uses query-string matching
        /// (isMicroContentSearch true), optional random ordering, and a match-all search when input
        /// is "*". MicroContent stays unset when the index key has no settings.
        /// </summary>
        public async Task<MicroContentSearchResponse> QueryMicroContent(string index, SearchType searchType, string scopeID, int resultsLimit, bool isRandomResults, string input)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.QueryMicroContent"))
            {
                var response = new MicroContentSearchResponse();
                var searchSettings = LoadSearchSettings(index);
                if (searchSettings != null)
                {
                    var fuzziness = NestHelpers.CreateFuzziness(searchSettings.AutoFuzziness, searchSettings.Fuzziness);
                    response.MicroContent = await GetMicroContentAsync(input, scopeID, resultsLimit, isRandomResults, searchType, searchSettings, fuzziness, searchSettings.MicroContentMinScore, true);
                }
                return response;
            }
        }

        /// <summary>
        /// Builds a dis_max of nested phrase queries (exact and optionally fuzzy), optionally
        /// filters it to one scope and randomizes the order, then maps each hit that reaches
        /// minScore to a MicroContentHit.
        /// </summary>
        private async Task<List<MicroContentHit>> GetMicroContentAsync(
            string input, 
            string scopeID, 
            int size, 
            bool isRandomResults,
            SearchType searchType, 
            ElasticSearchSettings searchSettings, 
            Fuzziness fuzziness,
            double minScore,
            bool isMicroContentSearch)
        {
            var queries = new List<QueryContainer>();
            // Only the exact string "*" selects match-all; any other input, including "* ", goes
            // through the phrase queries.
            if (input == "*")
            {                
                queries.Add(new MatchAllQuery());
            }
            else
            {
                // Phrases are searched as a nested path, so the queried field is the full path
                // "phrases.phrase" plus the language suffix.
                string path = "phrases";
                string prop = "phrase";

                queries.Add(CreateMicroContentQuery(path, prop, ElasticSuffixFields.Language, input, searchSettings.BoostTitle, isMicroContentSearch));

                if (fuzziness != null)
                {
                    queries.Add(CreateMicroContentQuery(path, prop, ElasticSuffixFields.Language, input, searchSettings.BoostTitle, isMicroContentSearch, searchSettings.BoostFuzzy, fuzziness));
                }               
            }

            // function to create query to search by string
            // takes into account use of scope id or not
            Func<QueryContainerDescriptor<MicroContent>, QueryContainer> getQuery = q =>
            {
                // if scope id, then create boolean query to filter results by scope
                // otherwise just search by dismax query
                if (scopeID != null)
                {
                    // The scope term sits in filter context, so it narrows the hits to documents
                    // whose scopes contain scopeID without changing their scores. Filtering
                    // applies whenever scopeID is not null.
                    return q.Bool(b => b
                        .Must(m => m
                            .DisMax(d => d
                                .Queries(queries.ToArray())
                            )
                        )
                        .Filter(f => f
                            .Term("scopes", scopeID)
                        )
                    );
                }
                else
                {
                    return q
                        .DisMax(d => d
                            .Queries(queries.ToArray())
                        );
                }
            };

            string microContentIndex = searchSettings.ContentServicesSettings.Index.GetDocumentTypeIndex(DocumentType.MicroContent);
            // MinScore drops hits scoring below the threshold before Size caps the count, so fewer
            // than size results, or none, can come back.
            var microContentSearchResponse = await _elasticClientWrapper.Client.SearchAsync<MicroContent>(s => s
                .Index(microContentIndex)
                .Size(size)
                .MinScore(minScore)
                .SearchType(searchType)
                .Query(q =>
                {
                    // if random results, wrap the base query in a function score
                    // to apply random score to the doc
                    if (isRandomResults)
                    {
                        // random_score adds a random factor to each hit's score, so ordering, and
                        // which hits fill the size limit, vary between calls.
                        return q.FunctionScore(fs => fs
                            .Query(getQuery)
                            .Functions(f => f
                                .RandomScore()
                            )
                        );
                    }
                    else
                    {
                        return getQuery(q);
                    }                  
                })
            );

            List<MicroContentHit> results = new List<MicroContentHit>();
            foreach (var hit in microContentSearchResponse.Hits)
            {
                // Content is the attachment text cut to FragCharLimit with "…", and Stylesheets
                // stays null when the source has none instead of becoming an empty array.
                results.Add(new MicroContentHit
                {
                    Score = hit.Score,
                    Link = hit.Source.Path,
                    Phrases = hit.Source.Phrases.Select(x => x.Phrase).ToArray(),
                    Content = RetrieveContent(hit.Source.Attachment.Content, searchSettings.FragCharLimit, "…"),
                    Source = hit.Source.Source,
                    SourceTitle = hit.Source.SourceTitle,
                    Stylesheets = hit.Source.Stylesheets?.ToArray(),
                    Html = hit.Source.Html,
                    Truncated = hit.Source.Truncated
                });
            }

            return results;
        }

        /// <summary>
        /// Older single-result path: the same nested phrase matching without scope filtering or
        /// random ordering, returning only the top hit, or null when nothing reaches minScore.
        /// </summary>
        private async Task<MicroContentHit> GetMicroContentAsyncLegacy(
            string input,
            SearchType searchType,
            ElasticSearchSettings searchSettings,
            Fuzziness fuzziness,
            double minScore)
        {
            var queries = new List<QueryContainer>();

            string path = "phrases";
            string prop = "phrase";

            queries.Add(CreateMicroContentQuery(path, prop, ElasticSuffixFields.Language, input, searchSettings.BoostTitle, false));

            if (fuzziness != null)
            {
                queries.Add(CreateMicroContentQuery(path, prop, ElasticSuffixFields.Language, input, searchSettings.BoostTitle, false, searchSettings.BoostFuzzy, fuzziness));
            }

            string microContentIndex = searchSettings.ContentServicesSettings.Index.GetDocumentTypeIndex(DocumentType.MicroContent);
            var microContentSearchResponse = await _elasticClientWrapper.Client.SearchAsync<MicroContent>(s => s
                .Index(microContentIndex)
                .Size(1)
                .MinScore(minScore)
                .SearchType(searchType)
                .Query(q => q
                    .DisMax(d => d
                        .Queries(queries.ToArray())
                    )
                )
            );

            // With Size(1) there is at most one hit, so FirstOrDefault either gives the best hit
            // or null.
            var hit = microContentSearchResponse.Hits.FirstOrDefault();
            if (hit == null)
            {
                return null;
            }

            return new MicroContentHit
            {
                Score = hit.Score,
                Link = hit.Source.Path,
                Phrases = hit.Source.Phrases.Select(x => x.Phrase).ToArray(),
                Content = RetrieveContent(hit.Source.Attachment.Content, searchSettings.FragCharLimit, "…"),
                Source = hit.Source.Source,
                SourceTitle = hit.Source.SourceTitle,
                Stylesheets = hit.Source.Stylesheets?.ToArray(),
                Html = hit.Source.Html,
                Truncated = hit.Source.Truncated
            };
        }       

        /// <summary>
        /// Builds a should-only bool over three match queries (title, description, content). The
        /// title boost is boostTitle times boostQuery, or times 1 when boostQuery is null. For
        /// example BoostTitle 3 and BoostFuzzy 0.5 give the title 1.5 and the other two 0.5; the
        /// base call gives the title 3 and passes null boosts for the others.
        /// </summary>
        private static QueryContainer CreateTopicQuery(
            string titleProp,
            string descriptionProp,
            string contentProp,
            string field,
            string input,
            double boostTitle,
            double? boostQuery = null,
            Fuzziness fuzziness = null)
        {
            string fieldSuffix = GetFieldSuffix(field);

            List<QueryContainer> queries = new List<QueryContainer>
            {
                NestHelpers.CreateMatchQuery(titleProp + fieldSuffix, input, fuzziness, boostTitle * (boostQuery ?? 1.0)),
                NestHelpers.CreateMatchQuery(descriptionProp + fieldSuffix, input, fuzziness, boostQuery),
                NestHelpers.CreateMatchQuery(contentProp + fieldSuffix, input, fuzziness, boostQuery)
            };

            // A bool query with only should clauses needs at least one clause to match, so a
            // document must match the input in at least one of the three fields.
            var query = new BoolQuery { Should = queries };
            return query;
        }

        /// <summary>
        /// Wraps a phrase query in a nested query on path, since phrases are nested objects and can
        /// only be matched through a nested query. Micro content searches use
        /// NestHelpers.CreateStringQuery and all other callers use CreateMatchQuery, with the same
        /// boost formula as CreateTopicQuery.
        /// </summary>
        private static QueryContainer CreateMicroContentQuery(
            string path,
            string prop,
            string field,
            string input,
            double boostTitle,
            bool isMicroContentSearch,
            double? boostQuery = null,
            Fuzziness fuzziness = null)
        {
            string fieldSuffix = GetFieldSuffix(field);

            List<QueryContainer> queries = new List<QueryContainer>();
            if (isMicroContentSearch)
            {
                queries.Add(new NestedQuery
                {
                    Path = path,
                    Query = NestHelpers.CreateStringQuery(path + "." + prop + fieldSuffix, input, fuzziness, boostTitle * (boostQuery ?? 1.0))
                });
            }
            else
            {
                queries.Add(new NestedQuery
                {
                    Path = path,
                    Query = NestHelpers.CreateMatchQuery(path + "." + prop + fieldSuffix, input, fuzziness, boostTitle * (boostQuery ?? 1.0))
                });
            }

            var query = new BoolQuery { Should = queries };
            return query;
        }

        /// <summary>
        /// Title and description highlights use the default fragment settings, while content
        /// highlights return up to FragsPerResult fragments of about FragCharLimit characters,
        /// which become the result abstract.
        /// </summary>
        private static List<Func<HighlightFieldDescriptor<Topic>, IHighlightField>> CreateTopicHighlightFields(
            ElasticSearchSettings searchSettings,
            string titleProp, 
            string descriptionProp, 
            string contentProp, 
            string field)
        {
            string fieldSuffix = GetFieldSuffix(field);

            var highlightFields = new List<Func<HighlightFieldDescriptor<Topic>, IHighlightField>>();
            highlightFields.Add(h => h
                .Field(titleProp + fieldSuffix)
            );
            highlightFields.Add(h => h
                .Field(descriptionProp + fieldSuffix)
            );
            highlightFields.Add(h => h
                .Field(contentProp + fieldSuffix)
                .NumberOfFragments(searchSettings.FragsPerResult)
                .FragmentSize(searchSettings.FragCharLimit)
            );
            return highlightFields;
        }

        /// <summary>
        /// Turns a sub-field name into a dotted suffix: null or empty gives "", and a field named
        /// abc gives ".abc".
        /// </summary>
        private static string GetFieldSuffix(string field)
        {
            if (string.IsNullOrEmpty(field))
            {
                return string.Empty;
            }
            else
            {
                return "." + field;
            }
        }

        /// <summary>
        /// The plain script keeps the query score. With importance on, it multiplies by the
        /// document's pagerank doc value, which requires each matched document to have a pagerank
        /// value.
        /// </summary>
        private static string GetScoreFunction(bool includeImportance)
        {
            if (!includeImportance)
            {
                return "_score";                
            }
            return "_score * doc['pagerank'].value";
        }

        /// <summary>
        /// Looks up title highlights with no delimiter and falls back to the HTML-encoded source
        /// title when none exist, so callers always receive encoded text.
        /// </summary>
        private static string RetrieveTitleHighlight(ElasticSearchSettings searchSettings, IHit<Topic> hit, params string[] fields)
        {
            string result = RetrieveHighlight(searchSettings, hit, null, fields);
            if (string.IsNullOrEmpty(result))
            {
                result = WebUtility.HtmlEncode(hit.Source.Title);
            }
            return result;
        }

        /// <summary>
        /// Tries content highlights (with delim after each fragment), then description highlights
        /// when descriptionFields is not null, then the HTML-encoded attachment content truncated
        /// by RetrieveContent. ProjectContentAsync passes null descriptionFields to skip the middle
        /// step.
        /// </summary>
        private static string RetrieveAbstractTextHighlight(ElasticSearchSettings searchSettings, IHit<Topic> hit, 
            string[] contentFields, 
            string[] descriptionFields,
            int fragCharLimit, 
            string delim)
        {
            string result = RetrieveHighlight(searchSettings, hit, delim, contentFields);
            if (string.IsNullOrEmpty(result) && descriptionFields != null)
            {
                result = RetrieveHighlight(searchSettings, hit, null, descriptionFields);
            }
            if (string.IsNullOrEmpty(result))
            {
               result = RetrieveContent(WebUtility.HtmlEncode(hit.Source.Attachment.Content), fragCharLimit, delim);
            }
            return result;
        }

        /// <summary>
        /// Returns the fragments of the first listed field found in the hit's highlights. Each
        /// fragment is trimmed of spaces and dots, followed by delim, and joined with ", ":
        /// fragments "foo bar." and " baz " with "…" give "foo bar…, baz…". Returns null when no
        /// listed field has highlights.
        /// </summary>
        private static string RetrieveHighlight(ElasticSearchSettings searchSettings, IHit<Topic> hit, string delim, params string[] fields)
        {
            foreach (string field in fields)
            {
                if (hit.Highlight.TryGetValue(field, out var values))
                {
                    if (values != null)
                    {
                        return string.Join(", ", values.Select(x => x.Trim(new[] { ' ', '.' }) + delim));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Null or empty content gives an empty string. Longer content is cut to fragCharLimit
        /// characters, trimmed of spaces and dots, and delim is appended: limit 5 on "Hello world"
        /// gives "Hello…". Content no longer than the limit is returned unchanged without delim.
        /// </summary>
        private static string RetrieveContent(string content, int fragCharLimit, string delim)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(content))
            {
                return result;
            }
            if (content.Length > fragCharLimit)
            {
                result = content.Substring(0, fragCharLimit).Trim(new[] { ' ', '.' }) + delim;
            }
            else
            {
                result = content;
            }
            return result;
        }

        /// <summary>
        /// Runs the named analyzer against the topic index, because custom analyzers such as
        /// "normalize_input" exist only within the index that defines them.
        /// </summary>
        private async Task<AnalyzeResponse> AnalyzeAsync(ElasticSearchSettings searchSettings, string analyzer, string input)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.AnalyzeAsync"))
            {
                string topicIndex = searchSettings.ContentServicesSettings.Index
                        .GetDocumentTypeIndex(DocumentType.Topic);
                AnalyzeResponse analyzeResponse;
                using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.AnalyzeAsync"))
                {
                    analyzeResponse = await _elasticClientWrapper.Client.Indices.AnalyzeAsync(
                        s => s.Index(topicIndex)
                        .Analyzer(analyzer)
                        .Text(input));
                }               
                return analyzeResponse;
            }
        }

        /// <summary>
        /// Joins the analyzer's tokens with single spaces, so tokens "a" and "b" give "a b". If the
        /// analyze response is invalid, the raw input is returned so history recording still has a
        /// value.
        /// </summary>
        private async Task<string> NormalizeInputAsync(ElasticSearchSettings searchSettings, string input)
        {
            AnalyzeResponse analyzeResponse = await AnalyzeAsync(searchSettings, "normalize_input", input);
            if (analyzeResponse.IsValid)
            {               
                return string.Join(" ", analyzeResponse.Tokens.Select(x => x.Token));
            }
            return input;
        }

        /// <summary>
        /// Asks for a phrase correction on the title field and on file content in a single request,
        /// prefers the title suggestion, and returns its plain and highlighted text. Returns null
        /// when neither field has one or the index key is unknown.
        /// </summary>
        public async Task<KeyValuePair<string,string>?> PhraseSuggest(string index, string input)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.PhraseSuggest"))
            {
                var searchSettings = LoadSearchSettings(index);
                if (searchSettings != null)
                {
                    // This mustache template is the collate check: each candidate phrase is kept
                    // only if a match query on the same field with all terms required (operator
                    // and) finds a document.
                    string collateQuery =
                        @"{
                            ""match"": {
                                ""{{field_name}}"": {
                                    ""query"": ""{{suggestion}}"",
                                    ""operator"": ""and""
                                }
                            }
                        }";

                    string topicIndex = searchSettings.ContentServicesSettings.Index
                        .GetDocumentTypeIndex(DocumentType.Topic);

                    ISearchResponse<Topic> response;
                    using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.SearchAsync"))
                    {
                        response = await _elasticClientWrapper.Client.SearchAsync<Topic>(s => s
                            .Index(topicIndex)
                            .Suggest(s1 => s1
                                .Phrase(
                                    ElasticFields.PhraseSuggestTitle,
                                    p => AddPhraseSuggestOnField(input, p, searchSettings, ElasticFields.Title ?? "", collateQuery)
                                )
                                .Phrase(
                                    ElasticFields.PhraseSuggestContent,
                                    p => AddPhraseSuggestOnField(input, p, searchSettings, ElasticFields.File + "." + ElasticFields.Content, collateQuery)
                                 )
                            )
                        );
                    }

                    // The title suggestion wins when it has an option; otherwise the content
                    // suggestion is returned, which may itself be null.
                    if (response.Suggest != null && response.Suggest.Keys.Any())
                    {
                        var suggestion = GetSuggestionByField(response, ElasticFields.PhraseSuggestTitle);
                        if (suggestion != null)
                        {
                            return suggestion;
                        }
                        else
                        {
                            return GetSuggestionByField(response, ElasticFields.PhraseSuggestContent);
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Configures one phrase suggester returning the single best correction. One direct
        /// generator works on the field itself, and a second works on its reverse sub-field with
        /// the reverse filter applied before and after, so misspellings near the start of a word
        /// can still be corrected. SuggestMode.Always proposes corrections even for terms that
        /// exist in the index.
        /// </summary>
        private static PhraseSuggesterDescriptor<Topic> AddPhraseSuggestOnField(
            string input, 
            PhraseSuggesterDescriptor<Topic> p, 
            ElasticSearchSettings searchSettings, 
            string field,
            string collateQuery)
        {
            return p
                .Text(input)
                .Field(field)
                .Size(1)
                .DirectGenerator(g => g
                    .Field(field)
                    .SuggestMode(SuggestMode.Always)
                , g => g
                    .Field(field + "." + ElasticSuffixFields.Reverse)
                    .SuggestMode(SuggestMode.Always)
                    .PreFilter("reverse")
                    .PostFilter("reverse")
                    ) //reverse index query for case: '*cker'
                .Collate(c => c
                    .Query(q => q.Source(collateQuery))
                    .Params(ps => ps.Add("field_name", field))
                )
                .Highlight(h => h
                    .PreTag(searchSettings.HighlightPreTags)
                    .PostTag(searchSettings.HighlightPostTags)
                );
        }

        private static KeyValuePair<string,string>? GetSuggestionByField(ISearchResponse<Topic> response, string field)
        {
            // The cast yields null when Suggest is not a SuggestDictionary, and the method then
            // returns null.
            var suggest = response.Suggest as SuggestDictionary<Topic>;
            if (suggest != null)
            {
                suggest.TryGetValue(field, out ISuggest<Topic>[] suggestions);
                if (suggestions != null)
                {                
                    // A phrase suggester yields one entry per input text, and entries without
                    // options are skipped. If no entry has options the result is null.
                    ISuggest<Topic> suggestion = suggestions.Where(s => s.Options.Any()).FirstOrDefault();
                    if (suggestion != null)
                    { 
                        // Options arrive ordered by score, so the first option is the best
                        // correction; Text is the plain phrase and Highlighted is the version
                        // marked with the configured tags.
                        ISuggestOption<Topic> bestSuggestion = suggestion.Options.First();
                        return new KeyValuePair<string, string>(
                            bestSuggestion.Text,
                            bestSuggestion.Highlighted
                        );                      
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs a term suggester on file.content, which suggests per token of the input. The
        /// returned key and value are the same string: the input with each token replaced by its
        /// best option where one exists.
        /// </summary>
        public async Task<KeyValuePair<string, string>?> TermSuggest(string index, string input)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.TermSuggest"))
            {
                var searchSettings = LoadSearchSettings(index);
                if (searchSettings != null)
                {
                    string topicIndex = searchSettings.ContentServicesSettings.Index
                        .GetDocumentTypeIndex(DocumentType.Topic);

                    ISearchResponse<Topic> response;
                    using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.SearchAsync"))
                    {
                        response = await _elasticClientWrapper.Client.SearchAsync<Topic>(s => s
                            .Index(topicIndex)
                            .Suggest(s1 => s1
                                .Term(
                                    "term-suggest",
                                    t => t
                                        .Text(input)
                                        .Field("file.content") //we need instance of TermSuggestOption, so term will return not only text but frequency and score too
                                        .Size(1)
                                )
                            )
                        );
                    }

                    if (response.Suggest != null && response.Suggest.Keys.Any())
                    {
                        // Only one suggester is requested, so the first dictionary value is the
                        // "term-suggest" entry list, with one entry per analyzed token.
                        ISuggest<Topic>[] suggestions = response.Suggest.Values.First();
                        bool hasSuggestions = suggestions.Where(s => s.Options.Any()).Any();
                        if (hasSuggestions)
                        {
                            // Tokens without options keep their own text: for input "helo wrld"
                            // where only "wrld" has the option "world", the result is "helo
                            // world". When no token has any option, the method returns null
                            // instead.
                            string result = string.Join(" ", suggestions.Select(s => (s.Options.FirstOrDefault()?.Text) ?? s.Text));
                            return new KeyValuePair<string, string>(result, result);
                        }                      
                    }
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// Builds autocomplete entries: history matches first, then topic-title prefix matches.
        /// Each source is asked for up to AutocompleteTotalResults items, and CalculateNumResults
        /// then trims the two lists so their combined length fits that total.
        /// </summary>
        public async Task<List<SearchResult>> Auto(string index, string input)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.Auto"))
            {
                var result = new List<SearchResult>();
                var searchSettings = LoadSearchSettings(index);
                if (searchSettings != null)
                {
                    string ipAddress = GetRemoteClientIPAddress();

                    int numResults = searchSettings.AutocompleteTotalResults;
                    List<SearchResult> historyResults = searchSettings.AutocompleteSearchHistory ?
                        await SearchHistoryAsync(searchSettings, ipAddress, input, numResults) :
                        new List<SearchResult>();
                    List<SearchResult> projectResults = searchSettings.AutocompleteProjectContent ?
                        await ProjectContentAsync(searchSettings, input, numResults) :
                        new List<SearchResult>();

                    CalculateNumResults(numResults, historyResults.Count, projectResults.Count,
                        out int numResultsSection1, out int numResultsSection2);

                    result.AddRange(historyResults.Take(numResultsSection1));
                    result.AddRange(projectResults.Take(numResultsSection2));
                }
                return result;
            }
        }

        /// <summary>
        /// Splits a total between two sections, giving a section's unused share to the other. With
        /// a total of 10: counts 3 and 20 give 3 and 7, counts 20 and 4 give 6 and 4, and counts 20
        /// and 20 give 5 and 5. When both counts fit within the total they are kept as they are.
        /// </summary>
        private static void CalculateNumResults(int numResults, int resultsSection1Count, int resultsSection2Count, 
            out int numResultsSection1, out int numResultsSection2)
        {
            numResultsSection1 = resultsSection1Count;
            numResultsSection2 = resultsSection2Count;

            if (numResultsSection1 + numResultsSection2 > numResults)
            {
                // Rather than splitting the result count equally between the sections, we dynamically allocate them depending on how many results there are in each section.
                // That is, if one section has 1000 autocompletes and the other has 0, then we show the 10 autocompletes from the first.
                // First split the results equally
                int numResultsSection1Min = numResults / 2;
                // With an odd total the extra slot goes to the second section: a total of 7 gives
                // minimums of 3 and 4.
                int numResultsSection2Min = numResults - numResultsSection1Min;
                // Case where first section doesn't have enough results, so allocate the deficit to the second section
                if (numResultsSection1 < numResultsSection1Min)
                {
                    numResultsSection2 = numResults - numResultsSection1;
                }
                // Case where second section doesn't have enough results, so allocate the deficit to the first section
                else if (numResultsSection2 < numResultsSection2Min)
                {
                    numResultsSection1 = numResults - numResultsSection2;
                }
                // In most other cases, though, equally divide the results
                else
                {
                    numResultsSection1 = numResultsSection1Min;
                    numResultsSection2 = numResultsSection2Min;
                }
            }
        }

        /// <summary>
        /// Records one search. For a known user with a new input, it adds a history child and
        /// increments the global count or inserts a new global entry. For a known user repeating an
        /// input, it only updates the global last-searched date. For an unknown IP, it creates the
        /// user and first child, then updates the global entry as for a new input.
        /// </summary>
        private async Task UpdateUserSearchIndexAsync(ElasticSearchSettings searchSettings, string ipAddress, string input)
        {
            bool isUpdate = FindUser(searchSettings, ipAddress, out string parent);

            if (isUpdate)
            {
                bool hasInput = await FindUserDataAsync(searchSettings, ipAddress, input);
                if (!hasInput)
                {
                    await UpdatePersonalSearchDataAsync(searchSettings, parent, input);
                    await UpdateGlobalSearchIndexAsync(searchSettings, input);
                }
                else
                {
                    await UpdateGlobalAsync(searchSettings, input, true);
                }
            }
            else
            {
                await IndexUserDataAsync(searchSettings, ipAddress, input);
                await UpdateGlobalSearchIndexAsync(searchSettings, input);
            }
        }

        /// <summary>
        /// Looks up the User parent document whose Ip matches the address, using the synchronous
        /// Search call. The first hit's document id becomes parent, which later history children
        /// link to. Returns false when there is no hit.
        /// </summary>
        private bool FindUser(ElasticSearchSettings searchSettings, string ipAddress, out string parent)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.FindUser"))
            {
                parent = null;
                string userIndex = searchSettings.ContentServicesSettings.Index
                    .GetDocumentTypeIndex(DocumentType.PersonalSearch);
                ISearchResponse<User> searchResponse;
                using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.Search"))
                {
                    searchResponse = _elasticClientWrapper.Client.Search<User>(s => s
                        .Index(userIndex)
                        .Query(q => q
                            .Match(m => m
                                .Field(i => i.Ip)
                                .Query(ipAddress)
                            )
                        )
                    );
                }

                var hit = searchResponse.Hits.FirstOrDefault();
                if (hit != null)
                {
                    parent = hit.Id;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Checks whether this IP's user already has a history child matching the input as a phrase
        /// (match_phrase on Input, size 1). A stored input containing the input as a contiguous
        /// phrase also counts.
        /// </summary>
        private async Task<bool> FindUserDataAsync(ElasticSearchSettings searchSettings, string ipAddress, string input)
        {
            ISearchResponse<PersonalSearchInput> searchResponse = await SearchPersonalAsync(searchSettings, ElasticFields.Input, ipAddress, input, 1, true);
            return searchResponse.Hits.Count > 0;
        }

        /// <summary>
        /// Indexes a PersonalSearchInput child linked to the parent id through the join field,
        /// stamped with the local server time. Refresh.True makes the new entry visible to the next
        /// search immediately, so a repeat of the same query is recognised by FindUserDataAsync.
        /// </summary>
        private async Task<bool> UpdatePersonalSearchDataAsync(ElasticSearchSettings searchSettings, string parent, string input)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.UpdatePersonalSearchDataAsync"))
            {
                string psiIndex = searchSettings.ContentServicesSettings.Index
                    .GetDocumentTypeIndex(DocumentType.PersonalSearch);

                IndexResponse indexResponse;
                using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.IndexAsync"))
                {
                    indexResponse = await _elasticClientWrapper.Client.IndexAsync(
                        new PersonalSearchInput(input, DateTime.Now)
                        {
                            UserRelations = JoinField.Link<PersonalSearchInput>(parent)
                        },
                            i => i
                            .Index(psiIndex)
                            .Routing(parent)
                            .Refresh(Refresh.True)
                    );
                }

                return indexResponse.IsValid;
            }
        }

        /// <summary>
        /// Creates the User parent for a new IP with Refresh.True, so the FindUser call right after
        /// it can find the new document and get its id. It then stores the first history child
        /// under that id.
        /// </summary>
        private async Task<bool> IndexUserDataAsync(ElasticSearchSettings searchSettings, string ipAddress, string input)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.IndexUserDataAsync"))
            {
                string userIndex = searchSettings.ContentServicesSettings.Index
                    .GetDocumentTypeIndex(DocumentType.PersonalSearch);

                IndexResponse indexResponse;
                using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.IndexAsync"))
                {
                    indexResponse = await _elasticClientWrapper.Client.IndexAsync(
                         new User(ipAddress)
                         {
                             UserRelations = typeof(User)  //default parent document relation name should be value type of User class
                         },
                        i => i
                        .Index(userIndex)
                        .Routing(ipAddress)
                        .Refresh(Refresh.True)
                    );
                }
                //refresh is set to true, meaning data will be available for search immediately

                FindUser(searchSettings, ipAddress, out string parent);
                bool r = await UpdatePersonalSearchDataAsync(searchSettings, parent, input);

                return r;
            }
        }

        /// <summary>
        /// Deletes the current client's history entries whose Input matches the given phrase. The
        /// has_parent clause limits deletion to children of the User whose IP field matches the
        /// requester's address. Returns true if at least one document was deleted, and false for an
        /// unknown index key or no match.
        /// </summary>
        public async Task<bool> DeletePersonal(string index, string input)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.DeletePersonal"))
            {
                var searchSettings = LoadSearchSettings(index);
                if (searchSettings != null)
                {
                    string psiIndex = searchSettings.ContentServicesSettings.Index
                        .GetDocumentTypeIndex(DocumentType.PersonalSearch);

                    DeleteByQueryResponse response;
                    QueryContainer hasParentQueryContainer = 
                        NestHelpers.CreateHasParentQuery<User>(ElasticFields.IpAddress, GetRemoteClientIPAddress());
                    QueryContainer matchPhraseQueryContainer = NestHelpers.CreateMatchPhraseQuery(ElasticFields.Input, input);
                    QueryContainer[] queryContainer = 
                        new QueryContainer[] { hasParentQueryContainer, matchPhraseQueryContainer };

                    using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.DeleteByQueryAsync"))
                    {
                        response = await _elasticClientWrapper.Client.DeleteByQueryAsync<PersonalSearchInput>(d => d
                            .Index(psiIndex)
                            .Query(q => q
                                .Bool(b => b
                                    .Must(queryContainer) 
                                )
                            )
                        );
                    }

                    return response.Deleted > 0;
                }
                return false;
            }
        }

        /// <summary>
        /// Tries to increment an existing global entry first and inserts a new entry only when the
        /// update touched no documents, so each input is normally counted rather than duplicated.
        /// </summary>
        private async Task UpdateGlobalSearchIndexAsync(ElasticSearchSettings searchSettings, string input)
        {
            bool success = await UpdateGlobalAsync(searchSettings, input);
            if (!success)
            {
                await InsertGlobalAsync(searchSettings, input);
            }
        }

        /// <summary>
        /// Adds a global entry for an input that no existing entry matched, stamped with the local
        /// server time; returns whether Elasticsearch accepted the document.
        /// </summary>
        private async Task<bool> InsertGlobalAsync(ElasticSearchSettings searchSettings, string input)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.InsertGlobalAsync"))
            {
                string gsiIndex = searchSettings.ContentServicesSettings.Index
                    .GetDocumentTypeIndex(DocumentType.GlobalSearch);
                IndexResponse indexResponse;
                using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.IndexAsync"))
                {
                    indexResponse = await _elasticClientWrapper.Client.IndexAsync<GlobalSearchInput>(
                        new GlobalSearchInput(input, DateTime.Now),
                        i => i
                        .Index(gsiIndex)
                    );
                }

                return indexResponse.IsValid;
            }
        }

        /// <summary>
        /// Runs an update-by-query over global entries matching the input as a phrase and returns
        /// true when at least one document was updated. The insert-or-update decision in
        /// UpdateGlobalSearchIndexAsync depends on that count.
        /// </summary>
        private async Task<bool> UpdateGlobalAsync(ElasticSearchSettings searchSettings, string input, bool updateDateOnly = false)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.UpdateGlobalAsync"))
            {
                string gsiIndex = searchSettings.ContentServicesSettings.Index
                        .GetDocumentTypeIndex(DocumentType.GlobalSearch);
                // With updateDateOnly the script only sets date_last_searched to newDate;
                // otherwise it only increments count and leaves the date unchanged.
                string script = "if (params.updateDateOnly) { ctx._source['date_last_searched'] = params.newDate; } else { ctx._source['count']++; }";
                var paramsList = new Dictionary<string, object>()
                {
                    { "updateDateOnly", updateDateOnly },
                    { "newDate", DateTime.Now }
                };

                UpdateByQueryResponse response;
                using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.UpdateByQueryAsync"))
                {
                    response = await _elasticClientWrapper.Client.UpdateByQueryAsync<GlobalSearchInput>(u => u
                       .Index(gsiIndex)
                       .Query(q => q
                           .MatchPhrase(mp => mp
                               .Field(i => i.Input)
                               .Query(input)
                           )
                       )
                       .Script(s => s
                           .Source(script)
                           .Params(paramsList)
                       )
                    );
                }

                return response.Updated > 0;
            }
        }

        /// <summary>
        /// Builds history suggestions: prefix matches on the edge n-gram Input field from this IP's
        /// personal entries and from global entries, split between the two by CalculateNumResults.
        /// Entries are deduplicated by Input text, with personal entries taking precedence.
        /// </summary>
        private async Task<List<SearchResult>> SearchHistoryAsync(
            ElasticSearchSettings searchSettings,
            string ipAddress, 
            string input, 
            int size)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.SearchHistory"))
            {
                var field = ElasticFields.Input + "." + ElasticSuffixFields.EdgeNGram;
                var dict = new Dictionary<string, SearchResult>();

                // Both searches ask for up to size hits each; CalculateNumResults then decides how
                // many of each to keep.
                ISearchResponse<PersonalSearchInput> searchResponse = await SearchPersonalAsync(searchSettings, field, ipAddress, input, size);

                List<IHit<PersonalSearchInput>> personalHits = searchResponse.Hits.ToList();

                ISearchResponse<GlobalSearchInput> searchResponse2 = await SearchGlobalAsync(searchSettings, field, input, size);
                List<IHit<GlobalSearchInput>> globalHits = searchResponse2.Hits.ToList();

                CalculateNumResults(size, personalHits.Count, globalHits.Count, 
                    out int personalHitsToShow, out int globalHitsToShow);

                for (int i = 0; i < personalHitsToShow; ++i)
                {
                    var personalHit = personalHits[i];
                    if (personalHit.Highlight.TryGetValue(field, out IReadOnlyCollection<string> values) || values != null)
                    {
                        // Personal entries rank by their search score and show the first highlight
                        // fragment of the edge n-gram field.
                        var value = new SearchResult
                        {
                            Rank = personalHit.Score.Value,
                            Input = personalHit.Source.Input,
                            InputHighlighted = values.ElementAt(0),
                            Type = SearchResultType.PersonalHistory
                        };

                        // The dictionary keys on the raw Input, so an input already added keeps
                        // its first entry and later duplicates are dropped.
                        if (!dict.ContainsKey(value.Input))
                        {
                            dict.Add(value.Input, value);
                        }
                    }
                }

                for (int i = 0; i<globalHitsToShow; ++i)
                {
                    var globalHit = globalHits[i];
                    // Global hits without a highlight on the field fall back to the raw typed
                    // input as their highlighted text.
                    globalHit.Highlight.TryGetValue(field, out IReadOnlyCollection<string> values);
                    var value = new SearchResult
                    {
                        Count = globalHit.Source.Count,
                        Input = globalHit.Source.Input,
                        InputHighlighted = (values == null) ? input : values.ElementAt(0),
                        Type = SearchResultType.GlobalHistory
                    };
                    if (!dict.ContainsKey(value.Input))
                    {
                        dict.Add(value.Input, value);
                    }

                    // Personal entries count toward the limit, so global entries stop being added
                    // once the combined unique total reaches size.
                    if (dict.Count == size)
                    {
                        break;
                    }
                }

                return dict.Values.ToList();
            }
        }

        /// <summary>
        /// Restricts personal history to children of the User whose IP field matches ipAddress
        /// (has_parent) and requires the input to match the field. Phrase matching is used when
        /// matchPhrase is true, plain matching otherwise. Highlights are requested on the same
        /// field.
        /// </summary>
        private async Task<ISearchResponse<PersonalSearchInput>> SearchPersonalAsync(
            ElasticSearchSettings searchSettings,
            string field, 
            string ipAddress, 
            string input, 
            int size, 
            bool matchPhrase = false)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.SearchPersonalAsync"))
            {
                string psiIndex = searchSettings.ContentServicesSettings.Index
                    .GetDocumentTypeIndex(DocumentType.PersonalSearch);

                ISearchResponse<PersonalSearchInput> searchResponse;
                QueryContainer hasParentQueryContainer = 
                    NestHelpers.CreateHasParentQuery<User>(ElasticFields.IpAddress, ipAddress);
                // FindUserDataAsync passes matchPhrase true for duplicate detection;
                // SearchHistoryAsync uses the default plain match for prefix suggestions.
                QueryContainer matchTypeQueryContainer = matchPhrase?
                    NestHelpers.CreateMatchPhraseQuery(field, input) :
                    NestHelpers.CreateMatchQuery(field, input);
                QueryContainer[] queryContainer = new QueryContainer[] { hasParentQueryContainer, matchTypeQueryContainer };

                using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.SearchAsync"))
                {
                    searchResponse = await _elasticClientWrapper.Client.SearchAsync<PersonalSearchInput>(s => s
                        .Index(psiIndex)
                        .Size(size)
                        .Query(q => q
                            .Bool(b => b
                                .Must(queryContainer)
                            )
                        )
                        .Highlight(h => h
                            .Order(HighlighterOrder.Score) //highlight only the best scored fragments
                            .PreTags(searchSettings.HighlightPreTags)
                            .PostTags(searchSettings.HighlightPostTags)
                            .Encoder(HighlighterEncoder.Html)
                            .Fields(
                                f => f.Field(field)
                            )
                        )
                    );
                }

                return searchResponse;
            }
        }

        /// <summary>
        /// Finds global entries whose field contains every term of the input (operator and),
        /// filtered by a numeric range on Count built from GlobalThreshold, sorted by Count
        /// descending so the most-searched entries come first.
        /// </summary>
        private async Task<ISearchResponse<GlobalSearchInput>> SearchGlobalAsync(
            ElasticSearchSettings searchSettings,
            string field,
            string input, 
            int size)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.SearchGlobalAsync"))
            {
                string gsiIndex = searchSettings.ContentServicesSettings.Index
                    .GetDocumentTypeIndex(DocumentType.GlobalSearch);

                ISearchResponse<GlobalSearchInput> searchResponse;
                QueryContainer rangeQueryContainer = 
                    NestHelpers.CreateNumericRangeQuery<GlobalSearchInput>(ElasticFields.Count, searchSettings.GlobalThreshold);
                QueryContainer[] filterQueryContainer = new QueryContainer[] { rangeQueryContainer };

                using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.SearchAsync"))
                {
                    searchResponse = await _elasticClientWrapper.Client.SearchAsync<GlobalSearchInput>(u => u
                        .Index(gsiIndex)
                        .Size(size)
                        .Query(q => q
                            .Bool(b => b
                                .Must(m => m
                                    .Match(m1 => m1
                                        .Field(field)
                                        .Query(input)
                                        .Operator(Operator.And)
                                    )
                                )
                                .Filter(filterQueryContainer)
                            )
                        )
                        .Sort(s => s
                            .Descending(d => d.Count)
                        )
                        .Highlight(h => h
                            .Order(HighlighterOrder.Score) //highlight only the best scored fragments
                            .PreTags(searchSettings.HighlightPreTags)
                            .PostTags(searchSettings.HighlightPostTags)
                            .Encoder(HighlighterEncoder.Html)
                            .Fields(
                                f => f.Field(field)
                            )
                        )
                    );
                }

                return searchResponse;
            }
        }

        /// <summary>
        /// Suggests topics whose edge n-gram title matches the input as a prefix, scored with the
        /// same importance script as Query, returning the plain title, a highlighted title and the
        /// link.
        /// </summary>
        private async Task<List<SearchResult>> ProjectContentAsync(ElasticSearchSettings searchSettings, string input, int size)
        {
            using (var logger = new PerformanceLogger(_logger, "SearchController.ProjectContent"))
            {
                string topicIndex = searchSettings.ContentServicesSettings.Index
                    .GetDocumentTypeIndex(DocumentType.Topic);

                var queries = new List<QueryContainer>();
                var highlightFields = new List<Func<HighlightFieldDescriptor<Topic>, IHighlightField>>();

                // The edge n-gram sub-field indexes word prefixes, so partially typed words can
                // match whole title words.
                string titleProp = "title." + ElasticSuffixFields.EdgeNGram;

                queries.Add(NestHelpers.CreateMatchQuery(titleProp, input));
                highlightFields.Add(h => h
                    .Field(titleProp)
                );

                ISearchResponse<Topic> searchResponse;
                using (var logger2 = new PerformanceLogger(_logger, "ElasticClient.SearchAsync"))
                {
                    searchResponse = await _elasticClientWrapper.Client.SearchAsync<Topic>(s => s
                        .Index(topicIndex)
                        .Size(size)
                        .Query(q => q
                            .FunctionScore(fs => fs
                                .Query(q1 => q1
                                    .DisMax(d => d
                                        .Queries(queries.ToArray())
                                    )
                                )
                                .Functions(f => f
                                    .ScriptScore(ss => ss
                                        .Script(s1 => s1.Source(GetScoreFunction(searchSettings.IncludeImportance)))
                                    )
                                )
                            )
                        )
                        .Highlight(h => h
                            .Order(HighlighterOrder.Score) //highlight only the best scored fragments
                            .PreTags(searchSettings.HighlightPreTags)
                            .PostTags(searchSettings.HighlightPostTags)
                            .Encoder(HighlighterEncoder.Html)
                            .FragmentSize(searchSettings.FragCharLimit)
                            .NumberOfFragments(searchSettings.FragsPerResult)
                            .Fields(highlightFields.ToArray())
                        )
                    );
                }

                var result = new List<SearchResult>();
                foreach (var hit in searchResponse.Hits)
                {
                    var searchResult = new SearchResult
                    {
                        Rank = hit.Source.PageRank,
                        Title = hit.Source.Title,
                        TitleHighlighted = RetrieveAbstractTextHighlight(searchSettings, hit,
                            new string[] { titleProp }, 
                            null, 
                            searchSettings.FragCharLimit, 
                            string.Empty),
                        Link = hit.Source.Path,
                        Type = SearchResultType.Content
                    };
                    result.Add(searchResult);
                }
                return result;
            }
        }

        /// <summary>
        /// Gets client IP address
        /// </summary>
        /// <returns>The remote client IP address, or the local machine's address 
        /// when the client is local or unknown</returns>
        private string GetRemoteClientIPAddress()
        {
            // The null-conditional chain yields null when there is no HttpContext or no remote
            // address, which sends control to the fallback below.
            string address = this.HttpContext?.Connection?.RemoteIpAddress?.ToString();
            if (ElasticHelpers.IsLocalhost(address) || string.IsNullOrEmpty(address))
            {
                // The address is the key for personal history, so all local or unknown callers
                // share the history stored under the machine's own address.
                address = ElasticHelpers.GetIPAddress();
            }
            return address;
        }
    }
}
