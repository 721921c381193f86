/*
 * Integration tests of a content services web application, driven over HTTP through a shared
 * ContentServicesFixture that supplies the test client, an Elasticsearch client, a legacy server,
 * the data root and sample target files. Most tests publish a fresh index from NewIndex, so data
 * from other tests in the shared fixture does not get mixed in. They then call the /search and
 * /admin endpoints and check the outcome in three places: the JSON or HTML replies, the files
 * under Targets, and the Elasticsearch indices named after the index with a per-type suffix such
 * as _topic. Private helpers wrap the common steps: JSON reads, form posts that answer a bool, a
 * publish, and raw search hits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using TELTATRO.ElasticPcl;
using Web.ContentServices;
using Xunit;

namespace ContentServices.Tests
{
    /// <summary>
    /// Comments of the form "Job n" group the tests by the service area they exercise.
    /// </summary>
    public class ContentServicesTests : IClassFixture<ContentServicesFixture>
    {
        /// <summary>
        /// The Web defaults match property names case-insensitively and use camel case, so the
        /// service's JSON binds to the result types' Pascal-case properties.
        /// </summary>
        private static readonly JsonSerializerOptions Web = new JsonSerializerOptions(JsonSerializerDefaults.Web);
        private readonly ContentServicesFixture _cs;

        /// <summary>
        /// xUnit creates the fixture once for the class and passes it to a new instance for each
        /// test, so state in the fixture is shared across tests.
        /// </summary>
        public ContentServicesTests(ContentServicesFixture fixture)
        {
            _cs = fixture;
        }

        private HttpClient Client => _cs.Client;

        private async Task<T> GetJsonAsync<T>(string url) => JsonSerializer.Deserialize<T>(await _cs.GetStringAsync(url), Web);

        /// <summary>
        /// The form is sent URL-encoded, the reply must be 200, and its body must be "true" or
        /// "false"; bool.Parse throws on any other text, which fails the test.
        /// </summary>
        private async Task<bool> PostAsync(string url, Dictionary<string, string> form)
        {
            HttpResponseMessage response = await Client.PostAsync(url, new FormUrlEncodedContent(form));
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return bool.Parse(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// The fixture's default target files are published under a new index name, and that name
        /// is returned for the test's queries.
        /// </summary>
        private async Task<string> PublishedAsync()
        {
            string index = ContentServicesFixture.NewIndex();
            Assert.Equal(HttpStatusCode.OK, (await _cs.PublishAsync(index)).StatusCode);
            return index;
        }

        /// <summary>
        /// The anonymous object serializes as {"query": ...}; the hits.hits array is returned, or
        /// null when the search answers anything but 200, for instance on a missing index.
        /// </summary>
        private async Task<JsonArray> EsHitsAsync(string index, object query)
        {
            HttpResponseMessage response = await _cs.Es.PostAsJsonAsync(index + "/_search", new { query });
            return response.StatusCode == HttpStatusCode.OK ? JsonNode.Parse(await response.Content.ReadAsStringAsync())["hits"]["hits"].AsArray() : null;
        }

        /// <summary>
        /// Each index has its own folder under Targets in the data root.
        /// </summary>
        private string TargetDir(string index) => Path.Combine(_cs.DataRoot, "Targets", index);

        // Job 1
        [Fact]
        public async Task Version_and_build_report_the_service_and_assembly_versions()
        {
            Assert.Equal("1.6.0", await _cs.GetStringAsync("/common/version"));
            // The build number is the file version of the assembly that holds
            // ContentServicesSettings, so it follows the built binary.
            string build = FileVersionInfo.GetVersionInfo(typeof(ContentServicesSettings).Assembly.Location).FileVersion;
            Assert.Equal(build, await _cs.GetStringAsync("/common/build"));
        }

        // Job 2
        [Fact]
        public async Task Publish_and_upsert_target_moves_the_upload_indexes_it_and_lists_it()
        {
            // The "N" format gives 32 hex digits without dashes.
            string index = ContentServicesFixture.NewIndex(), uploadId = Guid.NewGuid().ToString("N");

            Assert.Equal(HttpStatusCode.OK, (await _cs.PublishAsync(index, uploadId: uploadId)).StatusCode);

            // After a publish the data file and log zip are in the target folder, while the
            // serialized chunks and the upload folder are gone.
            Assert.True(File.Exists(Path.Combine(TargetDir(index), "ContentServices", "Data", "HelpSystem.xml")));
            Assert.True(File.Exists(Path.Combine(TargetDir(index), "HTML5.log.zip")));
            Assert.False(Directory.Exists(Path.Combine(TargetDir(index), "ContentServices", "SerializedData")));
            Assert.False(Directory.Exists(Path.Combine(_cs.DataRoot, "Uploads", uploadId)));
            // All three topics of the sample are indexed.
            Assert.Equal(3, (await EsHitsAsync(index + "_topic", new { match_all = new { } })).Count);

            // The target is listed and linked by its index, with HTML5 as its name; its page shows
            // the project and the topic and micro-content counts.
            Assert.Contains($"href=\"/admin/target?index={index}\">HTML5</a>", await _cs.GetStringAsync("/admin/pagedtargets"));
            string target = await _cs.GetStringAsync("/admin/target?index=" + index);
            Assert.Contains("<dd>Orchard Guide</dd>", target);
            Assert.Contains("Topics</a>: 3", target);
            Assert.Contains("Micro Content</a>: 1", target);
        }

        [Fact]
        public async Task A_first_publish_that_does_not_fetch_the_log_is_upserted_and_searchable()
        {
            string index = ContentServicesFixture.NewIndex();

            // Skipping the log fetch must not stop the target from being written and indexed.
            Assert.Equal(HttpStatusCode.OK, (await _cs.PublishAsync(index, fetchLog: false)).StatusCode);

            Assert.True(File.Exists(Path.Combine(TargetDir(index), "ContentServices", "Data", "HelpSystem.xml")));
            Assert.Equal(3, (await EsHitsAsync(index + "_topic", new { match_all = new { } })).Count);
        }

        [Fact]
        public async Task An_upsert_whose_topics_the_index_refuses_fails()
        {
            string index = ContentServicesFixture.NewIndex();
            var files = ContentServicesFixture.TargetFiles(index);
            // A topic without content: the attachment pipeline refuses it.
            int chunk = files.FindIndex(f => f.path.Contains("SerializedData") && !f.path.Contains("MicroContent"));
            var topics = JsonNode.Parse(files[chunk].bytes);
            topics[0]["Content"] = null;
            files[chunk] = (files[chunk].path, Encoding.UTF8.GetBytes(topics.ToJsonString()));

            Assert.Equal(HttpStatusCode.InternalServerError, (await _cs.PublishAsync(index, files)).StatusCode);
        }

        // Job 3: query
        [Fact]
        public async Task Query_returns_highlighted_topics_and_the_micro_content_text_and_records_the_search()
        {
            string index = await PublishedAsync();

            var response = await GetJsonAsync<SearchResponse>($"/search/query?index={index}&input=prune");

            Assert.Equal("Pruning.htm", response.Results[0].Link);
            // HighlightPre comes from the fixture and the span closes the match, which keeps the
            // case of the topic text ("Prune").
            Assert.Contains(ContentServicesFixture.HighlightPre + "Prune</span>", response.Results[0].AbstractText);
            Assert.Equal("Prune in late winter, before the buds break.", response.MicroContent.Content);
            // Each query records its input in the global-search index; this fresh index holds
            // exactly that one search.
            var history = await EsHitsAsync(index + "_global-search", new { match_all = new { } });
            Assert.Equal("prune", (string)Assert.Single(history)["_source"]["input"]);
        }

        // Job 3: querymicrocontent
        [Fact]
        public async Task Query_micro_content_returns_snippets_within_the_scope()
        {
            string index = await PublishedAsync();

            // The same input is run in two scopes: faq holds the snippet and news holds none.
            var inScope = await GetJsonAsync<MicroContentSearchResponse>($"/search/querymicrocontent?index={index}&scopeID=faq&resultsLimit=3&input=prune");
            var outOfScope = await GetJsonAsync<MicroContentSearchResponse>($"/search/querymicrocontent?index={index}&scopeID=news&resultsLimit=3&input=prune");

            var hit = Assert.Single(inScope.MicroContent);
            Assert.Equal("Prune in late winter, before the buds break.", hit.Content);
            Assert.Equal(new[] { "when to prune" }, hit.Phrases);
            Assert.Empty(outOfScope.MicroContent);
        }

        // Job 3: phrasesuggest and termsuggest
        [Fact]
        public async Task Suggesters_correct_misspelt_input_and_answer_no_content_without_a_suggestion()
        {
            string index = await PublishedAsync();

            // Each suggester answers a key/value pair: the corrected text as Key and the same text
            // with the corrected word highlighted as Value.
            var phrase = await GetJsonAsync<KeyValuePair<string, string>>($"/search/phrasesuggest?index={index}&input=prunning%20trees");
            var term = await GetJsonAsync<KeyValuePair<string, string>>($"/search/termsuggest?index={index}&input=watr%20trees");

            Assert.Equal("pruning trees", phrase.Key);
            Assert.Equal(ContentServicesFixture.HighlightPre + "pruning</span> trees", phrase.Value);
            Assert.Equal("water trees", term.Key);
            // Input with nothing to correct gets 204 No Content rather than a pair.
            Assert.Equal(HttpStatusCode.NoContent, (await Client.GetAsync($"/search/termsuggest?index={index}&input=trees")).StatusCode);
        }

        // Job 3: auto and deletepersonal
        [Fact]
        public async Task Auto_mixes_search_history_and_titles_and_delete_personal_forgets_the_input()
        {
            string index = await PublishedAsync();
            // This query creates the personal and global history that auto mixes with titles.
            await _cs.GetStringAsync($"/search/query?index={index}&input=pruning");

            var before = await GetJsonAsync<List<SearchResult>>($"/search/auto?index={index}&input=pru");
            bool deleted = await GetJsonAsync<bool>($"/search/deletepersonal?index={index}&input=pruning");
            // The second delete finds nothing left to remove and answers false.
            bool deletedAgain = await GetJsonAsync<bool>($"/search/deletepersonal?index={index}&input=pruning");
            var after = await GetJsonAsync<List<SearchResult>>($"/search/auto?index={index}&input=pru");

            Assert.Contains(before, r => r.Type == SearchResultType.PersonalHistory && r.Input == "pruning");
            Assert.Contains(before, r => r.Type == SearchResultType.Content && r.Title == "Pruning fruit trees" && r.Link == "Pruning.htm");
            Assert.True(deleted);
            Assert.False(deletedAgain);
            Assert.DoesNotContain(after, r => r.Type == SearchResultType.PersonalHistory);
            // Deleting personal history leaves the global record of the same input.
            Assert.Contains(after, r => r.Type == SearchResultType.GlobalHistory && r.Input == "pruning");
        }

        // Job 3: auto encodes stored history in its highlight
        [Fact]
        public async Task Auto_html_encodes_the_highlighted_search_history()
        {
            string index = await PublishedAsync();
            // The query endpoint stores history normalised to words, so the raw input is stored directly.
            (await _cs.Es.PutAsJsonAsync($"{index}_global-search/_doc/g1?refresh=true", new { input = "fish & chips", count = 2 })).EnsureSuccessStatusCode();

            var results = await GetJsonAsync<List<SearchResult>>($"/search/auto?index={index}&input=fish");

            var history = Assert.Single(results, r => r.Input == "fish & chips");
            // The ampersand must be encoded as &amp;, with no bare "& " left in the highlight.
            Assert.Contains("&amp;", history.InputHighlighted);
            Assert.DoesNotContain("& ", history.InputHighlighted);
        }

        // Job 4: viewindex and pagedhits
        [Fact]
        public async Task View_index_and_paged_hits_show_the_documents_of_a_category()
        {
            string index = await PublishedAsync();
            await _cs.GetStringAsync($"/search/query?index={index}&input=water");

            // The category is matched regardless of case: "micro content" gives the "Micro
            // Content" heading.
            Assert.Contains(": Micro Content</h1>", await _cs.GetStringAsync($"/admin/viewindex?index={index}&cat=micro%20content"));
            string topics = await _cs.GetStringAsync($"/admin/pagedhits?index={index}&cat=topics&page=1");
            // The input uses field:value syntax, here title:harvest, to filter the hits.
            string filtered = await _cs.GetStringAsync($"/admin/pagedhits?index={index}&cat=topics&page=1&input=title:harvest");
            string searches = await _cs.GetStringAsync($"/admin/pagedhits?index={index}&cat=user%20searches&page=1");

            Assert.Contains("<dd>Pruning fruit trees</dd>", topics);
            Assert.Contains("Water young trees deeply once a week", topics);
            // All three topics fit on a single page.
            Assert.Contains("3 hit(s), page 1 of 1", topics);
            Assert.Contains("<dd>Harvest calendar</dd>", filtered);
            Assert.DoesNotContain("Pruning fruit trees", filtered);
            // The user-searches page shows the input recorded by the query above.
            Assert.Contains("cat: 'User Searches'", searches);
            Assert.Contains("water", searches);
        }

        // Job 4: deletesearchresults, deleteentry, clearindex
        [Fact]
        public async Task Delete_search_results_entry_and_clear_index_remove_documents()
        {
            string index = await PublishedAsync();
            await _cs.GetStringAsync($"/search/query?index={index}&input=water");
            await _cs.GetStringAsync($"/search/query?index={index}&input=harvest");
            var form = new Dictionary<string, string> { ["index"] = index };

            // The filter input:water removes the global record of that search, so of the two
            // queries only harvest is left.
            Assert.True(await GetJsonAsync<bool>($"/admin/deletesearchresults?index={index}&cat=global%20searches&input=input:water"));
            var globals = await EsHitsAsync(index + "_global-search", new { match_all = new { } });
            Assert.Equal("harvest", (string)Assert.Single(globals)["_source"]["input"]);

            // A personal search document is addressed by its routing value, passed as parent, and
            // its id.
            var personal = Assert.Single(await EsHitsAsync(index + "_personal-search", new { match = new { input = "harvest" } }));
            Assert.True(await PostAsync("/admin/deleteentry", new(form) { ["cat"] = "user searches", ["parent"] = (string)personal["_routing"], ["id"] = (string)personal["_id"] }));
            Assert.Empty(await EsHitsAsync(index + "_personal-search", new { match = new { input = "harvest" } }));

            // Clearing Topics empties the topic index and also deletes the target's log zip.
            Assert.True(await PostAsync("/admin/clearindex", new(form) { ["cat"] = "Topics" }));
            Assert.Empty(await EsHitsAsync(index + "_topic", new { match_all = new { } }));
            Assert.False(File.Exists(Path.Combine(TargetDir(index), "HTML5.log.zip")));
        }

        // Job 4: deleteindex and deletetarget
        [Fact]
        public async Task Delete_index_drops_indices_and_row_and_delete_target_also_drops_the_files()
        {
            string first = await PublishedAsync(), second = await PublishedAsync();

            // deleteindex is a POST; deletetarget is a GET that redirects to the root.
            Assert.True(await PostAsync("/admin/deleteindex", new Dictionary<string, string> { ["index"] = first }));
            HttpResponseMessage deleted = await Client.GetAsync("/admin/deletetarget?index=" + second);

            // Every per-type index of the first target must be gone, while its folder on disk
            // stays.
            foreach (var type in NestHelpers.GetDocumentTypes())
                Assert.Equal(HttpStatusCode.NotFound, (await _cs.Es.GetAsync(first.GetDocumentTypeIndex(type))).StatusCode);
            Assert.True(Directory.Exists(TargetDir(first)));
            Assert.Equal(HttpStatusCode.Redirect, deleted.StatusCode);
            Assert.Equal("/", deleted.Headers.Location.OriginalString);
            Assert.Equal(HttpStatusCode.NotFound, (await _cs.Es.GetAsync(second + "_topic")).StatusCode);
            // deletetarget also removes the target's folder, and neither target is still listed.
            Assert.False(Directory.Exists(TargetDir(second)));
            string targets = await _cs.GetStringAsync("/admin/pagedtargets");
            Assert.DoesNotContain(first, targets);
            Assert.DoesNotContain(second, targets);
        }

        // Job 4: deleteall
        [Fact]
        public async Task Delete_all_deletes_the_published_targets()
        {
            string first = await PublishedAsync(), second = await PublishedAsync();

            // deleteall takes an empty form.
            Assert.True(await PostAsync("/admin/deleteall", new Dictionary<string, string>()));

            string targets = await _cs.GetStringAsync("/admin/pagedtargets");
            foreach (string index in new[] { first, second })
            {
                Assert.False(Directory.Exists(TargetDir(index)));
                Assert.DoesNotContain(index, targets);
                Assert.Equal(HttpStatusCode.NotFound, (await _cs.Es.GetAsync(index.GetDocumentTypeIndex(DocumentType.Topic))).StatusCode);
            }
        }

        // Job 4: downloadlogfile
        [Fact]
        public async Task Download_log_file_returns_the_published_zip_or_nothing()
        {
            string index = await PublishedAsync();

            HttpResponseMessage log = await Client.GetAsync("/admin/downloadlogfile?guid=" + index);
            // An index that was never published still gets 200, with an empty body.
            HttpResponseMessage none = await Client.GetAsync("/admin/downloadlogfile?guid=" + ContentServicesFixture.NewIndex());

            Assert.Equal("application/zip", log.Content.Headers.ContentType.MediaType);
            Assert.Equal("HTML5.log.zip", log.Content.Headers.ContentDisposition.FileName);
            // The download must be byte for byte the log zip the fixture published.
            Assert.Equal(ContentServicesFixture.LogZip, await log.Content.ReadAsByteArrayAsync());
            Assert.Equal(HttpStatusCode.OK, none.StatusCode);
            Assert.Empty(await none.Content.ReadAsByteArrayAsync());
        }

        // Job 4: import
        [Fact]
        public async Task Import_reindexes_the_legacy_typed_index_into_the_per_type_indices()
        {
            string index = await PublishedAsync();
            // The legacy server takes typed paths of the form index/type/id; refresh=true makes
            // each document searchable at once.
            using (var legacy = new HttpClient { BaseAddress = new Uri(_cs.Legacy.Url) })
            {
                (await legacy.PutAsJsonAsync($"{index}/topic/L1?refresh=true", new { title = "Grafting apple trees", path = "Grafting.htm", pagerank = 1, file = new { content = "Graft in early spring." } })).EnsureSuccessStatusCode();
                (await legacy.PutAsJsonAsync($"{index}/global-search/L2?refresh=true", new { input = "grafting", count = 3 })).EnsureSuccessStatusCode();
            }

            // The target page reports that a legacy index exists for this target.
            Assert.Contains("<dt>Legacy index</dt><dd>True</dd>", await _cs.GetStringAsync("/admin/target?index=" + index));
            Assert.True(await PostAsync("/admin/import", new Dictionary<string, string> { ["index"] = index }));

            // Import keeps the document ids, so L1 is found in the topic index by id.
            Assert.Single(await EsHitsAsync(index + "_topic", new { term = new { _id = "L1" } }));
            Assert.Equal("grafting", (string)Assert.Single(await EsHitsAsync(index + "_global-search", new { match_all = new { } }))["_source"]["input"]);
            var response = await GetJsonAsync<SearchResponse>($"/search/query?index={index}&input=grafting");
            // After the import the legacy topic is returned by an ordinary query.
            Assert.Equal("Grafting.htm", Assert.Single(response.Results).Link);
        }

        [Fact]
        public async Task Error_paths_answer_not_found_or_redirect_to_the_error_page()
        {
            string index = ContentServicesFixture.NewIndex();
            // A factory built with DeadUrl cannot reach its server, and upserttarget must answer
            // 404.
            using (var factory = _cs.CreateFactory(ContentServicesFixture.DeadUrl()))
            {
                HttpResponseMessage upsert = await factory.CreateClient().GetAsync($"/admin/upserttarget?uploadId=u1&index={index}");
                Assert.Equal(HttpStatusCode.NotFound, upsert.StatusCode);
            }

            // An upload id with nothing uploaded under it makes publish answer 404.
            HttpResponseMessage publish = await Client.PostAsync($"/admin/publish?uploadId=u1&index={index}", new StringContent("", Encoding.UTF8, "application/json"));
            HttpResponseMessage target = await Client.GetAsync("/admin/target?index=" + index);

            Assert.Equal(HttpStatusCode.NotFound, publish.StatusCode);
            // The page of an unknown index redirects to an error page that carries the connection
            // message, and no row is added for the index.
            Assert.Equal(HttpStatusCode.Redirect, target.StatusCode);
            Assert.Contains("<p>Could not establish a connection with your target.</p>", await _cs.GetStringAsync(target.Headers.Location.OriginalString));
            Assert.DoesNotContain(index, await _cs.GetStringAsync("/admin/pagedtargets"));
        }

        // Rules: index and folder names
        [Fact]
        public void Each_document_type_has_its_own_index_and_target_files_sit_in_real_folders()
        {
            // Index names are the target name, an underscore and a per-type suffix, listed in the
            // order GetDocumentTypes returns them.
            Assert.Equal(new[] { "g_topic", "g_micro-content", "g_personal-search", "g_global-search" },
                NestHelpers.GetDocumentTypes().Select(t => "g".GetDocumentTypeIndex(t)));
            // User and PersonalSearchInput both map to the personal-search type.
            Assert.Equal(DocumentType.PersonalSearch, NestHelpers.GetDocumentType(typeof(User)));
            Assert.Equal(DocumentType.PersonalSearch, NestHelpers.GetDocumentType(typeof(PersonalSearchInput)));
            Assert.Equal(DocumentType.GlobalSearch, NestHelpers.GetDocumentType(typeof(GlobalSearchInput)));

            var settings = new ElasticTargetConfigSettings("/data/Targets", "g");
            // Paths are built with forward slashes, and the micro-content directory ends with one.
            Assert.Equal("/data/Targets/g/ContentServices/Data/HelpSystem.xml", settings.IndexESDataHelpSystemXml);
            Assert.Equal("/data/Targets/g/ContentServices/SerializedData/MicroContent/", settings.IndexESSerializedMicroContentsDirectory);
        }

        // Rules: sort of the targets list
        [Fact]
        public async Task Paged_targets_sort_by_the_chosen_column_and_order()
        {
            // An eight-character prefix picks out this test's rows from the targets other tests
            // have added to the shared database.
            string prefix = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var scope = _cs.Factory.Services.CreateScope())
            {
                var context = scope.ServiceProvider.GetRequiredService<TargetsContext>();
                // Rows: b on day 3, c on day 1, a on day 2, with the same date created and
                // modified.
                foreach (var (name, day) in new[] { ("b", 3), ("c", 1), ("a", 2) })
                    context.Indices.Add(new Web.ContentServices.Index { Guid = ContentServicesFixture.NewIndex(), TargetName = prefix + name, Project = "P", DateCreated = new DateTime(2020, 1, day), DateModified = new DateTime(2020, 1, day) });
                context.SaveChanges();
            }

            async Task<string> Order(string column, string order)
            {
                string html = await _cs.GetStringAsync($"/admin/pagedtargets?sortColumn={column}&sortOrder={order}");
                // The regex picks the letter after the prefix in each link, in page order, and
                // joins them into one string.
                return string.Concat(System.Text.RegularExpressions.Regex.Matches(html, ">" + prefix + "([abc])</a>").Select(m => m.Groups[1].Value));
            }

            Assert.Equal("abc", await Order("target", "asc"));
            Assert.Equal("cba", await Order("target", "desc"));
            // Created ascending gives days 1, 2, 3, so c, a, b; modified descending gives days 3,
            // 2, 1, so b, a, c.
            Assert.Equal("cab", await Order("date_created", "asc"));
            Assert.Equal("bac", await Order("date_modified", "desc"));
        }

        // Rules: the query that search builds
        [Fact]
        public async Task Query_boosts_titles_matches_fuzzy_and_partial_words_and_pages()
        {
            string index = await PublishedAsync();

            async Task<SearchResponse> Query(string input, string paging = "") => await GetJsonAsync<SearchResponse>($"/search/query?index={index}&input={input}{paging}");

            var pruning = await Query("pruning");
            // Both topics match, and the title match ranks Pruning.htm first.
            Assert.Equal(new[] { "Pruning.htm", "Watering.htm" }, pruning.Results.Select(r => r.Link));
            Assert.Equal(ContentServicesFixture.HighlightPre + "Pruning</span> fruit trees", pruning.Results[0].Title);
            // The misspelt "prunning" still finds the pruning topic.
            Assert.Equal("Pruning.htm", (await Query("prunning")).Results[0].Link);
            // The partial word "orch" matches Watering.htm alone.
            Assert.Equal("Watering.htm", Assert.Single((await Query("orch")).Results).Link);

            var all = await Query("trees");
            // With pageSize=1, page=1 holds the second result of the full list, so pages count
            // from 0, and the total is the same either way.
            var second = await Query("trees", "&page=1&pageSize=1");
            Assert.Equal(all.Total, second.Total);
            Assert.Equal(all.Results[1].Link, Assert.Single(second.Results).Link);
            Assert.NotNull((await Query("prune")).MicroContent);
            // Micro content comes with the first page; asking for page 1 gives none.
            Assert.Null((await Query("prune", "&page=1")).MicroContent);
        }
    }
}
