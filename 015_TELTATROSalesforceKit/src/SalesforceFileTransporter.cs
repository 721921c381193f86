/*
 * Publishes HTML topics as Salesforce Knowledge articles of one article type, putting each topic's
 * body into a chosen rich text field. InitializeAsync logs in and caches the existing article
 * versions in active languages. UploadFileAsync only queues files into phases.
 * PostProcessAndUploadFilesAsync later creates drafts or translation placeholders, then uploads
 * each phase with one REST call per file or through zipped bulk upsert archives, synchronizes data
 * category selections and can publish the results. Mappings, from relative topic path to article
 * version id, is the state shared by all these steps and is restored from and written back to the
 * publish log. Helpers build URL names, rewrite links and move the publish log zip to and from a
 * ContentVersion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Net.Mail;
using System.Data;
using System.IO.Compression;
using System.Web.Services.Protocols;
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.SalesforceKit.Extensions;
using TELTATRO.SalesforceKit.Salesforce.Partner;
using TELTATRO.WcfKit;
using TELTATRO.XmlKit;
using System.Windows.Forms;
using TELTATRO.LicensingKit;
using System.ServiceModel;

namespace TELTATRO.SalesforceKit
{
	public class SalesforceFileTransporter : LicensedFileTransporter
	{
		public static int MaxUrlAffixSize = 40;

		#region Enumerators
		/// <summary>
		/// Values are compared numerically: FindArticleVersion sorts by this enum, so Draft (1) is
		/// preferred over Online (2) and Archived (3).
		/// </summary>
		public enum PublishStatus { Unknown = 0, Draft = 1, Online = 2, Archived = 3 }
		#endregion Enumerators

		#region Classes
		/// <summary>
		/// In-memory copy of one knowledge article version row, loaded by InitializeAsync or
		/// created by AddDraftVersion; Id is the version id, and ArticleId is the id the versions
		/// of one article share.
		/// </summary>
		public class KnowledgeArticleVersion
		{
			public string Id { get; set; }
			public string ArticleId { get; set; }
			public string ArticleType { get; set; }
			public PublishStatus PublishStatus { get; set; }
			public string UrlName { get; set; }
			public string Language { get; set; }
		}

		/// <summary>
		/// Node of a data category tree; Name holds the label and FullName the unique name, and TOC
		/// path matching uses one or the other through the group's Comparator.
		/// </summary>
		public class Category : ICategory
		{
			#region Properties
			public string Name { get; set; }
			public string FullName { get; set; }
			public List<Category> Categories { get; set; }
			/// <summary>
			/// Depth below the group's top category, which has level 0.
			/// </summary>
			public int Level { get; private set; }
			/// <summary>
			/// The state is kept in the group's shared Root.Selections list rather than on the
			/// node; setting true adds the node at most once, and setting false removes it if
			/// present.
			/// </summary>
			public bool Selected
			{
				get
				{
					return Root.Selections.Contains(this);
				}
				set
				{
					if (value)
					{
						if (!Root.Selections.Contains(this))
						{
							Root.Selections.Add(this);
						}
					}
					else if (Root.Selections.Contains(this))
					{
						Root.Selections.Remove(this);
					}
				}
			}
			public CategoryGroup Root { get; set; }
			#endregion Properties

			#region Accessors
			/// <summary>
			/// Walks the path one segment per level, testing each child with Root.Comparator; when
			/// a segment matches no child the walk stops and the deepest matched node is returned
			/// instead of null. From All with child Widgets, ["Widgets", "Unknown"] yields Widgets,
			/// and an empty path yields this node.
			/// </summary>
			public Category this[string[] path] =>
				path.Length == 0 ? this :
				(from c in Categories where Root.Comparator(c, path.First()) select c)
					.FirstOrDefault()?[path.Skip(1).ToArray()] ?? this;

			/// <summary>
			/// Single-segment lookup among the direct children; an unmatched name returns this
			/// node.
			/// </summary>
			public Category this[string labelOrName] => this[new [] { labelOrName }];
			#endregion

			protected Category()
			{
			}

			#region Static Members
			/// <summary>
			/// The Metadata and Partner overloads build the same tree from the two API shapes,
			/// recursing with level + 1 and giving leaf nodes an empty list rather than null.
			/// </summary>
			public static List<Category> Create(CategoryGroup root, Salesforce.Metadata.DataCategory[] dcc, int level = 0) =>
				new List<Category>(dcc.Select(item => Create(root, item, level)));
			public static Category Create(CategoryGroup root, Salesforce.Metadata.DataCategory dc, int level = 0) => new Category()
			{
				Name = dc.label,
				FullName = dc.name,
				Root = root,
				Level = level,
				Categories = dc.dataCategory != null ? Create(root, dc.dataCategory, level + 1) : new List<Category>()
			};

			public static List<Category> Create(CategoryGroup root, Salesforce.Partner.DataCategory[] dcc, int level = 0) =>
				new List<Category>(dcc.Select(item => Create(root, item, level)));
			public static Category Create(CategoryGroup root, Salesforce.Partner.DataCategory dc, int level = 0) => new Category()
			{
				Name = dc.label,
				FullName = dc.name,
				Root = root,
				Level = level,
				Categories = dc.childCategories != null ? Create(root, dc.childCategories, level + 1) : new List<Category>()
			};
			#endregion Static Methods
		}

		/// <summary>
		/// Root of one data category group; a path's first segment must match the group's single
		/// top category, and the rest is resolved below it.
		/// </summary>
		public class CategoryGroup : ICategory
		{
			#region Properties
			public string Name { get; set; }
			public string FullName { get; set; }
			public Category Category { get; set; }
			/// <summary>
			/// Enumerates the top category and its descendants through the Traverse extension over
			/// each node's Categories.
			/// </summary>
			public IEnumerable<Category> Categories => Category.Traverse(c => c.Categories);
			/// <summary>
			/// Set from the transporter's CategoryComparator, so it compares either labels or
			/// unique names; every node reaches it through Root.
			/// </summary>
			public Func<Category, string, bool> Comparator { get; set; }

			/// <summary>
			/// Succeeds only when anyName matches the top category, and then returns the top
			/// category itself.
			/// </summary>
			public Category this[string anyName] => this[new [] { anyName }];

			/// <summary>
			/// Null when the path is empty or its first segment does not match the top category;
			/// otherwise the rest goes to Category's indexer, which never returns null.
			/// </summary>
			public Category this[string[] path]
			{
				get
				{
					if (path.Length > 0 && Comparator(Category, path.First()))
						return Category[path.Skip(1).ToArray()];

					return null;
				}
			}

			/// <summary>
			/// Shared by every Category in this group for its Selected property.
			/// </summary>
			public List<Category> Selections { get; } = new List<Category>();
			#endregion Properties

			protected CategoryGroup()
			{
			}

			#region Static Methods
			/// <summary>
			/// The group exists before its children are built, so each node created by
			/// Category.Create gets this group as Root.
			/// </summary>
			public static CategoryGroup Create(Salesforce.Metadata.DataCategoryGroup dcg, Func<Category, string, bool> comp)
			{
				CategoryGroup group = new CategoryGroup()
				{
					Name = dcg.label,
					FullName = dcg.fullName,
					Comparator = comp
				};
				group.Category = Category.Create(group, dcg.dataCategory);
				return group;
			}

			public static CategoryGroup Create(
				Salesforce.Partner.DescribeDataCategoryGroupResult ddcgr,
				Salesforce.Partner.DescribeDataCategoryGroupStructureResult ddcgsr,
				Func<Category, string, bool> comp
			)
			{
				CategoryGroup group = new CategoryGroup()
				{
					Name = ddcgr.label,
					FullName = ddcgr.name,
					Comparator = comp
				};
				// Only the first top category of the structure result is used as the root.
				group.Category = Category.Create(group, ddcgsr.topCategories).First();
				return group;
			}
			#endregion Static Methods
		}
		#endregion Classes

		/// <summary>
		/// Limit on records awaiting insert per upsert archive; ArchiveFile starts a new archive
		/// once the last one reaches it.
		/// </summary>
		internal const int MaxArchiveEntries = 9999;

		#region Properties
		/// <summary>
		/// Version ids loaded at initialization (any status, active language) plus drafts added by
		/// AddDraftVersion; ids from the log or Mappings are checked against it.
		/// </summary>
		private Dictionary<string, KnowledgeArticleVersion> All { get; } = new Dictionary<string, KnowledgeArticleVersion>();

		/// <summary>
		/// Filled in InitializeAsync with one dictionary each for Archived, Draft and Online; the
		/// Archived, Draft and Published properties index it and so need InitializeAsync to have
		/// run.
		/// </summary>
		private Dictionary<PublishStatus, Dictionary<string, KnowledgeArticleVersion>> PublishStatusMap
				= new Dictionary<PublishStatus, Dictionary<string, KnowledgeArticleVersion>>();
		public string ArticleType { get; set; }

		/// <summary>
		/// Gets or sets the name of the rich text field in which content will be uploaded
		/// </summary>
		/// <value>
		/// The name of the rich text field.
		/// </value>
		public string RichTextField { get; set; }
		private string RecordTypeId { get; set; }
		/// <summary>
		/// Group unique name to category unique names, parsed from the Categories setting by
		/// LoadCategoriesFromSettingsAsync; used when TOC mapping finds nothing.
		/// </summary>
		private Dictionary<string, List<string>> DefaultCategories { get; set; }
		/// <summary>
		/// Channel API names such as Pkb, Csp or Prm; TransferFileAsync turns each into an
		/// IsVisibleIn flag.
		/// </summary>
		private List<string> Channels { get; set; }
		private string DefaultSummary { get; set; }
		private bool PublishAfterUpload { get; set; }
		private bool IncludeImages { get; set; }
		/// <summary>
		/// Wildcard patterns that Accepts tests against both the file name and the full path.
		/// </summary>
		private List<string> Exclusions { get; set; }
		/// <summary>
		/// When true, each phase goes through zipped bulk upsert archives instead of one REST
		/// request per file.
		/// </summary>
		private bool OptimizeUpload { get; set; }
		public bool SandboxLogin { get; set; }
		/// <summary>
		/// When true, Patch turns links to mapped topics into Lightning record URLs, and
		/// UploadFileAsync queues files with unmapped link targets for a second pass.
		/// </summary>
		private bool GenerateLightningLinks { get; set; }
		private string CategoriesSetting { get; set; }
		private CategoryMappingType CategoryMappingType { get; set; }

		private Func<ICategory, string, bool> NameComparator => (c, s) => c.Name == s;
		private Func<ICategory, string, bool> UniqueNameComparator => (c, s) => c.FullName == s;
		/// <summary>
		/// Picks how TOC segments are matched: by label for Name, by unique name for UniqueName;
		/// any other mapping type gets a comparator that never matches, so no TOC path resolves to
		/// a category.
		/// </summary>
		private Func<ICategory, string, bool> CategoryComparator
		{
			get
			{
				switch (CategoryMappingType)
				{
					case CategoryMappingType.Name:
						return NameComparator;
					case CategoryMappingType.UniqueName:
						return UniqueNameComparator;
					default:
						return (c, s) => false;
				}
			}
		}

		public override bool UploadLogOnError => true;

		public override bool PostProcessAndUpload => true;

		public override IPluginLicenseController PluginLicenseController => SalesforceLicenseController.Shared;

		protected override int TrialWarningErrorID => 10153;

		/// <summary>
		/// Passed to the password-only login as the credential saver; when null, InitializeAsync
		/// uses Publisher.SaveCredentials if a credentials registry path is set.
		/// </summary>
		internal Action<string, string> SaveTokensAction { get; set; }
		#endregion Properties

		#region Options Settings
		public string UrlGenerator { get; set; }
		public string UrlAffix { get; set; }
		private string AssetLibrary { get; set; }
		public string DestinationId { get; set; }
		private bool PruneCategories { get; set; }
		/// <summary>
		/// Relative topic path to article version id. Restored from the publish log, filled by
		/// uploads, placeholders and FindArticleVersion, cleared of ids not in All, and written
		/// back by SetFileUploadStatus.
		/// </summary>
		private Dictionary<IUrl, string> Mappings { get; } = new Dictionary<IUrl, string>();
		#endregion

		private string OrganizationLocale { get; set; }

		/// <summary>
		/// Active knowledge languages in Salesforce locale form; files in other languages are
		/// dropped or uploaded without a Language value.
		/// </summary>
		private HashSet<string> SupportedLanguages { get; set; }

		/// <summary>
		/// Filter chain for TransferFileAsync; its transform gets this transporter as the urn:ua
		/// parameter, while archive filters get their own archive.
		/// </summary>
		private List<IFilter> SingleUploadFilter { get; } = new List<IFilter>();

		/// <summary>
		/// Archives in creation order; ArchivePaths holds their zip paths at the same indexes,
		/// which OptimizedUploadAsync relies on.
		/// </summary>
		List<UpsertArchive> UpsertArchives { get; set; } = new List<UpsertArchive>();
		private UrlList ArchivePaths { get; } = new UrlList();
		/// <summary>
		/// Zip being filled at the moment; FilesAddedToArchives is keyed by it.
		/// </summary>
		private IUrl CurrentArchive { get; set; }

		/// <summary>
		/// Mapping of archive file paths to the Urls that are in archive.  This mapping is used to synchronize with bulk upload results since the result archiveid is just an index.
		/// </summary>
		Dictionary<IUrl, UrlList> FilesAddedToArchives { get;  } = new Dictionary<IUrl, UrlList>();

		private Dictionary<string, KnowledgeArticleVersion> Archived => PublishStatusMap[PublishStatus.Archived];
		private Dictionary<string, KnowledgeArticleVersion> Draft => PublishStatusMap[PublishStatus.Draft];
		private Dictionary<string, KnowledgeArticleVersion> Published => PublishStatusMap[PublishStatus.Online];

		/// <summary>
		/// Factor mixed into URL name hashes, so one topic gets distinct names per destination: the
		/// destination id if set, else the destination name.
		/// </summary>
		private string DestinationIDOrTitle => (!string.IsNullOrEmpty(DestinationId)) ? DestinationId : DestinationName;

		private SalesforceClient Client { get; set; }
		/// <summary>
		/// File being sent by TransferFileAsync; GetAbsolutePath, GetRelativeFrom, Exists and
		/// GetBase64 resolve relative paths against its folder.
		/// </summary>
		private Url CurrentUpload { get; set; }

		/// <summary>
		/// Cache input file Url to topic information
		/// </summary>
		private new Dictionary<IUrl, TopicInfo> TopicInfoCache { get; } = new Dictionary<IUrl, TopicInfo>();

		/// <summary>
		/// Gets or sets the toc defined categories.  This will load the categories using the csh map and CategoryMappingType setting
		/// </summary>
		/// <value>
		/// The toc defined categories.
		/// </value>
		private Dictionary<string, Dictionary<string, List<string>>> TocDefinedCategories { get; } = new Dictionary<string, Dictionary<string, List<string>>>();

		/// <summary>
		/// Gets the phases for processing files by primary and translations.  Files are added to a list if they are one of the following states:
		///
		/// If file has an article mapping, but the version state is not draft/has not been made a draft.
		/// If one or more links have not been mapped (previously uploaded) until the phase completes.
		///
		/// </summary>
		/// <value>
		/// The phases.
		/// </value>
		private UrlList[] Phases { get; } =  { new UrlList(), new UrlList(), new UrlList() };
		#region Event Handlers - API
		/// <summary>
		/// Each key read here must exist in settings, since the dictionary indexer throws
		/// otherwise, and the boolean values must parse with bool.Parse.
		/// </summary>
		public override void ApplySettings(Dictionary<string, string> settings)
        {
			ArticleType = settings["ArticleType"];
			RichTextField = settings["RichTextField"];
			DefaultSummary = settings["Summary"];
			PublishAfterUpload = bool.Parse(settings["PublishAfterUpload"]);
			IncludeImages = bool.Parse(settings["IncludeImages"]);
			DestinationName = settings["DestinationName"];
			ProjectName = settings["ProjectName"];
			// An empty setting splits into one empty entry, which the next line removes, leaving
			// no patterns.
			Exclusions = settings["Exclusions"].Split(',').ToList();
			Exclusions.Remove(String.Empty);
			OptimizeUpload = bool.Parse(settings["OptimizeUpload"]);
			SandboxLogin = bool.Parse(settings["SandboxLogin"]);
			GenerateLightningLinks = bool.Parse(settings["GenerateLightningLinks"]);
			RecordTypeId = settings["RecordTypeId"];
			AssetLibrary = settings["AssetLibrary"];
			// A value that does not parse leaves the enum's zero value.
			Enum.TryParse(settings["CategoryMappingType"], out CategoryMappingType type);
			CategoryMappingType = type;
			CategoriesSetting = settings["Categories"];

			// Default mapping always prunes, so UpdateCategoriesAsync removes selections outside
			// the default categories whatever the PruneCategories setting says.
			PruneCategories = CategoryMappingType == CategoryMappingType.Default || bool.Parse(settings["PruneCategories"]);

			UrlGenerator = settings["UrlGenerator"];
			UrlAffix = settings["UrlAffix"];
			DestinationId = settings["DestinationId"];
			DestinationName = settings["DestinationName"];

			// Entries are "Label:Api" or just "Api", and the part after the colon is kept:
			// "Knowledge:Pkb,Csp" gives Pkb and Csp.
			string[] array = settings["Channels"].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
			List<string> channelApis = new List<string>();
			foreach (string item in array)
			{
				string[] array2 = item.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
				channelApis.Add((array2.Length > 1) ? array2[1] : array2[0]);
			}
			Channels = channelApis;
        }

		/// <summary>
		/// Articles have no folders, so nothing is created and null reports success.
		/// </summary>
		public override Exception CreateDirectory(IUrl url)
		{
			return null;
		}

		public override async Task DownloadLogFileAsync()
        {
			await DownloadLogFileAsync(Publisher.ZipFile);
        }
        /// <summary>
        /// Finds the latest ContentVersion titled with the log zip's unique name and writes its
        /// decoded VersionData over Publisher.ZipFile. With a DestinationId, the
        /// destination-specific title is tried before the base title, and the loop stops at the
        /// first hit.
        /// </summary>
        public override async Task DownloadLogFileAsync(IUrl targetPath)
        {
            if (Publisher.UploadLogFile)
            {
                string u_title = base.GetUniqueName(targetPath);
				string altTitle = GetUniqueName(targetPath);
				string[] query = (!string.IsNullOrEmpty(DestinationId)) ? new [] { altTitle, u_title } : new [] { altTitle };

				foreach (string title in query)
				{
					var result = await Client.PartnerClient.QueryAsync($"select Id, VersionData from ContentVersion where Title = '{EscapeSoqlLiteral(title)}' and IsLatest = True");
					
					if (result.records != null && result.records.Any())
					{
						// Any[1] is VersionData because columns come back in select order.
						string base64 = result.records.First().Any[1].InnerText;
						var bytes = Convert.FromBase64String(base64);
						FileSystem.Shared.WriteToDisk(bytes, Publisher.ZipFile);
						break;
					}
				}
            }
        }
		/// <summary>
		/// Runs base initialization, builds the upload filters, logs in, reads the organization
		/// locale and languages, and then caches the existing article versions.
		/// </summary>
		public override async Task InitializeAsync(string user, string password)
		{
			await base.InitializeAsync(user, password);

			if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
			{
				// Missing credentials are reported but do not stop initialization.
				new UserAssistant { Owner = Publisher.ExecContext.IConsole as Control }.ReportException(S.Get(32, "User credentials are required to publish to salesforce."));
			}
			
			var textFilter = new TransformFilter { Transform = new Url("resources:Salesforce/Transforms/SalesforceUpsertFilter.xslt").ToFileSystemPath() };
			CurrentArchive = Url.GenerateTemporary("zip");
			FilesAddedToArchives[CurrentArchive] = new UrlList();

			// Without OptimizeUpload one archive is still created and configured here the way
			// ArchiveFile does it; GetMimeType and GetHelpControlTitle read from the last archive.
			if (!OptimizeUpload)
			{
				ArchivePaths.Add(CurrentArchive.ToUrl());
				UpsertArchives.Add(UpsertArchive.Create(this, CurrentArchive.ToFileSystemPath()));
				UpsertArchives.First().AllIds = All.Keys.ToList();
				UpsertArchives.First().ArticleType = ArticleType;
				UpsertArchives.First().RecordTypeId = RecordTypeId;
				UpsertArchives.First().Filters = new IFilter[] { textFilter };
				UpsertArchives.First().UpsertMap = new Dictionary<string, string>();
				UpsertArchives.First().ContentRoot = Publisher?.SourceFolder?.ToFileSystemPath();
				UpsertArchives.First().UrlGenerator = (u, t) => GetUrlNameByAbsoluteUrl(u, t, DestinationIDOrTitle);
				UpsertArchives.First().GenerateLightningLinks = GenerateLightningLinks;
				textFilter.ParameterProvider = Parameters.Create(new object[][] { new object[] {"urn:ua", UpsertArchives.First()}, new object[] {"urn:tf", textFilter}, new object[] {"include_images", IncludeImages} });
				UpsertArchives.First().Channels = Channels;
			}

			// Cleared first so repeated initialization does not stack filters.
			SingleUploadFilter.Clear();
			TransformFilter singleTransformFilter = new TransformFilter { Transform = new Url("resources:Salesforce/Transforms/SalesforceUpsertFilter.xslt").ToFileSystemPath() };
			SingleUploadFilter.Add(singleTransformFilter);
			singleTransformFilter.ParameterProvider = Parameters.Create(new object[][] { new object[] { "urn:ua", this }, new object[] { "urn:tf", singleTransformFilter }, new object[] { "include_images", IncludeImages} });

			try
			{
				Client = new SalesforceClient
				{
					IsSandbox = SandboxLogin,
					Locale = ProjectLocale
				};
				
				// A user name that parses as a mail address selects username/password login;
				// otherwise only the password value is passed, with a credential saver, and an
				// empty password skips that login.
				bool userIsEmail = false;
				try
				{
					new MailAddress(user);
					userIsEmail = true;
				}
				catch(FormatException)
				{}
				
				// Client-credentials login against Publisher.Host takes precedence over both
				// user-based logins.
				if (Publisher?.UsesClientCredentials ?? false)
				{
					try
					{
						await Client.InitializeWithClientCredentialsAsync(Publisher.Host, user, password);
					}
					catch(SalesforceHttpWebException ex)
					{
						throw new Exception(string.Format(S.Get(148, "Unable to log in to Salesforce at {0} with the client credentials: {1}"), Publisher.Host, ex.Message));
					}
				}
				else
				{
					if (userIsEmail)
					{
						await Client.InitializeAsync(user, password);
					}
					else
					{
						if (!string.IsNullOrEmpty(password))
						{
							var credSaver = SaveTokensAction;
							if (credSaver == null && Publisher.CredentialsRegistryPath != null)
							{
								credSaver = Publisher.SaveCredentials;
							}
		
							await Client.InitializeAsync(password, credSaver);
						}
					}
				}

				// Used by PreprocessFiles, TransferFileAsync and Patch, and copied onto archives.
				OrganizationLocale = await GetOrganizationLocaleAsync();
				SupportedLanguages = new HashSet<string>(await GetKnowledgeLanguagesAsync());

				// Only the archive created above can exist here; later archives receive these
				// values in ArchiveFile.
				if (UpsertArchives.Count > 0)
				{
					UpsertArchives.First().SupportedLanguages = SupportedLanguages;
					UpsertArchives.First().OrganizationLocale = OrganizationLocale;
				}

				var publishStatuses = new List<PublishStatus>
				{
					PublishStatus.Archived,
					PublishStatus.Draft,
					PublishStatus.Online
				};

				// Must run before anything reads Archived, Draft or Published.
				foreach (var ps in publishStatuses)
				{
					PublishStatusMap.Add(ps, new Dictionary<string, KnowledgeArticleVersion>());
				}

				// Each article type with a rich text field is queried once per status; a[0] to
				// a[3] follow the select order Id, KnowledgeArticleId, UrlName, Language.
				if (ArticleType != null)
				{
					List<ArticleSelector> articles = await GetArticlesAsync();

					foreach (ArticleSelector article in articles)
					{
						foreach (var ps in publishStatuses)
						{
							var sobjs = await GetAllRecords(
								$"select Id, KnowledgeArticleId, UrlName, Language from {article.FullName} where PublishStatus = '{ps}'");

							foreach (var s in sobjs)
							{
								var a = s.Any;
								KnowledgeArticleVersion kav = new KnowledgeArticleVersion()
								{
									Id = a[0].InnerText,
									ArticleId = a[1].InnerText,
									ArticleType = article.FullName,
									PublishStatus = ps,
									UrlName = a[2].InnerText,
									Language = a[3].InnerText
								};

								// Versions in inactive languages stay out of All, so their ids
								// count as unknown and are later dropped from Mappings.
								if (SupportedLanguages.Contains(kav.Language))
								{
									PublishStatusMap[ps].Add(kav.Id, kav);
									All.Add(kav.Id, kav);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An invalid_grant reply is reworded as a request to enter credentials; any other
				// failure is rethrown unchanged.
				if (ex is SalesforceHttpWebException hex && hex.Error.ErrorCode == "invalid_grant")
				{
					throw new Exception(S.Get(33, "Please enter Salesforce credentials in the destination file."));
				}

				throw;
			}

			// Only a warning; publishing continues with other output types.
			var url = Publisher?.Target?.Type;
			if (url != null && !CatapultTargetTypes.IsCleanXHTML(url))
			{
				LogWarning(S.Get(112, "This target's output type is not recommended for publishing to Salesforce. Consider using Clean XHTML."), 10177);
			}
		}

		/// <summary>
		/// Empty because credentials are used directly by InitializeAsync.
		/// </summary>
		public override void InitializeCredentials(string user, string password)
		{
			
		}

		/// <summary>
		/// In localized projects, files whose language is not active are collected first and
		/// removed afterwards, because the list cannot change while it is being enumerated.
		/// </summary>
		public override void PreprocessFiles(UrlList uploadFiles, UrlList removeFiles)
		{
			if (Localized)
			{
				UrlList urlListRemove = new UrlList();

				foreach (IUrl file in uploadFiles)
				{
					string language = GetLanguage(file, TargetLocale);


					// Check for unsupported  languages.  
					if (!SupportedLanguages.Contains(language))
					{
						// Remove file if this  is an unsupported language
						urlListRemove.Add(file);

						Url rel = file.ToRelative(Publisher.SourceFolder);
						LogWarning(String.Format(S.Get(117, "The language '{0}' is not active in your organization. The file '{1}' will not be uploaded."), language, rel), 140008);
					}
				}

				foreach (IUrl file in urlListRemove)
				{
					uploadFiles.Remove(file);
				}
			}

			base.PreprocessFiles(uploadFiles, removeFiles);
		}

		/// <summary>
		/// Removes the file.
		/// </summary>
		/// <param name="url">The URL to the file.</param>
		/// <returns>true if the file was successfully removed</returns>
		public override async Task<Exception> RemoveFileAsync(IUrl url)
		{
			// Unmapped files are ignored. A published version is archived first and then its
			// version is deleted; failures are logged and returned, not thrown, and the mapping is
			// removed either way.
			Exception exception = null;
			Url rel = url.ToRelative(SourceFolder);
			string id = Mappings.ContainsKey(rel) ? Mappings[rel] : string.Empty;

			if (!string.IsNullOrEmpty(id))
			{
				try
				{
					if (Published.ContainsKey(id))
					{
						await Client.ArchiveArticleAsync(id);
					}

					await Client.DeleteArticleVersionAsync(id);
				}
				catch (Exception ex)
				{
					exception = new Exception($"Unable to modify article '{rel}': {ex.Message}", ex);
					Publisher.ExecContext.LogException(exception.Message);
				}

				// Prune mapping
				if (Mappings.ContainsKey(rel))
				{
					Mappings.Remove(rel);
				}
			}

			return exception;
		}

		/// <summary>
		/// Adds one file to the last upsert archive, starting a new archive when none exists or the
		/// last one already holds MaxArchiveEntries records awaiting insert. Each new archive gets
		/// the current settings, languages and a fresh transform filter bound to that archive.
		/// </summary>
		private void ArchiveFile(IUrl file)
		{
			Url rel = file.ToRelative(Publisher.SourceFolder);

			if (UpsertArchives.Count == 0 || UpsertArchives.Last().RecordsAwaitingInsert >= MaxArchiveEntries)
			{
				CurrentArchive = Url.GenerateTemporary("zip");
				FilesAddedToArchives[CurrentArchive] = new UrlList();

				ArchivePaths.Add(CurrentArchive.ToUrl());
				var textFilter = new TransformFilter
				{
					Transform = new Url("resources:Salesforce/Transforms/SalesforceUpsertFilter.xslt").ToFileSystemPath()
				};
				UpsertArchives.Add(UpsertArchive.Create(this, CurrentArchive.ToFileSystemPath()));
				UpsertArchives.Last().AllIds = All.Keys.ToList();
				UpsertArchives.Last().Filters = new IFilter[] { textFilter };
				UpsertArchives.Last().ArticleType = ArticleType;
				UpsertArchives.Last().Channels = Channels;
				UpsertArchives.Last().ContentRoot = Publisher.SourceFolder.ToFileSystemPath();
				UpsertArchives.Last().GenerateLightningLinks = GenerateLightningLinks;
				UpsertArchives.Last().RecordTypeId = RecordTypeId;
				UpsertArchives.Last().SupportedLanguages = SupportedLanguages;
				UpsertArchives.Last().UrlGenerator = (u, t) => GetUrlNameByAbsoluteUrl(u, t, DestinationIDOrTitle);
				UpsertArchives.Last().OrganizationLocale = OrganizationLocale;

				textFilter.ParameterProvider = Parameters.Create(new object[][] { new object[] { "urn:ua", UpsertArchives.Last() }, new object[] { "urn:tf", textFilter }, new object[] { "include_images", IncludeImages } });
			}

			// The mapped version id goes with the file's path, so the bulk upsert, which matches
			// on Id, can target the existing article.
			if (Mappings.ContainsKey(rel))
			{
				UpsertArchives.Last().UpsertMap[file.ToFileSystemPath()] = Mappings[rel];
			}

			UpsertArchives.Last().AddFile(file.ToFileSystemPath(), RichTextField);
			// Recording the file under CurrentArchive keeps the order needed later, because bulk
			// results refer to files only by position.
			FilesAddedToArchives[CurrentArchive].Add(file.ToUrl());
		}

		/// <summary>
		/// Sends one file with a single REST call: it updates the mapped version when an id exists,
		/// and otherwise creates an article and stores the new id. Errors become a
		/// PostProcessingStatus entry through ProcessUploadError, and a null entry records success.
		/// </summary>
		private async Task TransferFileAsync(IUrl file)
		{
			Url rel = file.ToRelative(Publisher.SourceFolder);
			// Set first because GetAbsolutePath and the related helpers resolve relative paths
			// against this file.
			CurrentUpload = file.ToUrl();

			Dictionary<string, object> request = new Dictionary<string, object>();

			string title = GetTitle(file);
			string summary = GetDescription(file);
			string urlName = GetUrlName(rel, title, DestinationIDOrTitle);
			request["Title"] = title;
			request["Summary"] = summary;
			request["UrlName"] = urlName;

			// Use the cache to test for the presence of the file in this account.
			string id = Mappings.ContainsKey(rel) ? Mappings[rel] : string.Empty;

			// Determine language. We only need to send it with the create request.
			string language = GetLanguage(file, TargetLocale);
			// Language goes only into a create request, and only when it is active in the
			// organization.
			if (!string.IsNullOrEmpty(language) && string.IsNullOrEmpty(id) && SupportedLanguages.Contains(language))
			{
				request["Language"] = language;
			}

			// Files in inactive languages are still uploaded, just without a Language value.
			if (!SupportedLanguages.Contains(language))
			{
				Publisher.ExecContext.LogOutput(string.Format(S.Get(118, "Language '{0}' of topic '{1}' is not configured for this organization, it will be assigned the default organization language."), language, file));
			}

			if (!string.IsNullOrEmpty(RecordTypeId))
			{
				request["RecordTypeId"] = RecordTypeId;
			}

            // Listed channels get IsVisibleIn set to 1. On an update, unlisted channels are set to
            // 0 so that visibility removed from the settings is also removed from the article; on
            // a create they are left out.
            foreach (var ch in new [] {"Pkb", "Csp", "Prm"})
            {
				if (Channels.Contains(ch))
				{
					request["IsVisibleIn" + ch] = 1;
				}
				else if (!string.IsNullOrEmpty(id))
				{
					request["IsVisibleIn" + ch] = 0;
				}
            }

			using (var stream = new MemoryStream())
			{
				// perform any filtering of the input files.
				var fileData = FileSystem.Shared.ReadBytesFromDisk(file);
				stream.Write(fileData, 0, fileData.Length);
				stream.Seek(0, SeekOrigin.Begin);
				
				// Only relevant filters rewrite the stream in place; the result must parse as XML
				// with an /html/body element, whose inner markup becomes the rich text field
				// value.
				foreach (var filter in SingleUploadFilter)
				{
					if (filter.Relevant(file.ToSystemUri()))
					{
						filter.FilterInline(stream);
					}
				}
				
				XmlDocument doc = new XmlDocument();
				doc.Load(stream);
				var body = doc.SelectSingleNode("/html/body");
				request[RichTextField] = body.InnerXml;
			}

			try
			{
				if (!string.IsNullOrEmpty(id))
				{
					await Client.UpdateObjectAsync<Dictionary<string, object>>(ArticleType, id, request);
					Mappings[rel] = id;
				}
				else
				{
					Dictionary<string, object> result = await Client.CreateObjectAsync<Dictionary<string, object>, Dictionary<string, object>>(ArticleType, request);

					if (result.ContainsKey("id"))
					{
						Mappings[rel] = result["id"].ToString();
					}
				}

				PostProcessingStatus[file] = null;
			}
			catch (Exception ex)
			{
				ProcessUploadError(file, ex.Message);
			}
		}

		/// <summary>
		/// Turns a service error message into the file's PostProcessingStatus and echoes it to the
		/// output. For STRING_TOO_LONG it keeps up to three "name:" tokens and a trailing
		/// parenthesized reason: "STRING_TOO_LONG: Title: data value too large (max length=255)"
		/// becomes "STRING_TOO_LONG: Title: (max length=255)".
		/// </summary>
		private void ProcessUploadError(IUrl file, string error)
		{
			if (error.StartsWith("STRING_TOO_LONG"))
			{
				// Experimental approach
				// For TOO_LONG error provided field names and reasons
				// Use regular expressions to find the relevant field names (ending in ':')
				// and the reason for the error (in the parentheses at the end of the message)
				var r = new Regex(@"(?<reason>\([a-z\-A-Z0-9 \=]*\)$)");
				var fieldMatches = new Regex(@"(?<part>[a-zA-Z _]*:)");
				var matchResult = r.Match(error);
				var fieldNames = fieldMatches.Matches(error);

				String errorReason = String.Empty;
				// Groups always contains the whole-match group, so this is true even without a
				// match; the reason is then empty.
				if (matchResult.Groups.Count > 0)
				{
					errorReason = matchResult.Groups["reason"].Value;
				}

				string fields = String.Empty;
				for (int i = 0; i < fieldNames.Count && i < 3; ++i)
				{
					fields += fieldNames[i].Groups[0].Value;
				}

				// Display the field and the reason in the actual error message
				// This should provide feedback to the user
				PostProcessingStatus[file] = new Exception(fields + " " + errorReason);
			}
			else if (error.StartsWith("STORAGE_LIMIT_EXCEEDED"))
			{
				// Error message More appropriate for user
				string limitError = S.Get(126, "You have exceeded the data limit for your organization. Please clean the Salesforce storage or contact your Salesforce representative.");
				PostProcessingStatus[file] = new Exception(limitError);
			}
			else
			{
				PostProcessingStatus[file] = new Exception(error);
			}

			// Forward Error to publish board
			Publisher.ExecContext.LogOutput(PostProcessingStatus[file].Message);
		}

		/// <summary>
		/// Gets the phase for processing the file to upload.
		/// </summary>
		/// <param name="file">The file.</param>
		/// <returns>0 for primary, 1 for translations</returns>
		private int GetPhase(IUrl file)
		{
			// Non-localized projects use only phase 0; in localized projects a file whose language
			// equals the target locale is primary.
			if(Localized)
			{
				if(IsMainLanguage(file))
				{
					return 0;
				}
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Nothing is sent here; the file is queued for PostProcessAndUploadFilesAsync, and null is
		/// returned as success. With Lightning links on, a file linking to topics that are not yet
		/// mapped is also queued in the next phase so it is uploaded again once they have ids: a
		/// primary goes to phases 0 and 1, a translation to 1 and 2.
		/// </summary>
		public override Task<Exception> UploadFileAsync(IUrl file)
		{
			// Perform a default upload
			Phases[GetPhase(file)].Add(file.ToUrl());

			// Check for additional phase dependencies according to properties set
			if (HasUnmappedLinkDependencies(file)&& GenerateLightningLinks)
            {
				// This requires an additional pass to obtain ids to its links
				Phases[GetPhase(file) + 1].Add(file.ToUrl());
			}
			

			return Task.FromResult<Exception>(null);
		}
		#endregion

		#region Event Handlers - Internal
		/// <summary>
		/// Gets the toc defined categories from the project
		/// </summary>
		/// <param name="ids">The ids to check.</param>
		/// <returns></returns>
		public async Task GatherTocDefinedCategoriesAsync(string[] ids)
		{
			// For each mapped file whose id is in ids, stores the desired categories:
			// DefaultCategories under Default mapping, otherwise each non-empty TOC path resolved
			// by GetCategory and grouped by group unique name, falling back to DefaultCategories
			// when none resolves. LoadCategoriesFromSettingsAsync must have run first.
			List<CategoryGroup> groups = await GetDataCategoriesAsync();
			foreach (KeyValuePair<IUrl, string> map in Mappings.Where(item => ids.Contains(item.Value)))
			{
				IUrl url = map.Key;
				string id = map.Value;

				if (CategoryMappingType == CategoryMappingType.Default)
				{
					TocDefinedCategories[id] = DefaultCategories;
					continue;
				}

				TocDefinedCategories[id] = new Dictionary<string, List<string>>();
				List<StringList> tocPath = GetTocPaths(url);

				if (tocPath != null)
				{
					foreach (StringList path in tocPath.Where(t => t.Any()))
					{
						Category category = GetCategory(groups, path.ToArray());

						if (category != null)
						{
							if (!TocDefinedCategories[id].TryGetValue(category.Root.FullName, out List<string> cat))
							{
								TocDefinedCategories[id][category.Root.FullName] = new List<string> { category.FullName };
							}
							else
							{
								// AddUnique keeps a category listed once when several TOC paths
								// resolve to it.
								cat.AddUnique(category.FullName);
							}
						}
					}
				}

				if (TocDefinedCategories[id].Count == 0)
				{
					TocDefinedCategories[id] = DefaultCategories;
				}
			}
		}

		/// <summary>
		/// The first segment picks the group through CategoryComparator, and the rest goes to the
		/// group indexer, whose first segment must match the top category. ["Products", "All",
		/// "Widgets"] finds group Products and walks All then Widgets; a path holding only the
		/// group name yields null.
		/// </summary>
		public Category GetCategory(List<CategoryGroup> groups, string[] tocPath)
		{
			CategoryGroup cg = groups.Where(c => CategoryComparator(c, tocPath[0])).FirstOrDefault();

			return cg?[tocPath.Skip(1).ToList().ToArray()];
		}

		/// <summary>
		/// Updates the categories.  All categories are obtained using the service in pages.  If there are categories to be removed, this is done iteratively as well.
		/// </summary>
		/// <param name="ids">The ids.</param>
		/// <returns></returns>
		public async Task UpdateCategoriesAsync(string[] ids)
		{
			// If there are no ids, there is nothing to do
			if (ids.Length == 0) return;

			Publisher.ExecContext.LogOutput(S.Get(127, "Starting to synchronize categories."));
			Publisher.ExecContext.LogOutput(S.Get(128, "Gathering category associations."));

			// Desired categories are computed once for all ids; the loop below compares them with
			// the existing selections batch by batch.
			await GatherTocDefinedCategoriesAsync(ids);

			// The selection object is named from the article type without its __kav suffix, so
			// FAQ__kav gives FAQ__DataCategorySelection.
			string categorySelection = $"{ArticleType.Replace("__kav", string.Empty)}__DataCategorySelection";

			// Conservatively use 19K for soql length.  This should always be under the hard limit, but we will allow
			int idSize = ids[0].Length;
			// Each id costs its length plus two quotes and a comma in the IN list, with every id
			// taken to be as long as the first: 18-character ids give 19000 / 21 = 904 ids per
			// query.
			int batchSize = 19000 / (idSize + 3);
			int offset = 0;

			while (offset < ids.Length)
			{
				int nextOffset = Math.Min(offset + batchSize, ids.Length);

				StringBuilder s = new StringBuilder((nextOffset - offset) * (idSize + 3) - 1); // no comma after the last item
				for (int i = offset; i < nextOffset; ++i)
				{
					if (i > offset)
					{
						s.Append(',');
					}

					s.Append('\'');
					s.Append(EscapeSoqlLiteral(ids[i]));
					s.Append('\'');
				}

				string queryIn = s.ToString();

				var result = await GetAllRecords($"select Id, DataCategoryGroupName, DataCategoryName, ParentId from {categorySelection} where ParentId in ({queryIn})");

				var recordsToRemove = new List<string>();

				var articleCategorySelectMap = new Dictionary<string, Dictionary<string, HashSet<string>>>();

				foreach (sObject obj in result)
				{
					string id = null;
					string group = null;
					string category = null;
					string article = null;

					foreach (XmlElement x in obj.Any)
					{
						string name = x.Name;
						if (name.StartsWith("sf:"))
						{
							name = name.Substring("sf:".Length);
							string value = x.InnerText;

							// Determine if the element needs pruned
							if (name == "Id")
							{
								id = value;
							}
							else if (name == "DataCategoryGroupName")
							{
								group = value;
							}
							else if (name == "DataCategoryName")
							{
								category = value;
							}
							else if (name == "ParentId")
							{
								article = value;
							}
						}
					}

					// Rows lacking any of the four fields are left out of both the bookkeeping and
					// the pruning.
					if (id != null && article != null && group != null && category != null)
					{
						Dictionary<string, HashSet<string>> groupCategoryMap;
						if (!articleCategorySelectMap.TryGetValue(article, out groupCategoryMap))
						{
							articleCategorySelectMap[article] = groupCategoryMap = new Dictionary<string, HashSet<string>>();
						}

						HashSet<string> categoriesInGroup;
						if (!groupCategoryMap.TryGetValue(group, out categoriesInGroup))
						{
							groupCategoryMap[group] = categoriesInGroup = new HashSet<string>();
						}

						categoriesInGroup.Add(category);

						// With pruning on, a selection is removed unless the article's desired map
						// lists its group and category; an article with no desired map loses all
						// its selections.
						if (PruneCategories)
						{
							Dictionary<string, List<string>> desiredGroupCategoryMap;
							List<string> desiredCategoriesInGroup;
							if (!TocDefinedCategories.TryGetValue(article, out desiredGroupCategoryMap) ||
								!desiredGroupCategoryMap.TryGetValue(group, out desiredCategoriesInGroup) ||
								!desiredCategoriesInGroup.Contains(category))
							{
								recordsToRemove.Add(id);
							}
						}
					}
				}

				var add = new List<Dictionary<string, string>>();

				// Only absent desired categories are added: all of a group's categories when the
				// article has no selection in that group, otherwise just the missing ones.
				for (int i = offset; i < nextOffset; i++)
				{
					string id = ids[i];

					Dictionary<string, List<string>> desiredGroupCategoryMap;
					if (TocDefinedCategories.TryGetValue(id, out desiredGroupCategoryMap))
					{
						bool foundArticle = true;
						Dictionary<string, HashSet<string>> groupCategoryMap;
						if (!articleCategorySelectMap.TryGetValue(id, out groupCategoryMap))
						{
							foundArticle = false;
						}

						foreach (KeyValuePair<string, List<string>> categoryMapping in desiredGroupCategoryMap)
						{
							string group = categoryMapping.Key;
							List<string> desiredCategories = categoryMapping.Value;
							HashSet<string> categoriesInGroup = null;
							// When the article has no selections in this group, every desired
							// category in the group is added. Each group is checked on its own.
							bool foundGroup = foundArticle && groupCategoryMap.TryGetValue(group, out categoriesInGroup);
							foreach (string category in desiredCategories)
							{
								if (!foundGroup || !categoriesInGroup.Contains(category))
								{
									add.Add(new Dictionary<string, string>() { { "DataCategoryGroupName", group }, { "DataCategoryName", category }, { "ParentId", id } });
								}
							}
						}
					}
				}

				if (recordsToRemove.Count > 0)
				{
					Publisher.ExecContext.LogOutput(S.Get(129, "Deleting old category associations."));
					
					int count = recordsToRemove.Count;
					// Deletes go out in chunks of 200 ids, and the buffer shrinks for the last
					// chunk: 450 ids are sent as 200, 200 and 50.
					string[] requestIds = new string[count > 200 ? 200 : count];
					for (int i = 0; i < count; i += 200)
					{
						if (i + requestIds.Length > count)
						{
							Array.Resize(ref requestIds, count - i);
						}

						recordsToRemove.CopyTo(i, requestIds, 0, requestIds.Length);
						await Client.PartnerClient.DeleteAsync(requestIds);
					}
				}

				if (add.Count > 0)
				{
					Publisher.ExecContext.LogOutput(S.Get(130, "Creating new category associations."));
					
					// Each new selection is created with its own request.
					foreach (Dictionary<string, string> request in add)
					{
						await Client.CreateObjectAsync<Dictionary<string, object>, Dictionary<string, string>>(categorySelection, request);
					}
				}

				// Equal to nextOffset except after the last batch, where the loop then ends.
				offset += batchSize;
			}

			Publisher.ExecContext.LogOutput(S.Get(131, "Completed synchronizing categories."));
		}

		/// <summary>
		/// Transfers the file.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="target">The target.</param>
		/// <returns></returns>
		public override Task<Exception> UploadFileAsync(IUrl source, IUrl target)
		{
			// target is ignored; the source is queued like any other upload.
			return UploadFileAsync(source);
		}

		/// <summary>
		/// Uploads the publish log zip as a new ContentVersion titled with its unique name. If a
		/// latest version with that title exists and its document's ParentId equals AssetLibrary,
		/// the new version joins that document; otherwise the old document is deleted, and the new
		/// one is placed in the library only when the user has edit access there. Any failure
		/// becomes one generic exception.
		/// </summary>
		public override async Task UploadLogFileAsync()
		{
			if (Publisher.UploadLogFile)
            {
                try
				{
					// Load data
					IUrl file = Publisher.ZipFile;
					string title = GetUniqueName(file);
					string soql = $"select Id, ContentDocumentId from ContentVersion where Title = '{EscapeSoqlLiteral(title)}' and IsLatest = true";
					QueryResult result = await Client.PartnerClient.QueryAsync(soql);

					// Create request object
					Dictionary<string, object> newContentVersionRequest = new Dictionary<string, object>();
					newContentVersionRequest["Title"] = title;
					newContentVersionRequest["VersionData"] = Convert.ToBase64String(FileSystem.Shared.ReadBytesFromDisk(file));
					newContentVersionRequest["PathOnClient"] = file.ToFileSystemPath();

					// Null when no latest version with this title exists.
					var object1 = result.records?.FirstOrDefault()?.Any;

					bool isNewDocument = object1 == null;

					// If the file has already uploaded before, check that is stored in the same asset library.
					if (!isNewDocument)
					{
						// Any[1] is ContentDocumentId, following the select order.
						string contentDocumentId = object1[1].InnerText;

						string assetLibraryQuery = $"select Id, ParentId from ContentDocument where Id = '{EscapeSoqlLiteral(contentDocumentId)}'";

						var pid = (await Client.PartnerClient.QueryAsync(assetLibraryQuery)).records?.FirstOrDefault()?.Any[1]?.InnerText;

						// Delete the old item if it is not in the same asset library as the new one.
						if (pid != AssetLibrary)
						{
							await Client.PartnerClient.DeleteAsync(new string[] { contentDocumentId });
							isNewDocument = true;
						}
						else
						{
							newContentVersionRequest["ContentDocumentId"] = contentDocumentId;
						}
					}

					// Need to set asset library for uploading a new file
					bool hasLibraryId = !string.IsNullOrEmpty(AssetLibrary);
					if (hasLibraryId && isNewDocument)
					{
						GetUserInfoResult userInfoResult = await Client.PartnerClient.GetUserInfoAsync();
						string hasWriteAccessQuery = $"select RecordId, HasEditAccess from UserRecordAccess where UserId = '{EscapeSoqlLiteral(userInfoResult.userId)}' and RecordId = '{EscapeSoqlLiteral(AssetLibrary)}'";
						string hasWriteAccess = (await Client.PartnerClient.QueryAsync(hasWriteAccessQuery))
											.records?.FirstOrDefault()?.Any[1]?.InnerText ?? "false";

						// Confirm edit permission before assigning a library id.
						if (Convert.ToBoolean(hasWriteAccess))
						{
							newContentVersionRequest["FirstPublishLocationId"] = AssetLibrary;
						}
						else
						{
							// editing permissions on this library are needed otherwise the file is published in this library (private)
							LogWarning(S.Get(113, "You do not have edit permission for the asset library. The publish log file will be unavailable to other users."), 140010);
						}
					}
					else if (!hasLibraryId)
					{
						LogWarning(S.Get(114, "You have not selected an asset library. The publish log file will be unavailable to other users."), 140011);
					}

					// Perform upsert.
					var createContentVersionResult = await Client.CreateObjectAsync<Dictionary<string, object>, Dictionary<string, object>>("ContentVersion", newContentVersionRequest);
				}
				catch (Exception)
				{
					throw new Exception(S.Get(35, "Failed to upload log file.  Verify you have permissions to upload/modify CRM content."));
				}
            }
		}
		#endregion

		#region Abstract Overrides

		/// <summary>
		/// Restores a mapping from the log attribute only when the id is among the versions loaded
		/// at initialization, so ids of deleted or inactive-language articles are dropped.
		/// </summary>
		public override void ProcessLogEntry(string file, XmlNode node)
		{
			string id = node.GetAttributeString(smIdAttribute, string.Empty);

			if (!string.IsNullOrEmpty(id) && All.ContainsKey(id))
			{
                Mappings[new Url(file)] = id;
            }
        }

        /// <summary>
        /// Attribute names in publish log entries: written by SetFileUploadStatus, read by
        /// ProcessLogEntry and RequiresReupload.
        /// </summary>
        static string smIdAttribute = "i";
        static string smArticleTypeAttribute = "at";
        static string smRichTextFieldAttribute = "rtf";
		static string smRecordTypeAttribute = "rt";

		/// <summary>
		/// Only mapped files get attributes; storing the article type, rich text field and record
		/// type lets RequiresReupload notice when any of them changes.
		/// </summary>
		public override void SetFileUploadStatus(XmlNode node, IUrl rel)
		{
			if (Mappings.ContainsKey(rel))
			{
				node.SetAttribute(smIdAttribute, Mappings[rel]);

				// Also identify the type of article this is and which target field the content went into.
				node.SetAttribute(smArticleTypeAttribute, ArticleType);
				node.SetAttribute(smRichTextFieldAttribute, RichTextField);
				node.SetAttribute(smRecordTypeAttribute, RecordTypeId);
			}
		}

		/// <summary>
		/// Determines if the file needs to be re-uploaded. Used during the next incremental build process.
		/// </summary>
		public override bool RequiresReupload(Url fullPath, XmlNode logEntryNode)
		{
			// A change in type, field or record type forces a re-upload even when the file is
			// unchanged; a missing attribute reads as null and so differs from any set value.
			string type = logEntryNode.GetAttributeString(smArticleTypeAttribute, null);
			string field = logEntryNode.GetAttributeString(smRichTextFieldAttribute, null);
			string recordType = logEntryNode.GetAttributeString(smRecordTypeAttribute, null);

			return type != ArticleType ||
					field != RichTextField ||
					recordType != RecordTypeId ||
					base.RequiresReupload(fullPath, logEntryNode);
		}
		#endregion

		#region Accessors
		/// <summary>
		/// Files are uploaded only if they do not match any of the exclusion file patterns and
		/// are recognized as .htm, .html or .xhtml files.
		/// </summary>
		/// <param name="file">The file to test.</param>
		/// <returns>true if the file will be uploaded</returns>
		public override bool Accepts(IUrl file)
		{
            // Exclusions are checked first; after that only htm, html and xhtml files are
            // accepted.
            foreach (string exclusion in Exclusions)
			{
				Regex re = exclusion.GetRegexFromWildcard(false);
				if (re.IsMatch(file.GetFileNameAndExtension()) || re.IsMatch(file.ToFileSystemPath()))
				{
					return false;
				}
			}

			// Determine file types we care about
			if (new string[] { "htm", "html", "xhtml" }.Contains(file.Extension))
			{
				// If this is the trial version, stop uploading after reaching the file count
				if (PluginLicenseController.InTrial)
				{
					// In trial mode the counter is incremented on every such check and only values
					// 0 to 9 pass, so just the first ten matching files are accepted.
					return PluginLicenseController.InTrial && UploadFileCount++ < 10;
				}

				return true;
			}

			return false;
		}
		#endregion

		#region Publish Methods
		/// <summary>
		/// Posts the process and upload files.
		/// </summary>
		public override async Task PostProcessAndUploadFilesAsync()
        {
			// Performs the queued upload: checks settings, drops stale mappings and loads default
			// categories. Then, for each non-empty phase, it creates placeholders and uploads, and
			// at the end it synchronizes categories and can publish. A missing rich text field
			// defaults to the article type's first rich text field.
			if (string.IsNullOrEmpty(ArticleType))
			{
				throw new Exception(S.Get(72, "Please select a valid Article Type in order to publish."));
			}

			if (string.IsNullOrEmpty(RichTextField))
            {
				// Obtain a default rich text field if none is given.
				RichTextField = await GetDefaultRichTextFieldAsync(ArticleType);

				if(string.IsNullOrEmpty(RichTextField))
                {
					throw new Exception(S.Get(115, "Please select a valid Rich Text Field in order to publish."));
				}
				LogWarning(string.Format(S.Get(107, "Rich Text Field not set, defaulting to '{0}'"), RichTextField), 140012);
            }


			// Ids not loaded at initialization belong to articles that no longer exist or are in
			// inactive languages, so those files are treated as new.
			var toUnlink = new List<IUrl>(Mappings.Where(item => !All.ContainsKey(item.Value)).Select(item => item.Key));

			foreach (IUrl url in toUnlink)
			{
				Mappings.Remove(url);
			}

			await LoadCategoriesFromSettingsAsync();

			// Phases run in order, so primary articles are mapped before translations and second
			// passes look them up.
			foreach (UrlList phase in Phases)
			{
				if(phase.Count == 0)
				{
					continue;
				}

				bool translationsPhase = false;
				if (phase == Phases[0])
				{
					Publisher.ExecContext.LogOutput(S.Get(132, "Starting to create placeholders."));
					FileProcessingLogger fileLogger = new FileProcessingLogger(Publisher.ExecContext, S.Get(133, "create"));

					// Reset draft flags on modified files to support incremental updates
					foreach (IUrl file in phase)
					{
						Url rel = file.ToRelative(Publisher.SourceFolder);

						// If the file is already stored as a different article type, delete the existing file.
						KnowledgeArticleVersion kav = FindArticleVersion(rel);
						// An article stored under another type is deleted whole, by ArticleId, and
						// its mapping cleared, so the file is created again under the current
						// type.
						if (kav != null && kav.ArticleType != ArticleType)
						{
							await Client.PartnerClient.DeleteAsync(new string[] { kav.ArticleId });

							// Clear the Mapping, otherwise the article won't upload
							if (Mappings.ContainsKey(rel))
							{
								Mappings.Remove(rel);
							}
						}

						// If the file is published, we need to create a draft in order to update it.
						if (Mappings.TryGetValue(rel, out string id) && !Draft.ContainsKey(id))
						{
							// Any mapped version not yet a draft gets a new draft from its
							// KnowledgeArticleId; AddDraftVersion records it in All and Draft and
							// remaps the file. A draft without an id stops the whole publish.
							Dictionary<string, object> article =
								await Client.GetObjectAsync<Dictionary<string, object>>(ArticleType, Mappings[rel]);

							fileLogger.Log(rel);
							Article version =
								await Client.NewArticleVersionAsync(
									article["KnowledgeArticleId"].ToString());

							if (version?.Id == null)
							{
								throw new Exception(
									string.Format(S.Get(50, "Could not create draft version of '{0}:{1}'."), Mappings[rel], rel));
							}

							AddDraftVersion(rel, version.Id, ArticleType);
						}
					}
					Publisher.ExecContext.LogOutput(S.Get(134, "Completed creating placeholders."));
				}


				// Runs only in localized projects with at least one mapping; the query maps each
				// mapped version id to its KnowledgeArticleId.
				if (phase == Phases[1] && Localized && Mappings.Values.Any())
				{
					translationsPhase = true;
					Publisher.ExecContext.LogOutput(S.Get(135, "Starting to create translation placeholders."));
					FileProcessingLogger fileLogger = new FileProcessingLogger(Publisher.ExecContext, S.Get(136, "create"));
					var articleIdResults =
						await GetAllRecords($"select Id, KnowledgeArticleId from {ArticleType} where Id in ({Mappings.Values.ToInQuery()})");

					var idToArticleId = new Dictionary<string, string>();
					foreach (var sobj in articleIdResults)
					{
						idToArticleId[sobj.Any[0].InnerText] = sobj.Any[1].InnerText;
					}

					// Add new translation versions for updated files
					foreach (var file in phase)
					{
						Url rel = file.ToRelative(Publisher.SourceFolder);
						Url primPath = GetPrimaryLanguageUrl(rel);

						// Called for its side effect: a version found by id or URL name updates
						// Mappings[rel].
						FindArticleVersion(rel);
						if (!Mappings.ContainsKey(rel) || !Draft.ContainsKey(Mappings[rel]))
						{
							// A translation is submitted only when the primary counterpart is
							// mapped and the language is active and differs from the target
							// locale; the new translation's version id becomes the mapping, and
							// failures are logged per file without stopping the phase.
							string lang = GetLanguage(file, TargetLocale);

							// prim path is null only if this file doesn't match the rule that translated files are copies of primary with language dir prepended.
							if (primPath != null && Mappings.ContainsKey(primPath) && SupportedLanguages.Contains(lang) && lang != ToSalesforceLocale(TargetLocale))
							{
								string articleId = idToArticleId[Mappings[primPath]];

								try
								{
									fileLogger.Log(rel);
									TranslationData translation = await Client.SubmitTranslationAsync(articleId, lang);
									Mappings[rel] = translation.ArticleVersionId;
								}
								catch(Exception ex)
								{
									Publisher.ExecContext.LogException($"Unable to create translation '{rel}': {ex.Message}");
								}
							}
						}
					}

					Publisher.ExecContext.LogOutput(S.Get(137, "Completed creating translation placeholders."));
				}

				// Archives are rebuilt from scratch for each phase, so each bulk job holds only
				// that phase's files.
				if (OptimizeUpload)
				{
					UpsertArchives.Clear();
					FilesAddedToArchives.Clear();
					ArchivePaths.Clear();
					foreach (IUrl item in phase)
					{
						ArchiveFile(item);
					}

					await OptimizedUploadAsync();
				}
				else
				{
					Publisher.ExecContext.LogOutput(translationsPhase ? S.Get(138, "Starting to upload translations.") : S.Get(139, "Starting to upload articles."));
					await NonOptimizedUploadAsync(phase);
					Publisher.ExecContext.LogOutput(translationsPhase ? S.Get(140, "Completed uploading translations.") : S.Get(141, "Completed uploading articles."));
				}
			}

			// Mappings are split by language: primary articles get category synchronization and
			// PublishArticleAsync, while translations are only marked complete.
			List<(string, IUrl)> articleIds = new List<(string, IUrl)>();
			List<(string, IUrl)> translationIds = new List<(string, IUrl)>();
			foreach(var item in Mappings)
			{
				IUrl rel = item.Key;
				string id = item.Value;
				if(!Localized || IsMainLanguage(rel.ToAbsolute(Publisher.SourceFolder)))
				{
					articleIds.Add((id, rel));
				}
				else
				{
					translationIds.Add((id, rel));
				}
			}

			string[] ids = new string[articleIds.Count];
			for(int i = 0; i < ids.Length; i++)
			{
				ids[i] = articleIds[i].Item1;
			}

			await UpdateCategoriesAsync(ids);

			Publisher.ExecContext.IncProgress(1);

			// post process files individually.  Make previews logged work.
			if (PublishAfterUpload)
			{
				Publisher.ExecContext.LogOutput(S.Get(142, "Starting to publish articles."));
				foreach (var (id, rel) in articleIds)
				{
					try
					{
						Dictionary<string, object> result = await Client.GetArticleVersionAsync(id);

						// Versions already Online are skipped; a missing status counts as not
						// published.
						if (result["publishStatus"] == null ||
							result["publishStatus"].ToString().GetEnum<PublishStatus>() != PublishStatus.Online)
						{
							Publisher.ExecContext.LogOutput(string.Format(S.Get(122, "publish: {0}"), rel));
							await Client.PublishArticleAsync(id);
						}
					}
					catch (Exception ex)
					{
						Publisher.ExecContext.LogException(string.Format(S.Get(108, "Unable to publish article: {0}"), ex.Message));
					}
				}

				// A translation is published by setting its completion status; errors are logged
				// per item.
				foreach (var (id, rel) in translationIds)
				{
					try
					{
						var result = await Client.GetTranslationAsync(id);

						if (result["publishStatus"] == null ||
							result["publishStatus"].ToString().GetEnum<PublishStatus>() != PublishStatus.Online)
						{
							Publisher.ExecContext.LogOutput(string.Format(S.Get(123, "publish: {0}"), rel));
							await Client.SetTranslationCompletionStatusAsync(id, true);
						}
                    }
                    catch (Exception ex)
                    {
                        Publisher.ExecContext.LogException(string.Format(S.Get(109, "Unable to publish translation: {0}"), ex.Message));
                    }
				}

				Publisher.ExecContext.LogOutput(S.Get(143, "Completed publishing of articles."));
			}
		}

		/// <summary>
		/// Sends the files one after another, logging each relative path before its transfer;
		/// TransferFileAsync records errors instead of throwing them.
		/// </summary>
		public async Task NonOptimizedUploadAsync(UrlList urls)
		{
			FileProcessingLogger fileLogger = new FileProcessingLogger(Publisher.ExecContext, S.Get(144, "upload"));

			// Perform an atomic non-optimized upload
			foreach (Url url in urls)
			{
				fileLogger.Log(url.ToRelative(Publisher.SourceFolder));
				await TransferFileAsync(url);
			}
		}

		/// <summary>
		/// Logs "prefix 'name'" for each file, and prints a folder line only when the folder
		/// differs from the previous file's, so consecutive files from one folder share one
		/// heading.
		/// </summary>
		private class FileProcessingLogger
		{
			private readonly ExecContext _execContext;
			private readonly string _prefix;
			private string _currentFolder;

			public FileProcessingLogger(ExecContext execContext, string prefix)
			{
				_execContext = execContext;
				_prefix = prefix;
			}

			public void Log(IUrl url)
			{
				string folder = url.ToFolderPath();
				string fileName = url.Name;

				if (folder != _currentFolder)
				{
					_currentFolder = folder;
					_execContext.LogOutput(_currentFolder + "/");
				}

				_execContext.LogOutput($"{_prefix} '{fileName}'");
			}
		}

		/// <summary>
		/// Uploads the file.
		/// </summary>
		/// <returns></returns>
		public async Task OptimizedUploadAsync()
		{
			// Posts the current UpsertArchives as batches of one bulk upsert job keyed on Id,
			// waits until no batch is queued or in progress, and maps each successful result back
			// to its file by position. Files an archive ejected are then sent through composite
			// REST requests. Progress advances in steps out of five.
			var apiurl = new Uri(Client.Identity.Urls.Rest).Host;
			var accessToken = Client.Token;
			Publisher.ExecContext.SetProgress(1, 5);

			if (string.IsNullOrEmpty(ArticleType))
			{
				throw new Exception(S.Get(37, "Article type is required for upload.  Only articles with rich text fields are acceptable."));
			}

			UpdateMappings target = new UpdateMappings();
			target.Types = new List<UpdateMapType>();
			UpdateMapType item = new UpdateMapType()
			{
				Name = ArticleType,
				Mappings = new List<UpdateMapTypeItem>()
			};
			target.Types.Add(item);

			// Create the bulk job
			BulkJobInfo jobInfo = await Client.CreateBulkJobAsync(ArticleType, OperationEnum.Upsert, ContentType.ZippedJson, "Id");

			List<BulkBatchInfo> batchInfos = new List<BulkBatchInfo>();
			List<IUrl> batchArchivePaths = new List<IUrl>();

			// post the input files as batches of zip archives to the job
			Dictionary<IUrl, UrlList> archived = new Dictionary<IUrl, UrlList>();
			Dictionary<IUrl, Dictionary<string, object>> ejections = new Dictionary<IUrl, Dictionary<string, object>>();
			Publisher.ExecContext.IncProgress(1);

			for (int i = 0; i < UpsertArchives.Count; ++i)
			{
				Publisher.ExecContext.LogOutput(string.Format(S.Get(124, "Adding files to the archive '{0}'."), ArchivePaths[i]));
				UpsertArchives[i].ExecContext = new ExecContext(Publisher.ExecContext);
				// Ejections and RecordsInserted are read only after Close.
				UpsertArchives[i].Close();

				// Sort the overall urls that have been collected by what has actually been processed by the archive.
				// Files that are ejected should be processed differently.
				archived[ArchivePaths[i]] = new UrlList(FilesAddedToArchives[ArchivePaths[i]]);

				// Ejected files are taken out of the archive's list so that the remaining order
				// lines up with the bulk results.
				foreach (Dictionary<string, object> ejection in UpsertArchives[i].EjectionMapList)
				{
					Url url = new Url(ejection["Path"].ToString());
					archived[ArchivePaths[i]].Remove(url.ToUrl());
					ejections[url.ToUrl()] = ejection;
				}

				// Archives with no zip or no records get no batch; batchArchivePaths records which
				// archive each batch came from.
				if (ArchivePaths[i].DoesFileExist() && UpsertArchives[i].RecordsInserted > 0)
				{
					Publisher.ExecContext.LogOutput(String.Format(S.Get(53, "Creating bulk batch for '{0}'."), ArchivePaths[i]));
					BulkBatchInfo batchInfo = await Client.CreateBulkBatchAsync(jobInfo.Id, FileSystem.Shared.ReadBytesFromDisk(ArchivePaths[i]), ContentType.ZippedJson);
					batchInfos.Add(batchInfo);
					batchArchivePaths.Add(ArchivePaths[i]);
				}
			}

			// wait for the job to complete
			jobInfo = await Client.GetBulkJobInfoAsync(jobInfo.Id);

			while (jobInfo.NumberOfBatchesQueued > 0 ||
				   jobInfo.NumberOfBatchesInProgress > 0)
			{
				Publisher.ExecContext.LogOutput(S.Get(54, "Polling for job completion."));
				// Waits one second between job status checks.
				await Task.Delay(1000);
				jobInfo = await Client.GetBulkJobInfoAsync(jobInfo.Id);
			}

			// For all completed batches, gather the results and transfer the mappings
			int batch = 0;
			foreach (BulkBatchInfo batchInfo in batchInfos)
			{
				List<BulkBatchResult> results = await Client.GetBulkBatchResultAsync(jobInfo.Id, batchInfo.Id);
				// Batch results are tied to files by position. batchInfos only gets an entry for
				// archives that have records, so each batch is matched to the archive it was
				// created from.
				UrlList urls = archived[batchArchivePaths[batch++]];

				// The n-th result belongs to the n-th non-ejected file: for files a, b, c with b
				// ejected, the results map to a and c.
				int archiveId = 0;

				foreach (BulkBatchResult result in results)
				{
					Url url = new Url(urls[archiveId]);
					IUrl rel = url.ToRelative(Publisher.SourceFolder);
					
					if (!result.Success)
					{
						// Each error overwrites the previous one, so the file keeps the last error
						// of its result.
						foreach (RestError error in result.Errors)
						{
							Exception e = new Exception(error.ErrorCode == null ? $"{error.Message}" : $"{error.ErrorCode} : {error.Message}");
							PostProcessingStatus[url] = e;
						}
					}
					else
					{
						Mappings[rel] = result.Id;
						PostProcessingStatus[url] = null;
					}

					// Shift along by 1
					++archiveId;
				}
			}
			Publisher.ExecContext.LogOutput(S.Get(145, "Completed uploading archives."));
			Publisher.ExecContext.IncProgress(1);

			// Transfer ejections to single upsert requests
			Publisher.ExecContext.LogOutput(S.Get(55, "Collecting oversized items for non-bulk batch request."));
			IUrl[] ejectionKeys = ejections.Keys.ToArray();
			Publisher.ExecContext.SetProgress2(0, ejectionKeys.Length);
			FileProcessingLogger fileLogger = new FileProcessingLogger(Publisher.ExecContext, S.Get(146, "add"));

			// Break the request into groups of 25
			int maxSubRequest = 25;
			// Ejections go in composite requests of at most 25, and the loop runs Length / 25 + 1
			// times: 50 ejections give passes of 25, 25 and an empty third pass that the Count
			// check skips.
			for (int i = 0; i < (ejectionKeys.Length / maxSubRequest) + 1; ++i)
			{
				List<MultiRecordBatchRequestItem> batchItems = new List<MultiRecordBatchRequestItem>();
				for (int j = 0; j < maxSubRequest && ((i * maxSubRequest) + j) < ejectionKeys.Length; ++j)
				{
					IUrl ejectionKey = ejectionKeys[(i * maxSubRequest) + j];
					Dictionary<string, object> urlToProps = ejections[ejectionKey];

					IUrl rel = new Url(urlToProps["Path"].ToString()).ToRelative(SourceFolder);
					// The rich text field is the first key that is not one of the standard names
					// listed here.
					string richTextField = urlToProps.Keys.Where(key => !new String[]{ "Title", "UrlName", "Path", "Summary", "Id", "IsVisibleInPkb", "IsVisibleInCsp", "IsVisibleInPrm" }.Contains(key)).First();
					String[] keys = {"Title", "UrlName", "Summary", "Language", "RecordTypeId", "IsVisibleInPkb", "IsVisibleInCsp", "IsVisibleInPrm", richTextField};
					Dictionary<string, object> value = new Dictionary<string, object>();

					foreach(string k in keys)
					{
						if (urlToProps.ContainsKey(k))
						{
							value[k] = urlToProps[k];
						}
					}

					fileLogger.Log(rel);
					// Items with an Id update the existing record with PATCH; the others are
					// created with POST.
					batchItems.Add(new MultiRecordBatchRequestItem
					{
						Id = urlToProps.ContainsKey("Id") ? urlToProps["Id"].ToString() : null,
						Method = !urlToProps.ContainsKey("Id") ? MultiRecordBatchRequestMethod.POST : MultiRecordBatchRequestMethod.PATCH,
						ObjectName = ArticleType,
						RichInput = value
					});
					Publisher.ExecContext.IncProgress2(1);
				}
			
				if(batchItems.Count > 0)
				{
					MultiRecordBatchRequest request = new MultiRecordBatchRequest() { BatchRequests = batchItems };

					try
					{
						MultiRecordBatchResponse<Dictionary<string, string>> response = await Client.RequestBatchAsync(request);

						int responseIndex = 0;
						// Results are matched to ejections by position within this group of 25.
						foreach (var result in response.Results)
						{
							int ejectionIndex = (i * maxSubRequest) + (responseIndex++);
							IUrl ejectionUrl = new Url(ejections[ejectionKeys[ejectionIndex]]["Path"].ToString());
							IUrl rel = ejectionUrl.ToRelative(Publisher.SourceFolder);

							if (result.Result != null)
							{
								if (result.Result.ContainsKey("id"))
								{
									Mappings[rel] = result.Result["id"].ToString();
								}

								PostProcessingStatus[ejectionUrl] = null;
							}
							else
							{
								PostProcessingStatus[ejectionUrl] = null;
							}

						}
					}
					catch(DecodeException ex)
                    {
                        // When the normal response cannot be decoded, the payload is decoded again
                        // with each result as a list of dictionaries, and each result's status is
                        // checked on its own.
                        MultiRecordBatchResponse<List<Dictionary<string, string>>> failResponse = Codecs.Json.Decode<MultiRecordBatchResponse<List<Dictionary<string, string>>>>(ex.Payload);
						int responseIndex = 0;
						foreach (var result in failResponse.Results)
						{
							int ejectionIndex = (i * maxSubRequest) + (responseIndex++);
							IUrl ejectionUrl = new Url(ejections[ejectionKeys[ejectionIndex]]["Path"].ToString());
							IUrl rel = ejectionUrl.ToRelative(Publisher.SourceFolder);

							// Any status other than 200, 201, 202 or 204 is a failure; an
							// errorCode and message pair goes through ProcessUploadError, and
							// otherwise a generic message is recorded.
							if (result.StatusCode != System.Net.HttpStatusCode.NoContent &&
								result.StatusCode != System.Net.HttpStatusCode.Accepted &&
								result.StatusCode != System.Net.HttpStatusCode.Created &&
								result.StatusCode != System.Net.HttpStatusCode.OK)
							{
								if (result.Result[0].ContainsKey("errorCode") && result.Result[0].ContainsKey("message"))
								{
									string error = result.Result[0]["errorCode"] + " : " + result.Result[0]["message"];
									ProcessUploadError(ejectionUrl, error);
								}
								else
								{
									Publisher.ExecContext.LogOutput(string.Format(S.Get(57, "Could not upload '{0}'."), rel));
									PostProcessingStatus[ejectionUrl] = new Exception(string.Format(S.Get(57, "Could not upload '{0}'."), rel));
								}
							}
							else if (result.Result != null)
							{
								if (result.Result[0].ContainsKey("id"))
								{
									Mappings[rel] = result.Result[0]["id"].ToString();
								}

								PostProcessingStatus[ejectionUrl] = null;
							}
							else
							{
								PostProcessingStatus[ejectionUrl] = null;
							}
						}
					}
				}
			}

			Publisher.ExecContext.IncProgress(1);
			Publisher.ExecContext.LogOutput(S.Get(147, "Completed uploading oversized items."));
		}
		#endregion

		#region Publish Subroutines
		/// <summary>
		/// Loads the categories from settings.  
		/// Java-esque format:
		/// 
		/// GroupName0:CategoryName00,GroupName1:CategoryName10,GroupName1:CategoryName11
		/// </summary>
		private async Task LoadCategoriesFromSettingsAsync()
        {
			// Builds DefaultCategories from the Categories setting, checked against the
			// organization's groups by unique name. "Products:Widgets,Regions:Europe" gives
			// Products with Widgets and Regions with Europe; unknown groups or categories are
			// skipped with a warning.
			Dictionary<string, List<string>> res = new Dictionary<string, List<string>>();
			List<CategoryGroup> groups = await GetDataCategoriesAsync();

			// Create a structure of group to category names
			Dictionary<string, HashSet<string>> groupToCategoryNames = new Dictionary<string, HashSet<string>>();
			foreach (CategoryGroup group in groups)
			{
				HashSet<string> categoryNames = new HashSet<string>();
				// Unique names of the nodes under the group, used to check the setting.
				foreach (Category category in group.Categories)
				{
					categoryNames.Add(category.FullName);
				}
				groupToCategoryNames[group.FullName] = categoryNames;
			}

			// Parse the category settings
			string[] categoryDescriptions = CategoriesSetting.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
			foreach (var categoryDescription in categoryDescriptions)
			{
				string[] parts = categoryDescription.Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
				string categoryGroupName = parts[0];
				string categoryName = parts[1];
				
				// Verify the group exists
				HashSet<string> categories;
				if (!groupToCategoryNames.TryGetValue(categoryGroupName, out categories))
				{
					LogWarning(string.Format(S.Get(110, "Category group '{0}' is no longer available and will not be assigned to articles."), categoryGroupName), 140009);
					continue;
				}

				// Verify the category is available in the group
				if (!categories.Contains(categoryName))
				{
					LogWarning(string.Format(S.Get(125, "Category '{0}' is no longer available in the category group '{1}' and will not be assigned to articles."), categoryName, categoryGroupName), 140014);
					continue;
				}

				// Add the category to the result
				List<string> categoryList;
				if (!res.TryGetValue(categoryGroupName, out categoryList))
				{
					res[categoryGroupName] = categoryList = new List<string>();
				}
				
				categoryList.Add(categoryName);
			}

			// Set the default categories
			DefaultCategories = res;
		}


		/// <summary>
		/// Gets the articles.
		/// </summary>
		/// <returns></returns>
		public async Task<List<ArticleSelector>> GetArticlesAsync()
		{
			// Lists article types, meaning objects ending in __kav, that have at least one rich
			// text area field, describing each type separately; FullName is the API name and Name
			// the label.
			List<ArticleSelector> articles = new List<ArticleSelector>();

			List<DescribeGlobalSObjectResult> objects = new List<DescribeGlobalSObjectResult>
				(((await Client.PartnerClient.DescribeGlobalAsync()).sobjects)
					.Where(dgr => dgr.name.EndsWith("__kav")));

			foreach (DescribeGlobalSObjectResult dgr in objects)
			{
				DescribeSObjectResult dtr = await Client.PartnerClient.DescribeSObjectAsync(dgr.name);

				bool usable = false;
				List<string> options = new List<string>();
				foreach (Field field in dtr.fields)
				{
					if (field.type == fieldType.textarea && field.extraTypeInfo == "richtextarea" && !usable)
					{
						articles.Add(new ArticleSelector() { FullName = dtr.name, Name = dtr.label });
						break;
					}
				}
			}
			return articles;
		}

		/// <summary>
		/// Gets the data categories.
		/// </summary>
		/// <returns></returns>
		public async Task<List<CategoryGroup>> GetDataCategoriesAsync()
		{
			// Describes the category groups for KnowledgeArticleVersion and then their structures
			// in one call; structures are paired with groups by position, and each pair becomes a
			// CategoryGroup with the current CategoryComparator. A null reply gives an empty list.
			List<CategoryGroup> dataCategories = new List<CategoryGroup>();

			DescribeDataCategoryGroupResult[] results = await Client.PartnerClient.DescribeDataCategoryGroupsAsync(new [] { "KnowledgeArticleVersion" });

			if(results != null)
            {
				DataCategoryGroupSobjectTypePair[] pairs = new DataCategoryGroupSobjectTypePair[results.Length];
				int ct = 0;
				foreach (DescribeDataCategoryGroupResult r in results)
				{
					pairs[ct++] = new DataCategoryGroupSobjectTypePair { dataCategoryGroupName = r.name, sobject = "KnowledgeArticleVersion" };
				}

				DescribeDataCategoryGroupStructureResult[] structs
					= await Client.PartnerClient.DescribeDataCategoryGroupStructuresAsync(pairs, false);

				ct = 0;
				foreach (DescribeDataCategoryGroupResult r in results)
				{
					DescribeDataCategoryGroupStructureResult s = structs[ct++];
					dataCategories.Add(CategoryGroup.Create(r, s, CategoryComparator));
				}
            }

			return dataCategories;
		}

		/// <summary>
		/// Gets the rich text fields.
		/// </summary>
		/// <param name="articleType">Type of the article.</param>
		/// <returns></returns>
		public async Task<string[][]> GetRichTextFieldsAsync(string articleType)
		{
			// Returns name and label pairs for each rich text area field;
			// GetDefaultRichTextFieldAsync takes the name of the first pair, or null.
			List<string[]> richTextFields = new List<string[]>();
			DescribeSObjectResult dtr = await Client.PartnerClient.DescribeSObjectAsync(articleType);
			
			foreach (Field field in dtr.fields)
			{
				if (field.type == fieldType.textarea && field.extraTypeInfo == "richtextarea")
				{
					richTextFields.Add(new [] { field.name, field.label });
				}
			}
			return richTextFields.ToArray();
		}

		public async Task<string> GetDefaultRichTextFieldAsync(string articleType)
		{
			var result = await GetRichTextFieldsAsync(articleType);
			return result?.FirstOrDefault()?.FirstOrDefault();
		}

		/// <summary>
		/// Gets the organization locale.
		/// </summary>
		/// <returns></returns>
		private async Task<string> GetOrganizationLocaleAsync()
		{
			// The organization's LanguageLocaleKey, or null when no row comes back.
			QueryResult result = await Client.PartnerClient.QueryAsync($"select LanguageLocaleKey from Organization");
			
			return result.records.Any() ? result.records[0].Any[0].InnerText : null;
		}

		/// <summary>
		/// Gets the knowledge languages.
		/// </summary>
		/// <returns></returns>
		public async Task<List<string>> GetKnowledgeLanguagesAsync()
		{
			// Only active knowledge languages are returned, by name.
			var languages = new List<string>();
			var settings = await Client.PartnerClient.DescribeKnowledgeSettingsAsync();
			foreach(var item in settings.languages)
            {
				if(item.active) languages.Add(item.name);
            }

			return languages;
		}

        /// <summary>
        /// Empty when no type is given or the type has no RecordTypeId field; otherwise the active
        /// record types for that type, as id and name.
        /// </summary>
        public async Task<List<RecordTypeSelector>> GetRecordTypesAsync(string articleType)
        {
			List<RecordTypeSelector> rts = new List<RecordTypeSelector>();

			if (articleType == null)
			{
				return rts;
			}

			bool hasRid = (await Client.PartnerClient.DescribeSObjectAsync(articleType))
				.fields.Where(item => item.name == "RecordTypeId").FirstOrDefault() != null;

			// Test to see if a record type is available
			if (!hasRid)
			{
				return rts;
			}

			List<sObject> records = await GetAllRecords($"select Id, Name from RecordType where SobjectType = '{EscapeSoqlLiteral(articleType)}' and IsActive = true");

			foreach(sObject rec in records)
			{
				rts.Add(new RecordTypeSelector() { Id = rec.Any[0].InnerText, Name = rec.Any[1].InnerText });
			}

			return rts;
		}

		/// <summary>
		/// Lists ContentWorkspace records as id and name, the choices for AssetLibrary.
		/// </summary>
		public async Task<List<LibrarySelector>> GetLibrariesAsync()
		{
			List<LibrarySelector> libraries = new List<LibrarySelector>();
			List<sObject> records = await GetAllRecords($"select Id, Name from ContentWorkspace");

			foreach (sObject rec in records)
			{
				libraries.Add(new LibrarySelector() { Id = rec.Any[0].InnerText, Name = rec.Any[1].InnerText });
			}

			return libraries;
		}
		#endregion

		#region Publish Utilities

		/// <summary>
		/// Resolves rel against the folder of CurrentUpload, which must already be set.
		/// </summary>
		public string GetAbsolutePath(string rel)
		{
			FileInfo url = new FileInfo(CurrentUpload.ToFileSystemPath());
			return Path.Combine(url.DirectoryName, rel);
		}

		/// <summary>
		/// A relative rel is first made absolute against CurrentUpload's folder and then made
		/// relative to src.
		/// </summary>
		public string GetRelativeFrom(string rel, IUrl src)
		{
			Url url = new Url(rel);
			if (url.IsRelative)
			{
				FileInfo cu = new FileInfo(CurrentUpload.ToFileSystemPath());
				url = new Url(Path.Combine(cu.DirectoryName, rel));
			}

			return url.ToRelative(src).ToString();
		}

		/// <summary>
		/// Gets the topic title.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <returns></returns>
		public TopicInfo GetTopicInfo(IUrl url)
		{
            // Caches by absolute URL, so relative and absolute forms of one topic share an entry.
            // The defaults passed to TopicInfoHelper.TryLoadTopicInfo are the file name as title,
            // DefaultSummary as description and an empty CSH id.
            var key = url.IsRelative ? url.ToAbsolute(SourceFolder) : url;

            if (!TopicInfoCache.TryGetValue(key, out TopicInfo info))
            {
                TopicInfo argInfo = new TopicInfo()
                {
					Title = url.GetFileName(),
					Description = DefaultSummary,
					CshId = string.Empty
                };
                info = TopicInfoHelper.TryLoadTopicInfo(key, argInfo);
                TopicInfoCache[key] = info;
            }
            return info;
		}

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <returns></returns>
        public string GetTitle(IUrl url)
		{
			return GetTopicInfo(url).Title;
		}

		public string GetDescription(IUrl url)
		{
			return GetTopicInfo(url).Description;
		}

		public string GetCshId(IUrl url)
		{
			return GetTopicInfo(url).CshId;
		}

		public List<StringList> GetTocPaths(IUrl url)
		{
			return GetTopicInfo(url).TocPaths;
		}

		/// <summary>
		/// Gets a value indicating whether the specified file is the primary file.
		/// </summary>
		/// <param name="abs">The absolute URL</param>
		/// <returns></returns>
		public bool IsMainLanguage(IUrl abs)
		{
			// Get Translation language
			string langCode = GetLanguage(abs, TargetLocale);
			// Files without their own language fall back to TargetLocale and so count as the main
			// language.
			return ToSalesforceLocale(TargetLocale).Equals(langCode);
		}

		/// <summary>
		/// Gets the language.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns></returns>
		public string GetLanguage(IUrl url, string defaultValue)
		{
			// The topic's own language, or defaultValue, converted to Salesforce form.
			string lang = GetTopicInfo(url).Language;
			if (String.IsNullOrEmpty(lang))
			{
				lang = defaultValue;
			}

			return ToSalesforceLocale(lang);
		}
		
		/// <summary>
		/// Convert non Salesforce language code to Salesforce language codes.
		/// </summary>
		/// <param name="languageCode"></param>
		/// <returns></returns>
		public static string ToSalesforceLocale(string languageCode)
		{
			// Uppercases the region after the first hyphen and turns that hyphen into an
			// underscore: "en-us" becomes "en_US", and codes without a hyphen are returned
			// unchanged.
			string hhctag = languageCode;

			// Perform any necessary transforms of locale code -> hhtag
			string region = hhctag.IndexOf("-") > -1 ? hhctag.Substring(hhctag.IndexOf("-")) : string.Empty;
			if (!string.IsNullOrEmpty(region))
			{
				string sfregion = region.ToUpper().Replace("-", "_");
				hhctag = hhctag.Replace(region, sfregion);
			}

			return hhctag;
		}
        /// <summary>
        /// Gets the name of the unique.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="alt">if set to <c>true</c> [alt].</param>
        /// <returns></returns>
        protected override string GetUniqueName(IUrl file, bool alt = false)
		{
			// With a DestinationId the name is "{file name}-{DestinationId}.{extension}", so logs
			// for different destinations get different titles; without one the base naming
			// applies.
			if (string.IsNullOrEmpty(DestinationId))
			{
				return base.GetUniqueName(file, alt);
			}

			return string.Format("{0}-{1}.{2}", file.GetFileName(), DestinationId, file.Extension);
		}

		/// <summary>
		/// Gets the URL name by converting an absolute URL to a relative path based upon the source folder
		/// </summary>
		/// <param name="absUrl">The abs URL.</param>
		/// <param name="title">The title.</param>
		/// <param name="factors">The factors.</param>
		/// <returns></returns>
		public string GetUrlNameByAbsoluteUrl(IUrl absUrl, string title, params string[] factors)
        {
			// absUrl is made relative to SourceFolder before the URL name is built.
			IUrl rel = new Url(GetRelativeFrom(absUrl.ToString(), SourceFolder));
			return GetUrlName(rel, title, factors);
        }

		/// <summary>
		/// Gets the destination URL.
		/// </summary>
		/// <param name="relUrl">The relative URL to the topic to create the url name from</param>
		/// <param name="title">The title.</param>
		/// <param name="factors">Factors for hashing to unique url.</param>
		/// <returns></returns>
		public string GetUrlName(IUrl relUrl, string title, params string[] factors)
		{
			// Applies the configured generator and affix with the topic's CSH id; the result is
			// then cut to 255 characters.
			string urlName = GetUrlName(relUrl, title, UrlGenerator, UrlAffix, GetCshId(relUrl), Publisher.ExecContext, factors);

			string primary = UrlGenerator.Contains("path") ? relUrl.GetFileName() : title;

			// If no url name is returned, make a base64 encoded string of the primary key
			if (string.IsNullOrEmpty(urlName) && !string.IsNullOrEmpty(primary))
			{
				urlName = GetBase64(primary);
			}

			// Service limitation - max
			int maxUrlNameSize = 255;
			urlName = urlName.Truncate(maxUrlNameSize);

			return urlName;
		}

		/// <summary>
		///  Gets the destination URL.
		/// </summary>
		/// <param name="url">The relative URL to the topic to create the url name from</param>
		/// <param name="title">The title.</param>
		/// <param name="urlGenerator">The value from skin/rule/profile.</param>
		/// <param name="urlAffix">The prefix or suffix to a standard url.</param>
		/// <param name="cshid">CSHID</param>
		/// <param name="execContext">ExecContext for logging</param>
		/// <param name="factors">Factors for hashing to unique url.</param>
		/// <returns></returns>
		public static string GetUrlName(IUrl url, string title, string urlGenerator, string urlAffix, string cshid, ExecContext execContext, params string[] factors)
		{
			// Determine file name
			var file = url.ToExtension(string.Empty).ToString();
			// Builds a URL name from the CSH id, the title or the relative path without extension,
			// with the affix added before or after a hyphen. An unknown generator or an empty
			// result falls back to "{title}-{CRC32 of url|factors}", so the factors make the name
			// distinct per destination.
			string urlName = null;

			switch (urlGenerator)
			{
				case "cshid":
					if (!string.IsNullOrEmpty(cshid))
					{
						urlName = cshid;
					}
					else
					{
						execContext?.LogOutput(string.Format(S.Get(119, "No CSHID found for '{0}', using default unique url."), url));
					}
					break;
				case "title+suffix":
					urlName = string.IsNullOrEmpty(urlAffix) ? title : $"{title}-{urlAffix}";
					break;
				case "title+prefix":
					urlName = string.IsNullOrEmpty(urlAffix) ? title : $"{urlAffix}-{title}";
					break;
				case "path+suffix":
					urlName = string.IsNullOrEmpty(urlAffix) ? file : $"{file}-{urlAffix}";
					break;
				case "path+prefix":
					urlName = string.IsNullOrEmpty(urlAffix) ? file : $"{urlAffix}-{file}";
					break;
			}

			if (string.IsNullOrEmpty(urlName))
			{
				string hash = Crc32Checksum.ComputeHashString($"{url}|{string.Join("|", factors)}");
				urlName = $@"{title}-{hash}";
			}

			// Legal url name chars are [a-zA-Z 0-9 _-.] and all are converted to -
			// Translates camelCase to camel-case
			MatchCollection ms = new Regex(@"(?<valid>[\d\w\-])").Matches(urlName);
			// Each run of valid characters is kept and runs are joined by one hyphen; underscores
			// then become hyphens, edge hyphens are trimmed and doubled ones collapsed. With
			// path+prefix, affix "kb" and path "guides/Getting Started", the result is
			// "kb-guides-Getting-Started".
			string name = string.Empty;
			int lastIndex = -1;
			foreach (Match m in ms)
			{
				if (m.Groups["valid"] != null)
				{
					if (m.Index - 1 != lastIndex)
					{
						name += "-";
					}

					name += m.Value;
					lastIndex = m.Index;
				}
			}
			name = name.Replace("_", "-").Trim(new[]{'-'});
			while(name.Contains("--"))
            {
				name = name.Replace("--", "-");
            }
			
			return name;
		}

		/// <summary>
		/// Maps a translated path to its primary counterpart by replacing a leading "{language}/"
		/// folder with "{TargetLocale}/": language "fr", target "en-us" and "fr/intro.htm" give
		/// "en-us/intro.htm". Null when the path does not start with that folder.
		/// </summary>
		private Url GetPrimaryLanguageUrl(IUrl rel)
		{
			string lang = GetTopicInfo(rel).Language;
			string relUrlString = rel.ToString();
			string lcl = lang + "/";
			string slcl = TargetLocale + "/";
			if (!relUrlString.StartsWith(lcl))
			{
				return null;
			}
			
			return new Url(slcl + relUrlString.Substring(lcl.Length));
		}
		
		public bool HasUnmappedLinkDependencies(IUrl item)
		{
			bool foundUnmapped = false;
			XmlDocument transformed = new XmlDocument();
            XmlDocumentWrapper.Load(transformed, item);

            // collect all hrefs
            XmlNodeList hrefAttributes = transformed.SelectNodes("//a/@href");
            IList<string> hrefs = new List<string>();
            foreach (XmlNode href in hrefAttributes)
            {
			   hrefs.Add(href.InnerText);
            }

            // Resolve mappings, restricting access to files within the project folder
			UrlList links = new UrlList(hrefs.Where(href => SourceFolder.IsPrefixOf(item.ToBaseUrl().AddFile(href)) && item.ToBaseUrl().AddFile(href).DoesFileExist()).Select(href => item.ToBaseUrl().AddFile(href).ToUrl()));
			foreach (IUrl link in links)
			{
				Url relLink = link.ToRelative(Publisher.SourceFolder);
				if (!Mappings.ContainsKey(relLink))
				{
					foundUnmapped = true;
					break;
				}
			}

			return foundUnmapped;
		}

		/// <summary>
		/// Looks for the cached version first by mapped id and then by generated URL name, both
		/// limited to the file's language; sorting by PublishStatus prefers a draft over online
		/// over archived. A hit overwrites the file's mapping.
		/// </summary>
		private KnowledgeArticleVersion FindArticleVersion(IUrl rel)
		{
			KnowledgeArticleVersion result = null;
			string language = GetLanguage(rel, TargetLocale);

			// Try first with mapping
			if (Mappings.TryGetValue(rel, out string id))
			{
				result = All.Values.Where(x => x.Id == id && x.Language == language).OrderBy(x => x.PublishStatus).FirstOrDefault();
			}

			// Fallback for second pass after replaceable files are uploaded
			if (result == null)
			{
				string urlName = GetUrlName(rel, GetTitle(rel), DestinationIDOrTitle);
				result = All.Values.Where(x => x.UrlName == urlName && x.Language == language).OrderBy(x => x.PublishStatus).FirstOrDefault();
			}

			// Fix mapping - this might be wrong if the url name changed (moved)
			if (result != null)
			{
				Mappings[rel] = result.Id;
			}
			return result;
		}

		/// <summary>
		/// Copies the article id, language and URL name from the version currently mapped, which
		/// must be in All; it then registers the draft in All and Draft and points the mapping at
		/// it.
		/// </summary>
		private void AddDraftVersion(Url rel, string id, string articleType)
		{
			KnowledgeArticleVersion published = All[Mappings[rel]];
			KnowledgeArticleVersion draft = new KnowledgeArticleVersion()
			{
				Id = id,
				ArticleId = published.ArticleId,
				ArticleType = articleType,
				Language = published.Language,
				PublishStatus = PublishStatus.Draft,
				UrlName = published.UrlName
			};

			All.Add(draft.Id, draft);
			Draft.Add(draft.Id, draft);
			Mappings[rel] = draft.Id;
		}

		/// <summary>
		/// Rewrites one href. Without Lightning links, a relative non-mailto link not already under
		/// /articles/{type}/ becomes "/articles/{type}/{urlName}{bookmark}": "setup.htm#s2" with
		/// FAQ__kav gives "/articles/FAQ/" plus setup's URL name and "#s2". A language segment is
		/// added when the target exists in an active language other than the organization locale.
		/// With Lightning links, links to mapped files become record view URLs. Pure "#" bookmarks
		/// and all other links are returned unchanged.
		/// </summary>
		public string Patch(string rel)
		{
			string articleTypeName = ArticleType.Replace("__kav", string.Empty);
			// The bookmark is cut off before resolving, so the file can be checked on disk and
			// looked up in Mappings.
			Url url = new Url(GetAbsolutePath(rel.Contains("#") ? rel.Substring(0, rel.IndexOf("#")) : rel));
			Url relPub = url.ToRelative(Publisher.SourceFolder);
			Url href = new Url(rel);

			// Detect any uploaded resource or template file links and replace urls with salesforce style only if GenerateLightningLinks is false
			if ((url.IsLocalFile || relPub.IsRelative) && 
				!Regex.IsMatch(rel, $"^\\/articles\\/{articleTypeName}\\/.*") && 
				!GenerateLightningLinks && !href.IsMailTo && href.IsRelative)
			{
				// Handle a bookmark link - Example: "im_PropDeclarations.htm#imP5489_98"
				if (rel.StartsWith("#"))
				{
					return rel;
				}

				string absUrl = GetAbsolutePath(rel);
				string bookmark = rel.IndexOf("#") != -1 ? rel.Substring(rel.IndexOf("#")) : string.Empty;
				Url abs = new Url(new Url(absUrl).ToUnescapedString()).ToNoBookmark();
				string title = GetTitle(abs.ToNormalizedPlainPath());
				string urlName = GetUrlNameByAbsoluteUrl(abs, title, DestinationIDOrTitle);

				
				if (!url.DoesFileExist() || 
					GetLanguage(url, TargetLocale) == OrganizationLocale ||
					!SupportedLanguages.Contains(GetLanguage(url, TargetLocale)))
				{
					return $@"/articles/{ArticleType.Replace("__kav", string.Empty)}/{urlName}{bookmark}";
				}

				return $@"/articles/{GetLanguage(url, TargetLocale)}/{ArticleType.Replace("__kav", string.Empty)}/{urlName}{bookmark}";
			}

			if ((url.IsLocalFile || relPub.IsRelative) && 
				!Regex.IsMatch(rel, $"^\\/articles\\/{articleTypeName}\\/.*") &&
				GenerateLightningLinks && Mappings.ContainsKey(relPub) && !href.IsMailTo && href.IsRelative)
			{
				string articleId = Mappings[relPub];
				return $@"/one/one.app?source=aloha#/sObject/{articleId}/view";
			}

			return rel;
		}

		/// <summary>
		/// The resolved file's name without its extension.
		/// </summary>
		public string GetFileNameAlt(string rel)
		{
			FileInfo info = new FileInfo(GetAbsolutePath(rel));
			if (info.Name.EndsWith(info.Extension ?? ""))
			{
				return info.Name.Substring(0, info.Name.Length - info.Extension.Length);
			}

			return info.Name;
		}

        /// <summary>
        /// Resolved against CurrentUpload's folder.
        /// </summary>
        public bool Exists(string rel)
        {
            Url url = CurrentUpload.ToBaseUrl().AddFile(rel).ToUrl();
            return url.DoesFileExist();
		}

		/// <summary>
		/// Reads the file at rel, relative to CurrentUpload's folder, and returns its bytes as
		/// base64.
		/// </summary>
		public string GetBase64(string rel)
		{
			return Convert.ToBase64String(File.ReadAllBytes(CurrentUpload.ToBaseUrl().AddFile(rel).ToUrl().ToFileSystemPath()));
		}

		/// <summary>
		/// Parses "label|href" pairs separated by "||" into a p element of links, with each href
		/// passed through Patch, and returns an iterator over those a elements.
		/// </summary>
		public XPathNodeIterator GetHelpControlItems(string items)
		{
			XElement root = new XElement("p");

			foreach (var item in items.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = item.Split('|');

				XElement link = new XElement("a");

				link.Add(new XAttribute("href", Patch(parts[1])));
				link.Add(new XText(parts[0]));

				root.Add(link);
			}

			XmlReader reader = XmlReader.Create(new StringReader(root.ToString()));
			XmlNamespaceManager manager = new XmlNamespaceManager(reader.NameTable);
			return root.CreateNavigator(reader.NameTable).Select("a", manager);
		}

		/// <summary>
		/// Both delegate to the most recent upsert archive, so at least one archive must exist.
		/// </summary>
		public string GetMimeType(string rel)
		{
			return UpsertArchives.Last().GetMimeType(rel);
		}

		public string GetHelpControlTitle(string clz)
		{
			return UpsertArchives.Last().GetHelpControlTitle(clz);
		}

		/// <summary>
		/// Backslashes are doubled before quotes are escaped; in the other order, the backslash
		/// added for a quote would be doubled too. "O'Brien" becomes "O\'Brien", and null stays
		/// null.
		/// </summary>
		private static string EscapeSoqlLiteral(string value)
		{
			return value?.Replace("\\", "\\\\").Replace("'", "\\'");
		}

		#endregion

		/// <summary>
		/// Clears any data and closes any connections.
		/// </summary>
		protected override void Clear()
		{
			base.Clear();

			// Disposes the Salesforce client after the base cleanup and drops the reference.
			Client?.Dispose();
			Client = null;
		}

		/// <summary>
		/// Collects every page of a query by following queryLocator with QueryMoreAsync until done;
		/// a null first reply gives an empty list, and a null later page ends the loop.
		/// </summary>
		public async Task<List<sObject>> GetAllRecords(String soqlQuery)
		{
			List<sObject> allRecords = new List<sObject>();

			var results = await Client.PartnerClient.QueryAsync(soqlQuery);

			if (results == null || results.records == null)
			{
				// query had no results return empty list
				return allRecords;
			}

			// adding first query batch of records to allRecords
			allRecords.AddRange(results.records);

			// querying as long as we are not done
			while (!results.done)
			{
				// fetch next batch of records
				results = await Client.PartnerClient.QueryMoreAsync(results.queryLocator);

				if (results == null)
				{
					// breaking on no results for queryMore
					break;
				}

				if (results.records != null)
				{
					// adding records to our list of records.
					allRecords.AddRange(results.records);
				}
			}

			return allRecords;
		}
	}
}
