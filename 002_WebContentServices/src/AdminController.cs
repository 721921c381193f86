/*
 * Runs an MVC admin area for search targets. It lists the targets stored in the local Indices
 * table and shows each target's settings and document counts. It pages through, and deletes from,
 * four categories of Elasticsearch documents: topics, micro content, user searches and global
 * searches. Most actions first resolve the target's config through the injected startup settings,
 * then query or change Elasticsearch through the NEST client wrapper, and keep the Indices table
 * in step. Uploaded files land in an upload directory through Publish. UpsertTarget then indexes
 * the serialized data and, under a per-index lock, swaps the upload directory into the target's
 * place.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading.Tasks;
using Nito.AsyncEx;
using TELTATRO.CorePcl;
using TELTATRO.ElasticPcl;
using TELTATRO.ElasticPcl.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Nest;
using Microsoft.AspNetCore.Http;

namespace Web.ContentServices
{
	/// <summary>
	/// Actions return views, partial views, status codes or plain booleans. Every category branch
	/// compares exact strings such as "Topics" and "Micro Content", so the callers that title-case
	/// cat first are the ones that accept lower-case input.
	/// </summary>
	public class AdminController : Controller
	{
		private readonly ContentServicesStartUpConfigSettings _contentServicesStartUpConfigSettings;
		private readonly TargetsContext _targetsContext;
		private readonly IElasticClientWrapperPcl _elasticClientWrapper;
		/// <summary>
		/// Within this controller the legacy cluster is only asked whether an index exists and
		/// supplies the remote URL that Import reindexes from.
		/// </summary>
		private readonly ILegacyElasticClientWrapperPcl _elastic5xClientWrapper;

		/// <summary>
		/// Static, so it is shared by every request and controller instance. It holds one lock per
		/// index string, and entries are never removed. UpsertTarget holds the lock across the
		/// Elasticsearch upload and the directory swap, so two uploads for the same index cannot
		/// interleave their moves.
		/// </summary>
		private static ConcurrentDictionary<string, AsyncLock> _targetLockMap = new ConcurrentDictionary<string, AsyncLock>();

		/// <summary>
		/// Used both as the Elasticsearch page size and as the divisor for the page count in
		/// SearchIndexDataAsync.
		/// </summary>
		private const int _pageSize = 20;

		public AdminController(
			IOptions<ContentServicesStartUpConfigSettings> contentServicesStartUpConfigSettings,
			TargetsContext targetsContext,
			IElasticClientWrapperPcl elasticClientWrapper,
			ILegacyElasticClientWrapperPcl elastic5xClientWrapper)
		{
			_contentServicesStartUpConfigSettings = contentServicesStartUpConfigSettings.Value;
			_targetsContext = targetsContext;
			_elasticClientWrapper = elasticClientWrapper;
			_elastic5xClientWrapper = elastic5xClientWrapper;
		}

		/// <summary>
		/// Returns null when no target config exists for the index or the config has no search
		/// settings. Callers treat null as "not found".
		/// </summary>
		private ElasticSearchSettings LoadSearchSettings(string index)
		{
			var targetSettings = _contentServicesStartUpConfigSettings.LoadTargetConfigSettings(index);
			var searchSettings = targetSettings?.SearchSettings;

			return searchSettings;
		}

		/// <summary>
		/// Fills the ViewData that every target view reads. It runs four searches at page 0 with a
		/// size of 20 only to read their totals, so the counts are the full document counts per
		/// category, not page sizes.
		/// </summary>
		private async Task PopulateTargetViewDataAsync(string index, string? category, ElasticSearchSettings searchSettings)
		{
			ViewData["Title"] = searchSettings.ContentServicesSettings.TargetName;
			ViewData["ProjectName"] = searchSettings.ContentServicesSettings.ProjectName;
			ViewData["TargetName"] = searchSettings.ContentServicesSettings.TargetName;
			ViewData["TargetPath"] = searchSettings.ContentServicesSettings.TargetName + "." + FileExtensions.TargetFile;
			ViewData["Category"] = category;
			ViewData["ViewIndex"] = index;

			var topicHits = await SearchInputAsync<Topic>(index, "Topics", null, "asc", 0, _pageSize);
			var microContentHits = await SearchInputAsync<MicroContent>(index, "Micro Content", null, "asc", 0, _pageSize);
			// The final true adds the parent-join clause, so the user count includes only searches
			// that have a User parent document.
			var usersHits = await SearchInputAsync<PersonalSearchInput>(index, "User Searches", null, "asc", 0, _pageSize, null, true);
			var searchesHits = await SearchInputAsync<GlobalSearchInput>(index, "Global Searches", null, "asc", 0, _pageSize);

			ViewData["TopicsCount"] = topicHits.Total.ToStringAbbreviated(".#", 6);
			ViewData["MicroContentCount"] = microContentHits.Total.ToStringAbbreviated(".#", 3);
			ViewData["UsersCount"] = usersHits.Total.ToStringAbbreviated(".#", 3);
			ViewData["SearchesCount"] = searchesHits.Total.ToStringAbbreviated(".#", 3);
			// HasIndex looks for the topic index in the current cluster, and HasLegacyIndex checks
			// the legacy cluster for the same index name.
			ViewData["HasIndex"] = _elasticClientWrapper.DocumentTypeIndexExists(index, DocumentType.Topic);
			ViewData["HasLegacyIndex"] = _elastic5xClientWrapper.IndexExists(index);
		}

		/// <summary>
		/// Writes one posted file into the upload directory for uploadId and index. Returns 404
		/// when the body is missing or no upload config is found.
		/// </summary>
		[HttpPost]
		public async Task<StatusCodeResult> Publish(string uploadId, string index, [FromBody] FileContent? fileInfo)
		{
			var targetConfigSettings = _contentServicesStartUpConfigSettings.LoadUploadTargetConfigSettings(uploadId, index);
			var uploadSettings = targetConfigSettings?.UploadTargetConfigSettings;

			if (fileInfo is not null && uploadSettings is not null)
			{
				FileSystem.AcquireDirectory(uploadSettings.IndexDirectory);

				// When Encoded is set, Content must be valid Base64, or Convert throws a
				// FormatException. Otherwise the text is stored as UTF-8, and null text gives an
				// empty file.
				var stringBytes = fileInfo.Encoded 
				? Convert.FromBase64String(fileInfo.Content) 
				: Encoding.UTF8.GetBytes(fileInfo.Content ?? "");

				using (var ms = new MemoryStream(stringBytes))
				using (var sr = new StreamReader(ms, Encoding.UTF8))
				{
					// Backslashes become forward slashes so that Url can read the file name from
					// FullPath.
					var url = new Url(fileInfo.FullPath.Replace('\\', '/'));
					// The StreamReader is never read. Only its BaseStream, the MemoryStream over
					// the decoded bytes, is wrapped as the form file.
					var formFile = new FormFile(sr.BaseStream, 0, sr.BaseStream.Length, url.Name, url.GetFileNameAndExtension());
					// The folder comes from the parent of TargetPath, while the file name comes
					// from FullPath. For example, a TargetPath of "Content/a/page.htm" writes into
					// IndexDirectory/Content/a under FullPath's file name.
					var targetPath = Path.Combine(uploadSettings.IndexDirectory, fileInfo.TargetPath.Replace('\\', '/'));
					var targetDirPath = Directory.GetParent(targetPath).FullName;

					if (!Directory.Exists(targetDirPath))
					{
						Directory.CreateDirectory(targetDirPath);
					}

					// FileMode.Create replaces any existing file with the same name.
					using (var fileStream = new FileStream(Path.Combine(targetDirPath, formFile.FileName), FileMode.Create))
					{
						await formFile.CopyToAsync(fileStream);
					}
				}

				return Ok();
			}

			return NotFound();
		}

		/// <summary>
		/// Kept as a second route name and forwards unchanged to Publish.
		/// </summary>
		[HttpPost]
		[Obsolete("This endpoint will be removed in future versions, please use Publish instead.")]
		public Task<StatusCodeResult> PublishAsync(string uploadId, string index, [FromBody] FileContent? fileInfo)
		{
			return Publish(uploadId, index, fileInfo);
		}

		/// <summary>
		/// Renders only the empty page shell. The rows are loaded afterwards through the
		/// PagedTargets partial.
		/// </summary>
		public IActionResult Targets()
		{
			return View(new ViewModel(new PagedData<IRow>()));
		}

		/// <summary>
		/// Returns every target as a single page. Because entries is typed as IEnumerable, the
		/// DbSet is loaded in full and the sort runs in memory.
		/// </summary>
		public IActionResult PagedTargets(string sortColumn, string sortOrder)
		{
			IEnumerable<Index> entries = _targetsContext.Indices;
			// The keys match the sort keys of the columns below. An unknown or null sortColumn
			// falls back to the target name.
			Func<Index, object> sortKey = x =>
			{
				switch (sortColumn)
				{
					case "project":
						return x.Project;

					case "target":
						return x.TargetName;

					case "language":
						return x.LanguageCode;

					case "date_created":
						return x.DateCreated;

					case "date_modified":
						return x.DateModified;

					default:
						return x.TargetName;
				}
			};

			// Any sortOrder other than "asc" or "desc", including null, keeps the rows in the
			// order the database returned them.
			switch (sortOrder)
			{
				case "asc":
					entries = entries.OrderBy(sortKey);
					break;

				case "desc":
					entries = entries.OrderByDescending(sortKey);
					break;
			}

			var targetsIndices = entries.ToList<IRow>();

			var pagedTargets = new PagedData<IRow>();

			// Link Column
			pagedTargets.Columns.Add(new Column(string.Empty, string.Empty, "delete", "center"));
			// Data
			pagedTargets.Columns.Add(new Column(nameof(Index.Project), "Project", "project", "left", sortOrder));
			// The third argument is the sort key that the view sends back as sortColumn, so it
			// must stay equal to the cases in sortKey.
			pagedTargets.Columns.Add(new Column(nameof(Index.TargetName), "Target", "target", "left", sortOrder));
			pagedTargets.Columns.Add(new Column(nameof(Index.LanguageCode), "Language", "language", "left", sortOrder));
			pagedTargets.Columns.Add(new Column(nameof(Index.DateCreated), "Date Created", "date_created", "right", sortOrder));
			pagedTargets.Columns.Add(new Column(nameof(Index.DateModified), "Date Modified", "date_modified", "right", sortOrder));
			// All rows are in one page, so the paging fields are fixed to a single page holding
			// the full count.
			pagedTargets.CurrentPage = 1;
			pagedTargets.Data = targetsIndices;
			pagedTargets.SortColumn = sortColumn;
			pagedTargets.SortOrder = sortOrder;
			pagedTargets.NumberOfPages = 1;
			pagedTargets.TotalDataCount = targetsIndices.Count;

			return PartialView(new ViewModel(pagedTargets));
		}

		/// <summary>
		/// Shows a target's detail page. An empty index or missing search settings redirects to
		/// Error. A missing Indices row only leaves out the language and date fields.
		/// </summary>
		public async Task<IActionResult> Target(string index)
		{
			if (string.IsNullOrEmpty(index))
			{
				return RedirectToAction("error", new
				{
					msg = "Requested index could not be found."
				});
			}

			var searchSettings = LoadSearchSettings(index);

			if (searchSettings is not null)
			{
				var targetEntry = _targetsContext.Indices.SingleOrDefault(x => x.Guid == index);
				
				if (targetEntry is not null)
				{
					ViewData["LanguageCode"] = targetEntry.LanguageCode;
					ViewData["DateCreated"] = targetEntry.DateCreated;
					ViewData["DateModified"] = targetEntry.DateModified;
				}

				await PopulateTargetViewDataAsync(index, null, searchSettings);

				ViewData["FragCharLimit"] = searchSettings.FragCharLimit;
				ViewData["FragsPerResult"] = searchSettings.FragsPerResult;
				// When auto fuzziness is on, the view shows a label instead of the numeric
				// setting.
				ViewData["Fuzziness"] = searchSettings.AutoFuzziness ? "Auto-Fuzziness" : searchSettings.Fuzziness;
				ViewData["Slop"] = searchSettings.Slop;
				ViewData["PartialWordSearch"] = searchSettings.PartialWordSearch;
				ViewData["MinimumWordSize"] = searchSettings.MinNGramSize;
				ViewData["IncludeStopWords"] = searchSettings.IncludeStopWords;
				ViewData["Stemming"] = searchSettings.Stemming;
				ViewData["Synonyms"] = searchSettings.Synonyms;
				ViewData["Importance"] = searchSettings.IncludeImportance;
				ViewData["AutocompleteEnabled"] = searchSettings.AutocompleteEnabled;
				ViewData["AutocompleteProjectContent"] = searchSettings.AutocompleteProjectContent;
				ViewData["AutocompleteSearchHistory"] = searchSettings.AutocompleteSearchHistory;
				ViewData["AutocompleteTotalResults"] = searchSettings.AutocompleteTotalResults;
				ViewData["AutocompletePersonalResults"] = searchSettings.AutocompletePersonalResults;
				ViewData["GlobalThreshold"] = searchSettings.GlobalThreshold;

				return View(model: new ViewModel());
			}

			return RedirectToAction("error", new
			{
				msg = "Could not establish a connection with your target."
			});
		}

		/// <summary>
		/// Renders the category page shell. Its rows come later from PagedHits with the same index
		/// and cat.
		/// </summary>
		public async Task<IActionResult> ViewIndex(string index, string cat)
		{
			// Title-casing lets a link such as cat=topics match the exact category name "Topics".
			cat = cat.ToTitleCase();

			if (string.IsNullOrEmpty(index) || string.IsNullOrEmpty(cat))
			{
				return RedirectToAction("error", new
				{
					msg = "Requested index could not be found."
				});
			}

			var searchSettings = LoadSearchSettings(index);

			if (searchSettings is not null)
			{
				await PopulateTargetViewDataAsync(index, cat, searchSettings);

				return View(new ViewModel(new PagedData<IRow>()));
			}

			return RedirectToAction("error", new
			{
				msg = "Requested index could not be found."
			});
		}

		/// <summary>
		/// The page argument is 1-based here, and SearchInputAsync converts it to an offset. The
		/// hit search runs first, then the counts for the header.
		/// </summary>
		public async Task<IActionResult> PagedHits(string index, string cat, int page, string? sortColumn, string? sortOrder, string? input)
		{
			cat = cat.ToTitleCase();

			if (string.IsNullOrEmpty(index) || string.IsNullOrEmpty(cat))
			{
				return RedirectToAction("error", new
				{
					msg = "Requested index could not be found."
				});
			}

			var searchSettings = LoadSearchSettings(index);

			if (searchSettings is not null)
			{
				var pagedHits = await SearchIndexDataAsync(index, cat, sortColumn, sortOrder, page, _pageSize, input);
				await PopulateTargetViewDataAsync(index, cat, searchSettings);

				return PartialView(new ViewModel(pagedHits));
			}

			return RedirectToAction("error", new
			{
				msg = "Requested index could not be found."
			});
		}

		/// <summary>
		/// Builds one page of rows and the column set for a category. A name matching none of the
		/// four categories yields no columns, no rows and zero pages.
		/// </summary>
		private async Task<PagedData<IRow>> SearchIndexDataAsync(string index, string cat, string? sortColumn, string? sortOrder, int page, int pageSize, string? input = null)
		{
			double total = 0;
			var pagedHit = new PagedData<IRow>();
			var hits = new List<Hit>();

			if (string.IsNullOrEmpty(index))
			{
				return pagedHit;
			}

			if (cat.Equals("Topics"))
			{
				var topicsResponse = await SearchInputAsync<Topic>(index, cat, sortColumn, sortOrder, page, pageSize, input);
				hits = BuildTopicHits(topicsResponse, index);
				total = topicsResponse.Total;

				pagedHit.TableType = TableType.Card;

				pagedHit.Columns.Add(new Column(nameof(Hit.Title), "Title", "topic_title"));
				pagedHit.Columns.Add(new Column(nameof(Hit.Path), "Path", "topic_path"));
				pagedHit.Columns.Add(new Column(nameof(Hit.DateCreated), "Date Created", "topic_date"));
				pagedHit.Columns.Add(new Column(nameof(Hit.Description), "Description", "topic_description"));
				pagedHit.Columns.Add(new Column(nameof(Hit.Content), "Content", "topic_content"));
			}

			if (cat.Equals("Micro Content"))
			{
				var microContentResponse = await SearchInputAsync<MicroContent>(index, cat, sortColumn, sortOrder, page, pageSize, input);
				hits = BuildMicroContentHits(microContentResponse, index);
				total = microContentResponse.Total;

				pagedHit.TableType = TableType.Card;

				pagedHit.Columns.Add(new Column(nameof(Hit.Phrases), "Phrase(s)", "phrases"));
				pagedHit.Columns.Add(new Column(nameof(Hit.DateCreated), "Date Created", "topic_date"));
				pagedHit.Columns.Add(new Column(nameof(Hit.Content), "Content", "topic_content"));
			}

			if (cat.Equals("User Searches"))
			{	
				var usersResponse = await SearchInputAsync<PersonalSearchInput>(index, cat, sortColumn, sortOrder, page, pageSize, input, true);
				hits = BuildUsersHits(usersResponse, index);
				total = usersResponse.Total;

				pagedHit.TableType = TableType.Table;

				pagedHit.Columns.Add(new Column(string.Empty, string.Empty, "delete", "center"));
				pagedHit.Columns.Add(new Column(nameof(Hit.SearchInput), "Search Input", "input", "left", sortOrder));
				pagedHit.Columns.Add(new Column(nameof(Hit.DateSearched), "Date", "date_searched", "right", sortOrder));
				pagedHit.Columns.Add(new Column(nameof(Hit.IpAddress), "IP Address", "ip_address", "right", sortOrder));
			}

			if (cat.Equals("Global Searches"))
			{
				var searchesResponse = await SearchInputAsync<GlobalSearchInput>(index, cat, sortColumn, sortOrder, page, pageSize, input);
				hits = BuildSearchesHits(searchesResponse, index);
				total = searchesResponse.Total;

				pagedHit.TableType = TableType.Table;

				pagedHit.Columns.Add(new Column(string.Empty, string.Empty, "delete", "center"));
				pagedHit.Columns.Add(new Column(nameof(Hit.SearchInput), "Search Input", "input", "left", sortOrder));
				pagedHit.Columns.Add(new Column(nameof(Hit.DateLastSearched), "Last Searched", "date_last_searched", "right", sortOrder));
				pagedHit.Columns.Add(new Column(nameof(Hit.SearchCount), "Count", "count", "right", sortOrder));
			}

			pagedHit.CurrentPage = page;
			pagedHit.Data = hits.ToList<IRow>();
			pagedHit.SortColumn = sortColumn;
			pagedHit.SortOrder = sortOrder;
			// total is a double, so the division is not truncated. For example, 45 hits give 45 /
			// 20 = 2.25, rounded up to 3 pages, and 0 hits give 0 pages.
			pagedHit.NumberOfPages = Convert.ToInt32(Math.Ceiling(total / _pageSize));
			pagedHit.TotalDataCount = (int)total;

			if (input is not null)
			{
				pagedHit.Query = input;
			}

			return pagedHit;
		}

		/// <summary>
		/// Runs one paged Bool query against the index for T's document type. The page is 1-based,
		/// and 0 or a negative value means the first page. For example, page 3 becomes 2, and From
		/// is 20 × 2 = 40.
		/// </summary>
		private async Task<ISearchResponse<T>> SearchInputAsync<T>(string index, string cat, string? sortColumn = null, string? sortOrder = "asc", int page = 0, int pageSize = _pageSize, string? input = null, bool isUserJoin = false) where T : class
		{
			if (page < 1)
			{
				page = 0;
			}
			else
			{
				page = page - 1;
			}

			// A null, empty or "asc" sortOrder sorts ascending, and any other value sorts
			// descending.
			var order = string.IsNullOrEmpty(sortOrder) || sortOrder == "asc" ? SortOrder.Ascending : SortOrder.Descending;
			var docType = NestHelpers.GetDocumentType(typeof(T));
			var docIndex = NestHelpers.GetDocumentTypeIndex(index, docType);

			var queryContainers = new List<QueryContainer>();

			// Empty input matches every document. Other input is passed as Elasticsearch
			// query-string syntax.
			if (string.IsNullOrEmpty(input))
			{
				queryContainers.Add(new MatchAllQuery());
			}
			else
			{
				queryContainers.Add(new QueryStringQuery()
				{
					Query = input
				});
			}

			// Both clauses go under Must, so with the join only child documents that have a User
			// parent are returned.
			if (isUserJoin)
			{
				queryContainers.Add(new HasParentQuery()
				{
					ParentType = typeof(User),
					Query = new MatchAllQuery()
				});
			}

			return await _elasticClientWrapper.Client.SearchAsync<T>(s => s
				.Index(docIndex)
				.From(pageSize * page)
				.Size(pageSize)
				.Query(q => q.Bool(b => b
					.Must(queryContainers.ToArray())))
				.SortBy(sortColumn, order));
		}

		/// <summary>
		/// Maps each topic hit to a card row, keeping the index and hit type so that delete actions
		/// can locate the document. A null response gives an empty list.
		/// </summary>
		private List<Hit> BuildTopicHits(ISearchResponse<Topic> topicsResponse, string index)
		{
			var rows = new List<Hit>();

			if (topicsResponse is not null)
			{
				foreach (var hit in topicsResponse.Hits)
				{
					var row = new Hit();
					row.Id = hit.Id;
					row.Index = index;
					row.IndexType = hit.Type;
					row.Title = hit.Source.Title;
					row.Path = hit.Source.Path;
					row.DateCreated = hit.Source.DateCreated;
					row.Description = hit.Source.Description;
					row.Content = hit.Source.Attachment.Content;
					rows.Add(row);
				}
			}

			return rows;
		}

		private List<Hit> BuildMicroContentHits(ISearchResponse<MicroContent> topicsResponse, string index)
		{
			var rows = new List<Hit>();

			if (topicsResponse is not null)
			{
				foreach (var hit in topicsResponse.Hits)
				{
					var row = new Hit();
					row.Id = hit.Id;
					row.Index = index;
					row.IndexType = hit.Type;
					// The phrase objects are flattened into one comma-separated cell.
					row.Phrases = string.Join(", ", hit.Source.Phrases.Select(x => x.Phrase));
					row.Path = hit.Source.Path;
					row.DateCreated = hit.Source.DateCreated;
					row.Content = hit.Source.Attachment.Content;
					rows.Add(row);
				}
			}

			return rows;
		}

		private List<Hit> BuildUsersHits(ISearchResponse<PersonalSearchInput> usersResponse, string index)
		{
			var rows = new List<Hit>();

			if (usersResponse is not null)
			{
				foreach (var hit in usersResponse.Hits)
				{
					var row = new Hit();
					row.Id = hit.Id;
					row.Index = index;
					row.IndexType = hit.Type;
					// The hit's routing value is shown as the IP address. DeleteEntry later sends
					// the same value back as the parent routing.
					row.IpAddress = hit.Routing;
					row.SearchInput = hit.Source.Input;
					// DateTime.MinValue marks an unset date and shows as blank. Other dates use
					// the "G" general format of the current culture.
					row.DateSearched = hit.Source.DateSearched != DateTime.MinValue ? hit.Source.DateSearched.ToString("G") : string.Empty;
					rows.Add(row);
				}
			}

			return rows;
		}

		private List<Hit> BuildSearchesHits(ISearchResponse<GlobalSearchInput> searchesResponse, string index)
		{
			var rows = new List<Hit>();

			if (searchesResponse is not null)
			{
				foreach (var hit in searchesResponse.Hits)
				{
					var row = new Hit();
					row.Id = hit.Id;
					row.Index = index;
					row.IndexType = hit.Type;
					row.SearchInput = hit.Source.Input;
					row.SearchCount = hit.Source.Count;
					row.DateLastSearched = hit.Source.DateLastSearched != DateTime.MinValue ? hit.Source.DateLastSearched.ToString("G") : string.Empty;
					rows.Add(row);
				}
			}

			return rows;
		}

		/// <summary>
		/// Deletes the category's documents that match input, or all of them when input is empty.
		/// It returns true whenever the target's settings exist, whether or not any document was
		/// removed.
		/// </summary>
		public async Task<bool> DeleteSearchResults(string index, string cat, string input)
		{
			cat = cat.ToTitleCase();

			if (string.IsNullOrEmpty(index) || string.IsNullOrEmpty(cat))
			{
				this.RedirectToAction("error", new
				{
					msg = "Requested index could not be found."
				});
			}

			var searchSettings = LoadSearchSettings(index);

			if (searchSettings is not null)
			{
				await DeleteCategoryAsync(index, cat, input);
				await PopulateTargetViewDataAsync(index, cat, searchSettings);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Picks the document type from the exact category name and reports whether at least one
		/// document was deleted. Unknown categories return false.
		/// </summary>
		private async Task<bool> DeleteCategoryAsync(string index, string cat, string? input)
		{
			if (cat.Equals("Topics"))
			{
				var deleteResponse = await DeleteByRequestAsync<Topic>(index, input);

				if (deleteResponse.Deleted > 0)
				{
					// After topics are deleted, the target's ".log.zip" files are also removed
					// from its index directory. Topics return false when nothing was deleted or
					// the target config is missing.
					var targetSettings = _contentServicesStartUpConfigSettings.LoadTargetConfigSettings(index);

					if (targetSettings is not null)
					{
						var files = Directory.GetFiles(targetSettings.IndexDirectory);
						var logFiles = files.Where(x => x.EndsWith(".log.zip"));

						logFiles.ToList().ForEach(x =>
						{
							System.IO.File.Delete(x);
						});

						return true;
					}
				}
			}

			if (cat.Equals("Micro Content"))
			{
				var deleteResponse = await DeleteByRequestAsync<MicroContent>(index, input);
				return deleteResponse.Deleted > 0;
			}

			if (cat.Equals("User Searches"))
			{
				var deleteResponse = await DeleteByRequestAsync<PersonalSearchInput>(index, input);
				return deleteResponse.Deleted > 0;
			}

			if (cat.Equals("Global Searches"))
			{
				var deleteResponse = await DeleteByRequestAsync<GlobalSearchInput>(index, input);
				return deleteResponse.Deleted > 0;
			}

			return false;
		}

		/// <summary>
		/// Deletes by query from the per-type index. Refresh makes the removals visible at once, so
		/// the counts that callers reload right after are already updated.
		/// </summary>
		private async Task<DeleteByQueryResponse> DeleteByRequestAsync<T>(string index, string? input) where T : class
		{
			var docType = NestHelpers.GetDocumentType(typeof(T));
			var docIndex = NestHelpers.GetDocumentTypeIndex(index, docType);

			if (!string.IsNullOrEmpty(input))
			{
				return await _elasticClientWrapper.Client.DeleteByQueryAsync<T>(x => x
					.Index(docIndex)
					.Query(q => q.QueryString(q1 => q1.Query(input)))
					.Refresh());
			}
			else
			{
				return await _elasticClientWrapper.Client.DeleteByQueryAsync<T>(x => x
					.Index(docIndex)
					.Query(q => q.MatchAll())
					.Refresh());
			}
		}

		/// <summary>
		/// Removes a whole target. DeleteIndex drops the Elasticsearch indices and the Indices row,
		/// then the target's directory is deleted recursively. Both unknown input and missing
		/// config redirect to Error.
		/// </summary>
		public async Task<IActionResult> DeleteTarget(string index)
		{
			if (string.IsNullOrEmpty(index))
			{
				return RedirectToAction("error", new
				{
					msg = "Requested index could not be found."
				});
			}

			var targetSettings = _contentServicesStartUpConfigSettings.LoadTargetConfigSettings(index);

			if (targetSettings is not null)
			{
				// The indices are named from the config's Index value, not directly from the index
				// argument.
				await DeleteIndex(targetSettings.Index);

				// Trailing separators are trimmed before the path is converted for the file
				// system.
				var indexDir = new Url(targetSettings.IndexDirectory.TrimEnd('/', '\\'));

				if (Directory.Exists(indexDir.ToFileSystemPath()))
				{
					Directory.Delete(indexDir.ToFileSystemPath(), true);
				}

				return RedirectToAction("targets");
			}

			return RedirectToAction("error", new
			{
				msg = "Requested index could not be found."
			});
		}

		/// <summary>
		/// Empties one category. Unlike the other actions, cat is not title-cased here, so callers
		/// must send the exact category name.
		/// </summary>
		[HttpPost]
		public async Task<bool> ClearIndex(string index, string cat)
		{
			if (string.IsNullOrEmpty(index))
			{
				return false;
			}

			var searchSettings = LoadSearchSettings(index);

			if (searchSettings is not null)
			{
				var cleared = await DeleteCategoryAsync(index, cat, null);
				return cleared;
			}

			return false;
		}

		/// <summary>
		/// Deletes a single document by id. The parent value is sent as routing because
		/// Elasticsearch stores routed child documents on their parent's shard and needs the same
		/// routing to find them.
		/// </summary>
		[HttpPost]
		public async Task<bool> DeleteEntry(string index, string type, string cat, string parent, string id)
		{
			cat = cat.ToTitleCase();

			if (string.IsNullOrEmpty(index) || string.IsNullOrEmpty(cat))
			{
				this.RedirectToAction("error", new
				{
					msg = "Requested index could not be found."
				});
			}

			var searchSettings = LoadSearchSettings(index);

			if (searchSettings is not null)
			{
				// "Global Searches" selects the global search index. Every other category resolves
				// to the personal search index.
				var attachmentType = cat.Equals("User Searches")
							? DocumentType.PersonalSearch
							: cat.Equals("Global Searches")
								? DocumentType.GlobalSearch
								: DocumentType.PersonalSearch;

				var docIndex = NestHelpers.GetDocumentTypeIndex(index, attachmentType);

				var response = await _elasticClientWrapper.Client.DeleteAsync(new DeleteRequest(docIndex, id)
				{
					Routing = parent,
					Refresh = Elasticsearch.Net.Refresh.True
				});

				// Only a valid response whose result is Deleted counts. A document that is not
				// found returns false.
				if (response.IsValid && response.Result == Result.Deleted)
				{
					await PopulateTargetViewDataAsync(index, cat, searchSettings);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Drops the index of every document type for this base index, then removes the matching
		/// Indices row when one exists.
		/// </summary>
		[HttpPost]
		public async Task<bool> DeleteIndex(string index)
		{
			if (string.IsNullOrEmpty(index))
			{
				return false;
			}

			var result = true;
			var types = NestHelpers.GetDocumentTypes();

			foreach (var documentType in types)
			{
				var docIndex = NestHelpers.GetDocumentTypeIndex(index, documentType);
				var response = await _elasticClientWrapper.Client.Indices.DeleteAsync(new DeleteIndexRequest(docIndex));
				await _elasticClientWrapper.Client.Indices.RefreshAsync(docIndex);

				// With &=, a single unacknowledged deletion makes the overall result false, even
				// though the remaining types are still deleted.
				result &= response.Acknowledged;
			}

			var baseIndex = _targetsContext.Indices.SingleOrDefault(x => x.Guid == index);

			if (baseIndex is not null)
			{
				_targetsContext.Indices.Remove(baseIndex);
				_targetsContext.Entry(baseIndex).State = EntityState.Deleted;
			}

			_targetsContext.SaveChanges();

			return result;
		}

		/// <summary>
		/// Kept as a second route name and forwards unchanged to DeleteIndex.
		/// </summary>
		[HttpPost]
		[Obsolete("This endpoint will be removed in future versions, please use DeleteIndex instead.")]
		public Task<bool> DeleteIndexAsync(string index)
		{
			return DeleteIndex(index);
		}

		/// <summary>
		/// Deletes every target marked as a main index. ToList runs the query before the loop, so
		/// DeleteIndex can remove rows and save on the same context while the loop runs. The result
		/// is true no matter what each deletion reports.
		/// </summary>
		[HttpPost]
		public async Task<bool> DeleteAll()
		{
			var baseIndices = _targetsContext.Indices.Where(x => x.MainIndex == true).ToList();

			foreach (var baseIndex in baseIndices)
			{
				await DeleteTarget(baseIndex.Guid);
			}

			return true;
		}

		/// <summary>
		/// Requires a legacy cluster URL. It creates the target indices and ingest pipelines in the
		/// current cluster, then reindexes the named index from the legacy cluster.
		/// </summary>
		[HttpPost]
		public async Task<bool> Import(string index)
		{
			if (string.IsNullOrEmpty(index) || string.IsNullOrEmpty(_elastic5xClientWrapper.Url))
			{
				return false;
			}

			var appSettings = LoadSearchSettings(index);
			await _elasticClientWrapper.CreateTargetIndexAsync(appSettings);
			await _elasticClientWrapper.CreatePipelinesAsync();

			var imported = await _elasticClientWrapper.ReindexFromRemoteAsync(index, _elastic5xClientWrapper.Url);

			return imported;
		}

		/// <summary>
		/// Creates or updates a target. When no row exists, it inserts the row as a main index and
		/// then creates the Elasticsearch index, and if either step fails, DeleteIndex rolls both
		/// back. When a row exists, it recreates the index and updates its mapping.
		/// </summary>
		public async Task<bool> UpsertIndexAsync(ElasticTargetConfigSettings appConfigSettings, string baseIndex)
		{
			var indices = _targetsContext.Indices.Where(x => x.Guid.Equals(baseIndex)).ToList();

			if (indices.Count == 0)
			{
				var added = await InsertIntoLocalDbAsync(appConfigSettings.SearchSettings, baseIndex, true);

				if (added)
				{
					added = await _elasticClientWrapper.CreateTargetIndexAsync(appConfigSettings.SearchSettings);
				}

				if (!added)
				{
					await DeleteIndex(baseIndex);
					return false;
				}
			}
			else
			{
				await _elasticClientWrapper.CreateTargetIndexAsync(appConfigSettings.SearchSettings);
				var mappingUpdated = await _elasticClientWrapper.UpdateIndexTypeMappingAsync(appConfigSettings.SearchSettings);

				if (!mappingUpdated)
				{
					return false;
				}
			}

			// indices was loaded before any insert above, so for a new target this finds nothing
			// and the settings update is skipped. SingleOrDefault throws if the table holds two
			// rows with the same Guid.
			var index = indices.SingleOrDefault(x => x.Guid.Equals(baseIndex));

			if (index is not null)
			{
				await _elasticClientWrapper.UpdateIndexSettingsAsync(appConfigSettings.SearchSettings);

				var updated = await UpdateLocalDbAsync(appConfigSettings, index);

				if (updated)
				{
					updated = await _elasticClientWrapper.UpdateTargetIndexAsync(appConfigSettings.SearchSettings);
				}

				if (!updated)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Builds the row in memory, checks Elasticsearch for an index named exactly after the
		/// Guid, and returns true only when SaveChanges writes exactly one row.
		/// </summary>
		public async Task<bool> InsertIntoLocalDbAsync(ElasticSearchSettings searchSettings, string index, bool mainIndex = false)
		{
			var baseIndex = new Index()
			{
				Guid = index,
				MainIndex = mainIndex,
				TargetName = searchSettings.ContentServicesSettings.TargetName,
				Project = searchSettings.ContentServicesSettings.ProjectName,
				DateCreated = DateTime.Now,
				DateModified = DateTime.Now,
				ElasticsearchLinked = (await _elasticClientWrapper.Client.Indices.ExistsAsync(index)).Exists,
				TargetLinked = false
			};

			_targetsContext.Indices.Add(baseIndex);
			_targetsContext.Indices.Attach(baseIndex);
			// The entity ends up in the Added state, so SaveChanges inserts it.
			_targetsContext.Entry(baseIndex).State = EntityState.Added;

			return _targetsContext.SaveChanges() == 1;
		}

		/// <summary>
		/// Refreshes the row's names and modified date. It marks Elasticsearch as linked when the
		/// topic index exists, and the target as linked when its help-system XML file exists. It
		/// returns false for null input or when the save does not write exactly one row.
		/// </summary>
		public async Task<bool> UpdateLocalDbAsync(ElasticTargetConfigSettings appConfigSettings, Index baseIndex)
		{
			if (appConfigSettings is null || baseIndex is null)
			{
				return false;
			}

			var docIndex = NestHelpers.GetDocumentTypeIndex(appConfigSettings.SearchSettings.ContentServicesSettings.Index, DocumentType.Topic);

			baseIndex.TargetName = appConfigSettings.SearchSettings.ContentServicesSettings.TargetName;
			baseIndex.Project = appConfigSettings.SearchSettings.ContentServicesSettings.ProjectName;
			baseIndex.DateModified = DateTime.Now;
			baseIndex.ElasticsearchLinked = (await _elasticClientWrapper.Client.Indices.ExistsAsync(docIndex)).Exists;
			baseIndex.TargetLinked = System.IO.File.Exists(appConfigSettings.IndexESDataHelpSystemXml);

			_targetsContext.Indices.Update(baseIndex);
			_targetsContext.Entry(baseIndex).State = EntityState.Modified;

			return _targetsContext.SaveChanges() == 1;
		}

		/// <summary>
		/// Publishes an uploaded target. It checks the cluster, loads the upload and target
		/// configs, upserts the indices and pipelines, and indexes the serialized topics and micro
		/// content. It then swaps directories: the current target directory becomes a "-copy"
		/// backup, and the upload directory moves into its place. Every path returns during the
		/// first pass of the loop.
		/// </summary>
		public async Task<StatusCodeResult> UpsertTarget(string uploadId, string index)
		{
			while (true)
			{
				var pingResponse = await _elasticClientWrapper.Client.PingAsync();

				// An unreachable cluster or missing configs give 404. An index upsert that fails
				// gives 400 after its indices are dropped.
				if (!pingResponse.IsValid)
				{
					return NotFound();
				}

				var configSettings = _contentServicesStartUpConfigSettings.LoadUploadTargetConfigSettings(uploadId, index);
				var uploadSettings = configSettings?.UploadTargetConfigSettings;
				var targetSettings = configSettings?.TargetConfigSettings;

				if (configSettings is null || uploadSettings is null || targetSettings is null)
				{
					return NotFound();
				}

				FileSystem.AcquireDirectory(uploadSettings.IndexDirectory);

				var updated = await UpsertIndexAsync(uploadSettings, index);

				if (!updated)
				{
					await DeleteIndex(index);
					return BadRequest();
				}

				await _elasticClientWrapper.CreatePipelinesAsync();

				// Continues only when no file exists at the serialized-data path, and otherwise
				// returns 400.
				if (!System.IO.File.Exists(uploadSettings.IndexESSerializedDataDirectory))
				{
					var topics = ElasticSerializer.DeserializeJson<Topic>(uploadSettings.IndexESSerializedDataDirectory);
					var microContents = ElasticSerializer.DeserializeJson<MicroContent>(uploadSettings.IndexESSerializedMicroContentsDirectory);

					// The first caller for an index adds its lock, and later or concurrent callers
					// get the same instance from TryGetValue.
					_targetLockMap.TryAdd(index, new AsyncLock());

					if (_targetLockMap.TryGetValue(index, out AsyncLock? aLock))
					{
						using (await aLock.LockAsync())
						{
							// The && skips the micro content upload when the topic upload fails.
							// In that case nothing is moved, and the action still returns 200.
							var uploaded = await _elasticClientWrapper.UpdateIndexAsync(uploadSettings.SearchSettings, topics)
								&& await _elasticClientWrapper.UpdateIndexAsync(uploadSettings.SearchSettings, microContents);

							if (uploaded)
							{
								if (Directory.Exists(uploadSettings.IndexESSerializedDataDirectory))
								{
									Directory.Delete(uploadSettings.IndexESSerializedDataDirectory, true);
								}

								// For example, a target directory of "/targets/abc" is backed up
								// as "/targets/abc-copy". Any old backup is deleted first, because
								// Directory.Move throws when the destination already exists.
								var renamedIndexDirectory = targetSettings.IndexDirectory + "-copy";

								if (Directory.Exists(renamedIndexDirectory))
								{
									Directory.Delete(renamedIndexDirectory, true);
								}

								if (Directory.Exists(targetSettings.IndexDirectory))
								{
									Directory.Move(targetSettings.IndexDirectory, renamedIndexDirectory);
								}

								// The parent folder must exist before Directory.Move can place the
								// upload directory at the target path.
								Directory.CreateDirectory(Path.GetDirectoryName(targetSettings.IndexDirectory)!);
								Directory.Move(uploadSettings.IndexDirectory, targetSettings.IndexDirectory);

								if (System.IO.File.Exists(targetSettings.IndexESDataHelpSystemXml))
								{
									var indices = _targetsContext.Indices.Where(x => x.Guid.Equals(index)).ToList();

									if (indices.Count == 0)
									{
										await DeleteIndex(index);
										return BadRequest();
									}

									// The config is reloaded because the target directory now
									// holds the newly moved content.
									targetSettings = _contentServicesStartUpConfigSettings.LoadTargetConfigSettings(index);

									// When the database update succeeds, the upload root and the
									// backup are deleted. When it fails, the backup is moved back
									// to the target path and the action returns 400.
									var updatedDb = await UpdateLocalDbAsync(targetSettings, indices.FirstOrDefault());

									if (updatedDb)
									{
										var oldTargetDir = Path.Combine(configSettings.UploadsIdRootDir);

										Directory.Delete(oldTargetDir, true);
										if (Directory.Exists(renamedIndexDirectory))
										{
											Directory.Delete(renamedIndexDirectory, true);
										}
									}
									else
									{
										Directory.Move(renamedIndexDirectory, targetSettings.IndexDirectory);
										return BadRequest();
									}
								}
							}
						}
					}

					return Ok();
				}

				return BadRequest();
			}
		}

		public bool UpdateAll(string index)
		{
			var targetDirs = Directory.GetDirectories(_contentServicesStartUpConfigSettings.TargetsRootDir);

			if (targetDirs is not null)
			{
				foreach (var targetDir in targetDirs)
				{
					var dir = new Url(targetDir);
				}
			}

			return true;
		}

		/// <summary>
		/// Target of every error redirect, which passes the message in msg.
		/// </summary>
		public IActionResult Error(string msg)
		{
			ViewData["ErrorMessage"] = msg;
			return View(new ViewModel());
		}
		
		/// <summary>
		/// Sends the first ".zip" file found in the target's index directory as a download. It
		/// returns an empty 200 when none exists and 404 for an unknown guid. The whole file is
		/// read into memory.
		/// </summary>
		public IActionResult DownloadLogFile(string guid)
		{
			var targetSettings = _contentServicesStartUpConfigSettings.LoadTargetConfigSettings(guid);

			if (targetSettings is not null)
			{
				FileSystem.AcquireDirectory(targetSettings.IndexDirectory);
				var files = Directory.GetFiles(targetSettings.IndexDirectory);
				var zip = files.FirstOrDefault(x => x.EndsWith(".zip"));

				if (string.IsNullOrEmpty(zip))
				{
					return Ok();
				}

				var url = new Url(zip);
				HttpContext.Response.ContentType = "application/zip";
				var result = new FileContentResult(System.IO.File.ReadAllBytes(zip), "application/zip")
				{
					FileDownloadName = url.GetFileNameAndExtension()
				};

				return result;
			}

			return NotFound();
		}
	}
}
