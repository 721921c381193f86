using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlKit;
using Value = TELTATRO.CssKit.Value;  // the framework's value conversions

namespace TELTATRO.ZendeskKit
{
  public class ZendeskFileTransporter : SourceBasedTransporter
  {
    /// <summary>
    /// Log entries to write for this publish, built once by BuildPendingLogEntries from
    /// ArticleMappings and TranslationMappings. It stays null until UpdateLogFile or
    /// ForceLogReupload first needs it and is not rebuilt afterwards, so mappings added later do
    /// not appear in it.
    /// </summary>
    private List<ZendeskLogEntry> _pendingLogEntries;
    /// <summary>
    /// Records from the previous publish log, keyed by relative path and filled by ProcessLogEntry,
    /// so a later entry with the same path replaces an earlier one. Reconciliation uses it both to
    /// find each topic's article and to spot logged articles and translations that no longer have a
    /// topic.
    /// </summary>
    private readonly Dictionary<Url, ZendeskLogEntry> _xmlLogRecords = new();
    /// <summary>
    /// Every local topic taking part in this publish, keyed by relative path, with its checksum,
    /// absolute path and a fallback locale. RequiresReupload adds topics with the checksum stored
    /// in their log node, and PreprocessFiles adds or overwrites them with a fresh checksum.
    /// GetTitle and GetLocale index it directly, so they throw KeyNotFoundException for a path that
    /// was never added.
    /// </summary>
    private readonly Dictionary<Url, LocalTopicData> _localTopicsData = new();


    #region Properties

    /// <summary>
    /// Created in InitializeAsync. Every remote call in this class goes through it, so no other
    /// step can run before initialization.
    /// </summary>
    internal ZendeskClient Client
    {
      get;
      set;
    }

    /// <summary>
    /// Taken from the publisher through a cast to Controller. It is null when Publisher is null,
    /// and the cast throws InvalidCastException when the publisher is some other type.
    /// </summary>
    internal ExecContext ExecContext
    {
      get
      {
        return ((Controller)Publisher)?.ExecContext;
      }
    }

    /// <summary>
    /// Filled lazily by GetSection on its first call and then kept for the rest of the run. It maps
    /// TOC topic paths, also in their underscore form, to section IDs.
    /// </summary>
    protected Dictionary<IUrl, ulong> SectionMappings
    {
      get;
      set;
    }

    internal LogFilter Logger { get; } = new LogFilter();

    /// <summary>
    /// Relative path of each bundle's main topic to its article ID. It is written only through
    /// AddArticleMapping, so MappedArticles stays in step with it.
    /// </summary>
    protected Dictionary<Url, ulong> ArticleMappings { get; } = new Dictionary<Url, ulong>();

    /// <summary>
    /// Relative path of each translation topic to its translation ID, written only through
    /// AddTranslationMapping so MappedTranslations stays in step.
    /// </summary>
    protected Dictionary<Url, ulong> TranslationMappings { get; } = new Dictionary<Url, ulong>();

    /// <summary>
    /// Article IDs already claimed by some topic. Title matching checks it before claiming an
    /// article, and the stale-entry pass checks it to find logged articles that no topic claimed.
    /// </summary>
    protected HashSet<ulong> MappedArticles { get; } = new HashSet<ulong>();

    protected HashSet<ulong> MappedTranslations { get; } = new HashSet<ulong>();

    /// <summary>
    /// A map of relative topic path to key Zendesk IDs for articles and translations we
    /// intend to be published into Zendesk.
    /// </summary>
    protected Dictionary<IUrl, IUrl> RelToRemote { get; } = new Dictionary<IUrl, IUrl>();

    /// <summary>
    /// Remote articles by ID: all those returned to DownloadLogFileAsync, plus each article
    /// CreateArticlesAsync makes. A log record counts as a hit only when its ID is here, so a
    /// logged article deleted remotely is treated as missing.
    /// </summary>
    private Dictionary<ulong, Article> KnownArticles { get; } = new();

    /// <summary>
    /// Lightweight (ID, locale, title) records of each downloaded article's translations. An empty
    /// list is stored for an article that has none, because RegisterMappings and
    /// FixPossibleMismatches index this dictionary by article ID directly.
    /// </summary>
    private Dictionary<ulong, List<TranslationLite>> KnownArticleTranslations { get; } = new();

    /// <summary>
    /// Remote translations by ID, used to resolve translation URLs and to recognise logged
    /// translation IDs for deletion.
    /// </summary>
    private Dictionary<ulong, Translation> KnownTranslations { get; } = new();

    /// <summary>
    /// Work queues filled by reconciliation and drained by the publish steps. Each translation
    /// entry pairs the translation topic path with its owning main topic path, which is later
    /// resolved to an article ID through ArticleMappings.
    /// </summary>
    protected List<Url> ToCreateArticle { get; } = new();

    protected List<(Url, Url)> ToCreateTranslation { get; } = new();

    protected List<Url> ToUpdateArticle { get; } = new();

    protected List<(Url, Url)> ToUpdateTranslation { get; } = new();

    /// <summary>
    /// Relative paths of non-topic files referenced from topics, added by Register only while
    /// CollectAttachments is true. CreateAttachmentsAsync uploads those it finds on disk, and the
    /// set keeps each path once.
    /// </summary>
    protected HashSet<Url> AttachmentsToUpload { get; } = new();

    /// <summary>
    /// Remote IDs queued for deletion by the stale-entry pass of reconciliation, which runs only
    /// when the publisher removes stale files.
    /// </summary>
    protected List<ulong> ToDeleteArticle { get; } = new();

    protected List<ulong> ToDeleteTranslation { get; } = new();

    /// <summary>
    /// Per locale, the titles of the top-level TOC entries in document order. The translation steps
    /// pair entry i of a locale's list with entry i of the project locale's list, so the TOCs of
    /// all locales need the same top-level order.
    /// </summary>
    protected Dictionary<string, List<string>> LocaleToCatNames { get; } = new();

    /// <summary>
    /// Per locale, each category title mapped to the titles of its linked-TOC entries and all its
    /// descendant entries, flattened in document order. Section translations are paired by index in
    /// the same way as categories.
    /// </summary>
    protected Dictionary<string, Dictionary<string, List<string>>> LocaleToSectionDefinitions { get; } = new();

    /// <summary>
    /// Category ID per relative path, taken from log entries and from categories created in this
    /// run, and written back into the log by BuildPendingLogEntries. Pruning removes an entry whose
    /// ID it deletes.
    /// </summary>
    protected Dictionary<IUrl, ulong> RelToCatID { get; } = new();

    protected ulong? DownloadedLogId { get; set; }

    /// <summary>
    /// Labels per relative topic path, collected from index keywords by LoadIndexTerms and from
    /// concepts by RegisterConcept. SyncLabelsAsync applies those of the main topics.
    /// </summary>
    protected Dictionary<IUrl, List<string>> Labels { get; } = new();

    /// <summary>
    /// Absolute path of the topic GetBody is transforming. Register, RegisterConcept and PatchUrl
    /// resolve against it, so they only give meaningful results during a transform.
    /// </summary>
    protected IUrl CurrentTopic { get; set; }

    protected bool CollectAttachments { get; set; }

    /// <summary>
    /// Order in which each stylesheet was first referenced, used by AddThemeStyles to order the
    /// link tags. Because GetBody resets CssCurrentIndex to zero for every topic, the value is the
    /// sheet's position within the first topic that referenced it.
    /// </summary>
    protected Dictionary<IUrl, int> CssRelToIndex { get; } = new Dictionary<IUrl, int>();

    protected int CssCurrentIndex { get; set; }

    /// <summary>
    /// Categories and sections created in this run. Only these are considered for deletion when
    /// pruning empty structure, and only their parent links are followed by IsNestedIn and Depth.
    /// </summary>
    protected List<Category> CreatedCategories { get; } = new();

    protected List<Section> CreatedSections { get; } = new();

    /// <summary>
    /// Semicolon-separated extension list given to HasExtensionIn. It holds the standard topic
    /// extension and, when the target uses one, the custom topic extension as well.
    /// </summary>
    protected string TopicExtensions
    {
      get
      {
        return Publisher.Target.UseCustomTopicFileExtension
                 ? $"{FileExtensions.Topic};{Publisher.Target.CustomTopicFileExtension}"
                : FileExtensions.Topic;
      }
    }

    /// <summary>
    /// When true, an html string literal will be passed into
    /// Zendesk, which will result in obscuring the code view,
    /// but also potentially causing a lot of rendering problems
    /// from unsafe code. This will allow embedded javascript.
    /// </summary>
    public virtual bool PreserveUnsafeHtml
    {
      get;
      set;
    } = true;

    /// <summary>
    /// In Sections mode no categories are created: all sections go under DefaultCategory, and TOC
    /// paths are prefixed with that category's name.
    /// </summary>
    public virtual ZendeskTOCGenerationTypes TOCGenerationType
    {
      get;
      set;
    }

    public virtual bool UseTOCForCategoriesAndSections
    {
      get;
      set;
    } = true;

    /// <summary>
    /// Checked against Zendesk in ValidateDestinationSettingsAsync, which also requires
    /// DefaultSection to belong to this category.
    /// </summary>
    public virtual ulong DefaultCategory
    {
      get;
      set;
    }

    /// <summary>
    /// The section new articles belong to when no other section is found for them.
    /// </summary>
    public virtual ulong DefaultSection
    {
      get;
      set;
    }

    /// <summary>
    /// Wildcard patterns that make Accepts reject a file whose name with extension, or whose full
    /// file-system path, matches any one of them.
    /// </summary>
    public List<string> Exclusions
    {
      get;
      set;
    }

    public List<string> DefaultLabels
    {
      get;
      set;
    }

    public bool KeywordsForLabels
    {
      get;
      set;
    }

    public bool ConceptsForLabels
    {
      get;
      set;
    }

    /// <summary>
    /// When true, SyncLabelsAsync removes existing labels that are not in the desired set; when
    /// false, labels are only ever added.
    /// </summary>
    public bool PruneLabels
    {
      get;
      set;
    }

    public bool PublishAfterUpload
    {
      get;
      set;
    } = true;

    /// <summary>
    /// User segment for article visibility. Null is passed as is to the article calls and skips the
    /// segment check during validation.
    /// </summary>
    public ulong? UserVisibility
    {
      get;
      set;
    }

    public ulong PermissionGroup
    {
      get;
      set;
    }

    /// <summary>
    /// When true, nested TOC books become nested sections, matched by their full title path. When
    /// false, only the first level below each category becomes a section.
    /// </summary>
    public bool CreateSubSections
    {
      get;
      set;
    }

    private bool RemoveStaleFiles
    {
      get;
      set;
    }

    public ConditionApplyer ConditionApplyer
    {
      get;
      set;
    }

    public override bool PostProcessAndUpload => true;

    public override IPluginLicenseController PluginLicenseController => ZendeskLicenseController.Shared;

    protected override int TrialWarningErrorID => 10160;
    #endregion



    /// <summary>
    /// Every key is read with the indexer, so a missing key throws KeyNotFoundException. Booleans
    /// and IDs are parsed with the invariant culture and throw FormatException on bad text. This
    /// must run before Accepts, SyncLabelsAsync and the validation in InitializeAsync, which all
    /// read the values set here.
    /// </summary>
    public override void ApplySettings(Dictionary<string, string> settings)
    {
      UseTOCForCategoriesAndSections = Convert.ToBoolean(settings["TocDefinesCatsAndSecs"], CultureInfo.InvariantCulture);
      TOCGenerationType = settings["TocDefinitionType"].GetEnum<ZendeskTOCGenerationTypes>();
      DefaultCategory = Convert.ToUInt64(settings["DefaultCategory"], CultureInfo.InvariantCulture);
      DefaultSection = Convert.ToUInt64(settings["DefaultSection"], CultureInfo.InvariantCulture);
      PreserveUnsafeHtml = Convert.ToBoolean(settings["PreserveUnsafeHtml"], CultureInfo.InvariantCulture);
      // Exclusions are split on commas without trimming, so a space after a comma stays part of
      // the next pattern. Default labels are trimmed and empty ones dropped, so "a, ,b" gives "a"
      // and "b".
      Exclusions = new List<string>(settings["Exclusions"].Split(","));
      DefaultLabels = new List<string>(settings["DefaultLabels"].Split(',').Select(x => x.Trim())
        .Where(x => x.Length > 0));
      KeywordsForLabels = Convert.ToBoolean(settings["KeywordsForLabels"], CultureInfo.InvariantCulture);
      ConceptsForLabels = Convert.ToBoolean(settings["ConceptsForLabels"], CultureInfo.InvariantCulture);
      PublishAfterUpload = Convert.ToBoolean(settings["PublishAfterUpload"], CultureInfo.InvariantCulture);
      UserVisibility = null;
      // UserVisibility stays null for an empty value or for the literal text "null".
      if(!string.IsNullOrEmpty(settings["UserVisibility"]) && settings["UserVisibility"] != "null")
      {
        UserVisibility = Convert.ToUInt64(settings["UserVisibility"], CultureInfo.InvariantCulture);
      }
      PermissionGroup = Convert.ToUInt64(settings["PermissionGroup"], CultureInfo.InvariantCulture);
      PruneLabels = Convert.ToBoolean(settings["PruneLabels"], CultureInfo.InvariantCulture);
      DestinationName = settings["DestinationName"];
      ProjectName = settings["ProjectName"];
      CreateSubSections = Convert.ToBoolean(settings["CreateSubSections"], CultureInfo.InvariantCulture);
      RemoveStaleFiles = Convert.ToBoolean(settings["RemoveStaleFiles"], CultureInfo.InvariantCulture);
    }

    #region FileTransporter overrides.
    /// <summary>
    /// Reports no error and does nothing, because the structure comes from the TOC as categories
    /// and sections rather than from folders.
    /// </summary>
    public override Exception CreateDirectory(IUrl url)
    {
      return null;
    }

    /// <summary>
    /// Uses the publisher's zip file path as the download target.
    /// </summary>
    public override async Task DownloadLogFileAsync()
    {
      await DownloadLogFileAsync(Publisher.ZipFile);
    }

    /// <summary>
    /// First searches for the previous publish log, then caches every remote article and its
    /// translations for reconciliation. The cache pass runs whether or not a log was found.
    /// </summary>
    public override async Task DownloadLogFileAsync(IUrl targetPath)
    {
      var articles = await Client.GetArticlesAsync();
      var candidates = new List<Article>(articles);
      // Candidates are walked from the end of the list the client returned, and only articles in
      // the target locale are checked. The first attachment whose name equals either unique-name
      // variant is downloaded, and then both loops stop.
      candidates.Reverse();
      var unique = GetUniqueName(targetPath, false);
      var altUnique = GetUniqueName(targetPath, true);
      foreach (var article in candidates)
      {
        var foundLog = false;
        if (article.Locale.Name.ToLower() == TargetLocale)
        {
          var attachments = await Client.GetBlockAttachmentsAsync(article.LocaleLiteral, article.Id.Value);
          foreach (var del in attachments)
          {
            if (del.FileName == unique || del.FileName == altUnique)
            {
              await DownloadAttachmentAsync(del, targetPath);
              DownloadedLogId = del.Id;
              Logger.Log($"Found log file as block attachment {del.Id} on article {article.Id}, saved to {targetPath}");
              foundLog = true;
              break;
            }
          }
          if (foundLog)
          {
            break;
          }
        }
      }

      // Articles without an ID are skipped, and articles already cached are not fetched again. A
      // second call therefore adds only new articles, and Dictionary.Add never sees a duplicate
      // key.
      foreach (var article in articles)
      {
        if (article.Id != null)
        {
          if(KnownArticles.ContainsKey(article.Id.Value) == false)
          {
            Logger.Log($"Found existing article {article.Id}: {article.HtmlUrl}");
            KnownArticles.Add(article.Id.Value, article);
            List<TranslationLite> translations = new();
            foreach(var translation in await Client.GetArticleTranslationsAsync(article.Id))
            {
              // Translations without an ID are left out of both caches.
              if(translation.Id != null)
              {
                translations.Add(new TranslationLite(translation.Id.Value, translation.LocaleLiteral, translation.Title));
              }
              if (translation.Id != null && KnownTranslations.ContainsKey((ulong)translation.Id) == false)
              {
                Logger.Log($"Found existing translation {translation.Id}: {translation.Url}");
                KnownTranslations.Add((ulong) translation.Id, translation);
              }
            }
            // Stored even when the list is empty, because later steps index this dictionary by
            // every downloaded article's ID.
            KnownArticleTranslations[(ulong)article.Id] = translations;
          }
        }
      }
    }

    /// <summary>
    /// Downloads with basic authentication when the client holds basic credentials and with its
    /// bearer token otherwise, then writes the response stream to the target path.
    /// </summary>
    private async Task DownloadAttachmentAsync(Attachment attachment, IUrl targetPath)
    {
      using var hc = HttpClientFactory.Shared.CreateClient(attachment.ContentUrl.ToString(), null);
      if (!string.IsNullOrEmpty(Client.Basic))
      {
        hc.DefaultRequestHeaders.Add("Authorization", new[] { $"Basic {Client.Basic}" });
      }
      else
      {
        hc.DefaultRequestHeaders.Add("Authorization", new[] { $"Bearer {Client.Token}" });
      }

      FileSystem.Shared.WriteToDisk(await hc.GetStreamAsync(attachment.ContentUrl), targetPath);
    }


    /// <summary>
    /// The order of steps matters: base initialization, logger context, a fresh stylesheet index,
    /// target checks, client and condition setup, login, locale choice, and last destination
    /// validation. Validation needs a logged-in client and throws before anything remote changes.
    /// </summary>
    public override async Task InitializeAsync(string user, string password)
    {
      await base.InitializeAsync(user, password);
      Logger.ExecContext = ((Controller)Publisher)?.ExecContext;
      CssRelToIndex.Clear();
      // The target type is read by reflection, and the listed output types are rejected here with
      // an exception.
      var targetType = Extensions_Object.ReflectInOutOnInstance<ICatapultTargetFile, string>(Publisher.Target, "get_Type", new object[0]);
      //NOTE: These should never get to this point, they are caught in launch.
      if (targetType == "EPUB" || targetType == "HtmlHelp" || targetType == "MsWord" || targetType == "DITA"
          || targetType == "PDF")
      {
        throw new Exception(S.Get(79, "The target is not supported for TorbeTra Connect for Zendesk publishing."));
      }
      Client = new ZendeskClient
      {
        Root = new Url($"https://{Publisher.Host}"),
        ExecContext = ExecContext
      };
      // Each retry the client signals is written to the log.
      Client.WaitRequired += () => Logger.Log(S.Get(80, "Request has failed, attempting the request again."));
      var root = Extensions_Object.ReflectInOutOnInstance<ICatapultTargetFile, XmlNode>(Publisher.Target, "get_XmlRoot", Array.Empty<object>());
      var expr = Extensions_Object.ReflectInOutOnInstance<ICatapultTargetFile, string>(Publisher.Target, "GetConditionalExpression", new object[] { root });
      // Built from the target's conditional expression. InjectCategories and ExcludeAnyTocEntry
      // use it to drop TOC entries excluded by conditions.
      ConditionApplyer = new ConditionApplyer(expr, null, null, null, null);
      Action<string, string> logCredentials = null;
      // The credential saver is passed to the login only when the publisher has a registry path
      // for credentials.
      if (Publisher.CredentialsRegistryPath != null)
      {
        logCredentials = Publisher.SaveCredentials;
      }

      // There are three login modes. Client credentials rethrow token errors with the host name
      // added. When user and password are equal, that single value is passed alone. Otherwise the
      // user value is passed with the optional credential saver.
      if (Publisher.UsesClientCredentials)
      {
        try
        {
          await Client.InitializeWithClientCredentialsAsync(user, password);
        }
        catch (ZendeskTokenException e)
        {
          throw new Exception(string.Format(S.Get(95, "Unable to log in to Zendesk at {0} with the client credentials: {1}"), Publisher.Host, e.Message));
        }
      }
      else if (user == password)
      {
        await Client.InitializeAsync(password);
      }
      else
      {
        await Client.InitializeAsync(user, logCredentials);
      }

      // When the target locale is not one of the help center's locales, the client uses the
      // current ticketing locale instead.
      if (Array.IndexOf(Client.Locales, TargetLocale) == -1)
      {
        Client.Locale = Client.TicketingCurrentLocale.LocaleObj;
      }
      else
      {
        Client.Locale = CultureInfoCache.Shared.GetCultureInfo(TargetLocale);
      }

      Client.Publish = PublishAfterUpload;
      await ValidateDestinationSettingsAsync();
    }

    /// <summary>
    /// A file is rejected when any exclusion pattern matches its name or file-system path, so
    /// ApplySettings must have set Exclusions first. Non-topic files are accepted when their
    /// extension is one of the HTML extensions, and topics must pass the same test.
    /// </summary>
    public override bool Accepts(IUrl file)
    {
      bool skipped = false;
      List<string> toCheck = new();
      toCheck.AddRange(FileExtensions.HtmlFile.Split(";"));
      foreach(string exclusion in Exclusions)
      {
        var regex = exclusion.GetRegexFromWildcard(false);
        skipped = regex.IsMatch(file.GetFileNameAndExtension()) || regex.IsMatch(file.ToFileSystemPath());
        if (skipped) break;
      }
      if (!IsTopic(file))
      {
        return toCheck.Contains(file.Extension) && !skipped;
      }
      if (toCheck.Contains(file.Extension) && !skipped)
      {
        // During a trial the counter is compared before it is incremented, so with a starting
        // value of zero the first ten topic checks pass and every later one fails.
        if (PluginLicenseController.InTrial)
        {
          return PluginLicenseController.InTrial && UploadFileCount++ < 10;
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Nothing is stored here; the credentials are used by InitializeAsync instead.
    /// </summary>
    public override void InitializeCredentials(string user, string password)
    {
    }

    /// <summary>
    /// Files are never removed one at a time. PreprocessFiles empties the remove list, and stale
    /// articles are deleted during the post-processing pass.
    /// </summary>
    public override Task<Exception> RemoveFileAsync(IUrl url)
    {
      return Task.FromResult<Exception>(null);
    }

    /// <summary>
    /// Per-file upload does nothing; topic content reaches Zendesk only through
    /// PostProcessAndUploadFilesAsync.
    /// </summary>
    public override Task<Exception> UploadFileAsync(IUrl source)
    {
      return Task.FromResult<Exception>(null);
    }

    public override Task<Exception> UploadFileAsync(IUrl source, IUrl target)
    {
      return Task.FromResult<Exception>(null);
    }

    /// <summary>
    /// Replaces every child of the log root with one "f" element per pending entry. Each element
    /// holds the relative path in "p", the checksum in "c", the article or translation ID in "ai"
    /// and, when known, the category ID in "ci".
    /// </summary>
    public override void UpdateLogFile(XmlDocument doc)
    {
      if(_pendingLogEntries == null)
      {
        BuildPendingLogEntries();
      }

      doc.DocumentElement.RemoveChildren();
      foreach(var entry in _pendingLogEntries)
      {
        var node = doc.DocumentElement.AddChild("f");
        node.SetAttribute("p", entry.Path);
        node.SetAttribute("c", entry.Checksum);
        node.SetAttribute("ai", entry.Id);
        if(entry.CategoryId != null)
        {
          node.SetAttribute("ci", (ulong)entry.CategoryId);
        }
      }
    }

    /// <summary>
    /// Copies the publisher's zip to the temp folder under its unique name and collects the IDs of
    /// attachments with that name on every known article. It then attaches a fresh copy to each
    /// project-locale article and only afterwards deletes the collected IDs. The new copies are
    /// uploaded after the IDs were gathered, so they are never among those deleted.
    /// </summary>
    public override async Task UploadLogFileAsync()
    {
      //- Attach the log file to every article in the project locale.
      //- Delete outdated log files.
      var tempZip = Url.ApplicationTempPath.AddFile(GetUniqueName(Publisher.ZipFile, false));
      if (tempZip.DoesExist())
      {
        FileSystem.Shared.DeleteFile(tempZip);
      }
      FileSystem.Shared.Copy(Publisher.ZipFile, tempZip);
      var sLocale = Client.TicketingCurrentLocale;
      var logsToDelete = new HashSet<ulong>();
      foreach (var kvp in KnownArticles)
      {
        var articleId = kvp.Key;
        // Uses the article's own locale, falling back to the ticketing locale, lowercased for the
        // attachment request.
        var sloc = kvp.Value?.Locale?.Name ?? sLocale.LocaleLiteral;
        sloc = sloc.ToLower();
        List<Attachment> attachments = null;

        // A failed lookup only logs a warning and leaves that article's old logs in place.
        try
        {
          attachments = await Client.GetBlockAttachmentsAsync(sloc, articleId);
        }
        catch (Exception ex)
        {
          ExecContext.LogWarning(new LogEntry
          {
            ErrorID = 10178,
            Message = string.Format(S.Get(94, "Getting attachments for article: {0}, locale: {1}, returned error: {2}"),
              articleId, sloc, ex.Message),
            Subsystem = S.Get(93, "Publisher")
          });
        }

        if (attachments != null)
        {
          foreach (var a in attachments)
          {
            if (a.Id != null && tempZip.GetFileNameAndExtension().EqualsIgnoreCase(a.FileName))
            {
              logsToDelete.Add((ulong)a.Id);
            }
          }
        }

        attachments = null;
      }
      foreach (var urlToId in ArticleMappings)
      {
        // Only main topics in the project locale get the log, and each such article triggers its
        // own upload, so ten articles mean ten separate copies.
        if (GetLocale(urlToId.Key) == ProjectLocale)
        {
          var a = await Client.AddAttachmentAsync(tempZip);
          Logger.Log(string.Format(S.Get(89, "Adding log file attachment: {0} to article: {1}"), a.Id, urlToId.Value));
          await Client.BulkAssociationAsync(urlToId.Value, new List<ulong>() { (ulong)a.Id });
        }
      }
      // A failed deletion is logged as a warning, and the loop goes on with the next ID.
      foreach (var id in logsToDelete)
      {
        Logger.Log(string.Format(S.Get(90, "Deleting log file attachment: {0}"), id));
        try
        {
          await Client.DeleteAttachmentAsync(id);
        }
        catch (Exception ex)
        {
          ExecContext.LogWarning(new LogEntry
          {
            ErrorID = 10178,
            Message = string.Format(S.Get(91, "Deleting attachment returned error: {0}"), ex.Message),
            Subsystem = S.Get(93, "Publisher")
          });
        }
      }
    }

    #region Mapping management
    /// <summary>
    /// Keeps ArticleMappings and MappedArticles in step. Remapping a path overwrites its ID in the
    /// dictionary, while the older ID stays in the set.
    /// </summary>
    private void AddArticleMapping(Url url, ulong id)
    {
      ArticleMappings[url] = id;
      MappedArticles.Add(id);
    }

    private void AddTranslationMapping(Url url, ulong id)
    {
      TranslationMappings[url] = id;
      MappedTranslations.Add(id);
    }
    #endregion

    /// <summary>
    /// Entries lacking a path or ID are skipped. The rest are keyed by their path parsed as a
    /// relative URL.
    /// </summary>
    public override void ProcessLogEntry(string file, XmlNode node)
    {
      if(!ZendeskLogEntry.TryLoadFrom(node, out var entry))
      {
        Logger.Log("Log entry missing path or id, ignoring.");
        return;
      }

      Logger.Log($"Processing log entry: {entry.Path} article: {entry.Id} category: {entry.CategoryId}");
      _xmlLogRecords[new Url(entry.Path, UrlParseOptions.AllowRelative)] = entry;
    }

    /// <summary>
    /// Records the topic with the checksum stored in its log node and always returns false, because
    /// reconciliation decides later what to upload rather than deciding file by file.
    /// </summary>
    public override bool RequiresReupload(Url fullPath, XmlNode logEntryNode)
    {
      var rel = ToRelative(fullPath);
      _localTopicsData[rel] = new(logEntryNode.GetAttributeString("c"), fullPath, GetFallbackLocale(rel));
      return false;
    }

    /// <summary>
    /// Computes a fresh checksum for every upload candidate, overwriting any entry RequiresReupload
    /// made for the same path. It then empties both lists so the base transporter uploads and
    /// removes nothing itself.
    /// </summary>
    public override void PreprocessFiles(UrlList uploadFiles, UrlList removeFiles)
    {
      // Prep the local topics data for input to analysis and mapping functions
      foreach (var upload in uploadFiles)
      {
        var rel = ToRelative(upload);
        _localTopicsData[rel] = new(Publisher.GetChecksum(upload), upload, GetFallbackLocale(rel));
      }
      uploadFiles.Clear();
      removeFiles.Clear();
    }

    #region Reconciling files and articles
    /// <summary>
    /// Reads all topics from the local source and compares them to the known set
    /// of articles and translations in Zendesk.
    /// We work with topics at this phase, as the same article in multiple languages
    /// can appear as one FLSearchIndex entry. When processing them locale-free, we
    /// can inform differences between main article titles and translation titles.
    /// </summary>
    private async Task ReconcileTopicsWithZendeskArticlesAsync()
    {
      // Matches every local topic bundle to a remote article, first through the previous log and
      // then by title. It fills the create, update and delete queues and runs one collecting
      // transform over all queued topics. It must run after DownloadLogFileAsync and the log and
      // file hooks, since it reads their caches.
      if(Publisher.OverwriteAllFiles)
      {
        Logger.Log("Overwrite all files is enabled; every topic will be updated.");
      }

      // 1. Groups topics by locale-free path so localized variants line up.
      // 2. Attempts to find matches in ArticleMappings.
      var grouped = GroupTopicsByLocaleFreePath();
      // Title matching runs only when some bundle had no log hit, because it may read the category
      // and section structure from Zendesk.
      var anyMisses = false;
      foreach (var bundle in grouped)
      {
        if (TryFindArticleInLogRecords(bundle, out var entry))
        {
          RegisterMappings(bundle, entry.Id, entry);
        }
        else
        {
          anyMisses = true;
        }
      }

      // 3. Attempt to resolve mismatches between the target locale and other locales, matching on special title only.
      if (anyMisses)
      {
        await FixPossibleMismatches(grouped);
      }

      // 4. Processes the unmatched to be added to the state managed by this code,
      //    so they will be processed for category/section creation.
      //    This step will typically require WYSIWYG pre-processing, which informs
      //    the list of attachments it determines are needed.
      foreach (var bundle in grouped)
      {
        // Bundles still unmatched after both passes become new articles, and all their
        // translations are queued with the main topic as owner.
        if(bundle.ArticleId == null)
        {
          Logger.Log($"No article found for '{bundle.MainPath}' with title '{GetTitle(bundle.MainPath)}', registering it for creation.");
          ToCreateArticle.Add(bundle.MainPath);
          foreach (var (locale, translationPath) in bundle.Translations)
          {
            Logger.Log($"Registering '{translationPath}' for creation as the '{locale}' translation of the new article.");
            ToCreateTranslation.Add((translationPath, bundle.MainPath));
          }
        }
      }

      // Prepare bodies for upload
      foreach(var localArticle in ToCreateArticle)
      {
        // Bodies are built here only for their side effects: with collection on, Register fills
        // AttachmentsToUpload and the stylesheet order before the attachment and theme steps need
        // them. The returned text is discarded and built again at upload time.
        GetBody(ToAbsolute(localArticle), true);
      }
      foreach(var localArticle in ToUpdateArticle)
      {
        GetBody(ToAbsolute(localArticle), true);
      }
      foreach(var localTranslation in ToCreateTranslation)
      {
        GetBody(ToAbsolute(localTranslation.Item1), true);
      }
      foreach(var localTranslation in ToUpdateTranslation)
      {
        GetBody(ToAbsolute(localTranslation.Item1), true);
      }

      // 5. Deletes unmatched if configured to do so.
      if (Publisher.RemoveStaleFiles)
      {
        // Only IDs found in the previous log are considered, so remote articles this publisher
        // never logged are not deleted. A logged ID that is a known but unclaimed article is
        // deleted as an article; otherwise, if it is a known but unclaimed translation, it is
        // deleted as a translation.
        foreach (var logEntry in _xmlLogRecords.Values)
        {
          if (KnownArticles.ContainsKey(logEntry.Id) && !MappedArticles.Contains(logEntry.Id))
          {
            Logger.Log($"Article {logEntry.Id}, published earlier from '{logEntry.Path}', no longer has a matching topic; registering for deletion.");
            ToDeleteArticle.Add(logEntry.Id);
          }
          else if (KnownTranslations.ContainsKey(logEntry.Id) && !MappedTranslations.Contains(logEntry.Id))
          {
            Logger.Log(
              $"Translation {logEntry.Id}, published earlier from '{logEntry.Path}', no longer has a matching topic; registering for deletion.");
            ToDeleteTranslation.Add(logEntry.Id);
          }
        }
      }
    }

    /// <summary>
    /// Turns the flat topic list into bundles. Locale prefixes are stripped and topics whose locale
    /// the help center lacks are dropped. The rest are sorted so each locale-free path forms one
    /// run with the target locale first, and duplicate locales are removed. Each run's first topic
    /// becomes the main article, with the others as its translations.
    /// </summary>
    private List<ArticleTopics> GroupTopicsByLocaleFreePath()
    {
      var localized = new List<LocalizedTopic>(_localTopicsData.Count);
      var targetLocale = TargetLocale;

      foreach (var path in _localTopicsData.Keys)
      {
        var pathString = path.ToString();
        var localePrefix = targetLocale;
        // For example, "fr-fr/Content/a.htm" with "fr-fr" among the target locales gives the
        // prefix "fr-fr" and the locale-free path "Content/a.htm". Without a matching prefix, the
        // prefix is taken to be the target locale.
        if (TryGetLocalePrefix(pathString, out var prefixLength))
        {
          localePrefix = pathString.Substring(0, prefixLength);
          pathString = pathString.Substring(prefixLength + 1);
        }

        // The locale comes from the topic's own metadata, not from its folder, and LocaleMismatch
        // records when the two disagree.
        var locale = GetLocale(path);
        if (Array.IndexOf(Client.Locales, locale) == -1)
        {
          Logger.LogWarning(new LogEntry
          {
            ErrorID = 10195,
            Message = $"Locale '{locale}' of topic '{path}' is not configured for this organization, the topic will be ignored.",
            Subsystem = S.Get(93, "Publisher")
          });
          continue;
        }

        localized.Add(new LocalizedTopic(pathString, locale, localePrefix != locale, path));
      }

      // Sorts by locale-free path, then puts the target locale first and other locales in ordinal
      // order. Next come topics whose folder matches their locale before mismatched ones, and last
      // the full path, so the result does not depend on dictionary order. For "a.htm" in en-us
      // (target), fr-fr and de-de, this yields en-us, de-de, fr-fr.
      localized.Sort((a, b) =>
                     {
                       var comparison = string.CompareOrdinal(a.LocaleFreePath, b.LocaleFreePath);
                       if (comparison != 0)
                       {
                         return comparison;
                       }

                       comparison = string.CompareOrdinal(a.Locale, b.Locale);
                       if (comparison != 0)
                       {
                         if (string.Equals(a.Locale, targetLocale, StringComparison.Ordinal))
                         {
                           return -1;
                         }

                         if (string.Equals(b.Locale, targetLocale, StringComparison.Ordinal))
                         {
                           return 1;
                         }

                         return comparison;
                       }

                       if (a.LocaleMismatch != b.LocaleMismatch)
                       {
                         return a.LocaleMismatch ? 1 : -1;
                       }

                       return string.CompareOrdinal(a.Path.ToString(), b.Path.ToString());
                     });

      // After sorting, two topics with the same path and locale are adjacent, so comparing with
      // the last kept entry is enough. The one kept is the one the sort put first, which prefers a
      // matching folder.
      var deduped = new List<LocalizedTopic>(localized.Count);
      foreach (var entry in localized)
      {
        if (deduped.Count > 0)
        {
          if (deduped[deduped.Count - 1].LocaleFreePath == entry.LocaleFreePath)
          {
            if (deduped[deduped.Count - 1].Locale == entry.Locale)
            {
              Logger.LogWarning(new LogEntry
              {
                ErrorID = 10195,
                Message = $"Topic '{entry.Path}' with locale '{entry.Locale}' will be ignored because another translation with the same locale already exists: '{deduped[deduped.Count - 1].Path}'.",
                Subsystem = S.Get(93, "Publisher")
              });
              continue;
            }
          }
        }

        deduped.Add(entry);
      }

      var grouped = new List<ArticleTopics>();
      // Cuts the sorted list into runs of equal locale-free path. For en-us a.htm, de-de a.htm and
      // de-de b.htm, this gives bundle a with main locale en-us and one de-de translation, and
      // bundle b with main locale de-de and no translations. The target locale is the main locale
      // only when present.
      for (var i = 0; i < deduped.Count; )
      {
        var groupStart = i;
        var next = i + 1;
        while (next < deduped.Count && deduped[groupStart].LocaleFreePath == deduped[next].LocaleFreePath)
        {
          next++;
        }

        var translations = new (string, Url)[next - groupStart - 1];
        for (var j = groupStart + 1; j < next; j++)
        {
          translations[j - groupStart - 1] = (deduped[j].Locale, deduped[j].Path);
        }

        grouped.Add(new ArticleTopics(deduped[groupStart].LocaleFreePath, deduped[groupStart].Locale, deduped[groupStart].Path, translations));
        i = next;
      }

      return grouped;
    }

    /// <summary>
    /// Works only for localized projects. The first target locale that, followed by a slash, starts
    /// the path (ignoring case) wins. The reported length excludes the slash, which callers skip
    /// themselves.
    /// </summary>
    private bool TryGetLocalePrefix(string path, out int prefixLength)
    {
      prefixLength = 0;
      if (!Localized)
      {
        return false;
      }

      foreach (var locale in TargetLocales)
      {
        if (path.StartsWith($"{locale}/", StringComparison.OrdinalIgnoreCase))
        {
          prefixLength = locale.Length;
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Returns the locale of the folder a topic sits in, or the target locale when the project is
    /// not localized or no locale folder matches.
    /// </summary>
    private string GetFallbackLocale(Url rel)
    {
      if (!Localized)
      {
        return TargetLocale;
      }

      var s = rel.ToString();
      return TryGetLocalePrefix(s, out var prefixLength) ? s.Substring(0, prefixLength) : TargetLocale;
    }

    /// <summary>
    /// Looks up the log in this order: the locale-free path (only for bundles with translations), a
    /// path built from the main locale and main path (only for bundles without), the main path,
    /// then each translation path. A record counts only if its ID is a known remote article, so a
    /// translation ID or an article deleted remotely is never a hit.
    /// </summary>
    private bool TryFindArticleInLogRecords(ArticleTopics bundle, out ZendeskLogEntry entry)
    {
      if (bundle.Translations.Length != 0 && HasHit(bundle.LocaleFreePath, out entry))
      {
        return true;
      }

      if (bundle.Translations.Length == 0 && HasHit(new Url($"{bundle.MainLocale}/{bundle.MainPath}", UrlParseOptions.AllowRelative), out entry))
      {
        return true;
      }

      if (HasHit(bundle.MainPath, out entry))
      {
        return true;
      }

      foreach (var (_, path) in bundle.Translations)
      {
        if (HasHit(path, out entry))
        {
          return true;
        }
      }

      return false;

      bool HasHit(Url u, out ZendeskLogEntry found)
      {
        return _xmlLogRecords.TryGetValue(u, out found) && KnownArticles.ContainsKey(found.Id);
      }
    }

    /// <summary>
    /// Claims the article for the bundle, keeps the category recorded in the log, and queues
    /// updates. logEntry is null when the match came from the title search, and that always forces
    /// an update.
    /// </summary>
    private void RegisterMappings(ArticleTopics bundle, ulong articleId, ZendeskLogEntry logEntry)
    {
      bundle.ArticleId = articleId;

      var mainPath = bundle.MainPath;
      AddArticleMapping(mainPath, articleId);
      Logger.Log($"'{mainPath}' maps to article {articleId}.");

      if(logEntry != null)
      {
        if(logEntry.CategoryId != null)
        {
          RelToCatID[mainPath] = (ulong)logEntry.CategoryId;
        }
      }
      // The article is updated when overwriting everything, when no log entry exists, when the
      // checksum changed, or when the remote article's locale differs from the bundle's main
      // locale. Otherwise its body is left untouched.
      if (Publisher.OverwriteAllFiles || logEntry == null || logEntry.Checksum != _localTopicsData[mainPath].Checksum || KnownArticles[articleId].LocaleLiteral != bundle.MainLocale)
      {
        ToUpdateArticle.Add(mainPath);
      }

      // A translation is created when the article lacks that locale. Otherwise it is mapped to the
      // existing translation and updated when overwriting everything, when its path has no log
      // entry, when the logged ID differs, or when its checksum changed.
      var knownTranslations = KnownArticleTranslations[articleId];
      foreach (var (locale, translationPath) in bundle.Translations)
      {
        var idx = knownTranslations.FindIndex(x => x.Locale == locale);
        if (idx == -1)
        {
          Logger.Log($"Article {articleId} has no '{locale}' translation, registering '{translationPath}' for creation.");
          ToCreateTranslation.Add((translationPath, bundle.MainPath));
        }
        else
        {
          var translationId = knownTranslations[idx].Id;
          AddTranslationMapping(translationPath, translationId);
          Logger.Log($"'{translationPath}' maps to translation {translationId}.");

          if (Publisher.OverwriteAllFiles || !_xmlLogRecords.TryGetValue(translationPath, out var translationLogEntry) || translationLogEntry.Id != translationId ||
              translationLogEntry.Checksum != _localTopicsData[translationPath].Checksum)
          {
            ToUpdateTranslation.Add((translationPath, bundle.MainPath));
          }
        }
      }
    }

    /// <summary>
    /// It may be possible that resources like menu buttons and search hints contained "Table of Contents" specific
    /// titles which were not topics in the project, and were instead localized strings in the publishing set.
    /// For matching these with corresponding articles we will need to check article titles against categories and
    /// sections. With mismatches identified because an article exists with the locale we want to publish this to
    /// but no article exists yet with this title.
    /// </summary>
    private async Task FixPossibleMismatches(List<ArticleTopics> all)
    {
      // Matches still-unmatched bundles to unclaimed remote articles by exact title, section and
      // locale. Each bundle is tried first in the section its TOC position gives, when that
      // differs from DefaultSection, and then in DefaultSection. The first candidate that fits is
      // claimed with no log entry.
      var cats = UseTOCForCategoriesAndSections ? await GetSectionMappings() : null;
      var needMatch = new List<ArticleTopics>();
      var topMatches = new List<(ArticleTopics Topics, ulong SectionId)>();
      var knownSectionSet = new HashSet<ulong>();
      var knownLocales = new HashSet<string>();
      // Identify topics that were not matched in the prior step.
      foreach (var bundle in all)
      {
        if(bundle.ArticleId != null)
        {
          continue;
        }
        needMatch.Add(bundle);
        if(bundle.MainLocale != TargetLocale)
        {
          knownLocales.Add(bundle.MainLocale);
        }

        // cats is read only when the TOC defines structure, so its null value in the other case is
        // never used.
        if(UseTOCForCategoriesAndSections == false || cats.TryGetValue(bundle.MainPath, out var catId) == false || (ulong)catId == DefaultSection)
        {
          continue;
        }

        knownSectionSet.Add((ulong)catId);
        topMatches.Add((bundle, (ulong)catId));
      }

      // Every unmatched bundle also gets a DefaultSection candidate, placed after all the
      // TOC-section candidates.
      foreach (var bundle in needMatch)
      {
        topMatches.Add((bundle, DefaultSection));
      }

      // Gather all articles we might match to.
      var titleToArticles = new Dictionary<string, List<(ulong SectionId, string Locale, ulong MatchPoolId)>>();
      // The title index holds only unclaimed articles in DefaultSection or in a section some
      // bundle expects. They are listed under each translation title whose locale is the target
      // locale or the main locale of an unmatched bundle.
      foreach (var knownArticle in KnownArticles)
      {
        var articleId = knownArticle.Key;
        if(MappedArticles.Contains(articleId))
        {
          continue;
        }
        var article = knownArticle.Value;
        if(article.SectionId == null)
        {
          continue;
        }
        var sectionId = (ulong)article.SectionId;
        if (sectionId != DefaultSection && knownSectionSet.Contains(sectionId) == false)
        {
          continue;
        }
        foreach (var translation in KnownArticleTranslations[articleId])
        {
          if (translation.Locale != TargetLocale && knownLocales.Contains(translation.Locale) == false)
          {
            continue;
          }
          if (titleToArticles.TryGetValue(translation.Title, out var candidates) == false)
          {
            titleToArticles[translation.Title] = candidates = new();
          }
          candidates.Add((sectionId, translation.Locale, articleId));
        }
      }

      // Analyze whether or not articles discovered under certain sections really do belong
      // to topics already known to be in those sections. If so, register all translations
      // as updates instead of creates.
      foreach (var (bundle, expectedSectId) in topMatches)
      {
        // Do not handle topics that already have an article associated, would not be sure what would happen.
        if (bundle.ArticleId != null)
        {
          continue;
        }

        // Gather all variations of the title possible.
        var title = GetTitle(bundle.MainPath);
        if (titleToArticles.TryGetValue(title, out var matches) == false)
        {
          continue;
        }

        // All three checks (section, locale and claim) are required. MappedArticles is rechecked
        // because an earlier bundle in this loop may already have claimed the article.
        foreach (var (sectId, locale, artId) in matches)
        {
          // We require the same locale to match because if the main locale matches we have already identified
          // the relationship, and if this locale doesn't match, it may actually change the article, which creates
          // a problem.
          if (sectId != expectedSectId || locale != bundle.MainLocale || MappedArticles.Contains(artId))
          {
            continue;
          }

          Logger.Log($"'{bundle.MainPath}' matched article {artId} in section {sectId} by title '{title}'.");
          RegisterMappings(bundle, artId, null);
          break;
        }
      }
    }

    /// <summary>
    /// Writes one entry per mapped path that still has local data, with its current checksum, its
    /// article or translation ID and any category ID recorded for that path. Paths without local
    /// data are left out of the log.
    /// </summary>
    private void BuildPendingLogEntries()
    {
      // Flatten path-id maps into log entries.
      _pendingLogEntries = new();

      foreach (var topicMap in ArticleMappings)
      {
        var path = topicMap.Key;
        if (_localTopicsData.TryGetValue(path, out var topicFileData))
        {
          _pendingLogEntries.Add(new(path.ToString(), topicFileData.Checksum, topicMap.Value, RelToCatID.TryGetValue(path, out var catId) ? catId : null));
        }
      }

      foreach (var topicMap in TranslationMappings)
      {
        var path = topicMap.Key;
        if (_localTopicsData.TryGetValue(path, out var topicFileData))
        {
          _pendingLogEntries.Add(new (path.ToString(), topicFileData.Checksum, topicMap.Value, RelToCatID.TryGetValue(path, out var catId) ? catId : null));
        }
      }
    }
    #endregion

    /// <summary>
    /// Returns false only when the new entries and the old log records match one to one on path,
    /// checksum, ID and category. Any difference in count or content forces the log to be written
    /// again.
    /// </summary>
    public override bool ForceLogReupload()
    {
      if(_pendingLogEntries == null)
      {
        BuildPendingLogEntries();
      }
      if(_pendingLogEntries.Count != _xmlLogRecords.Count)
      {
        return true;
      }

      foreach (var pendingEntry in _pendingLogEntries)
      {
        if (!_xmlLogRecords.TryGetValue(new Url(pendingEntry.Path, UrlParseOptions.AllowRelative), out var loggedRecord))
        {
          return true;
        }
        if (loggedRecord.Checksum == pendingEntry.Checksum && loggedRecord.Id == pendingEntry.Id && loggedRecord.CategoryId == pendingEntry.CategoryId)
        {
          continue;
        }
        return true;
      }

      return false;
    }

    /// <summary>
    /// Runs one publish step, then advances the main progress by one and throws if the run was
    /// aborted, so an abort takes effect between steps.
    /// </summary>
    public async Task RunAsync(Func<Task> a, string statement)
    {
      Logger.Log(statement);
      await a();
      ExecContext.IncProgress(1);
      ExecContext.ThrowOnAborted();
    }

    /// <summary>
    /// The cleanup runs even when publishing throws.
    /// </summary>
    public override async Task PostProcessAndUploadFilesAsync()
    {
      try
      {
        await PublishToZendeskAsync();
      }
      finally
      {
        await CleanupExportedProjectsAsync();
      }
    }

    /// <summary>
    /// Infers Zendesk structural data from the TOC and publishes the topics in the project to a Zendesk environment.
    /// </summary>
    private async Task PublishToZendeskAsync()
    {
      // Reconciliation comes first and fills every queue. The steps after it depend on one
      // another's order, as the comments below explain.
      ExecContext.EnableTaskbarProgress = true;
      // Seven progress steps are dropped when the TOC does not define structure, one for each call
      // in the conditional block below.
      var steps = 21;
      if (UseTOCForCategoriesAndSections == false)
      {
        steps -= 7;
      }
      ExecContext.SetProgress(0, steps);

      // Analyze and map relationships between files and Zendesk articles.
      await ReconcileTopicsWithZendeskArticlesAsync();
      // Existing remote URLs go into RelToRemote before the theme step transforms topics, so links
      // to already-published topics resolve.
      await RunAsync(LoadRemotePathsAsync, "Loading article data.");
      await RunAsync(CreateThemeAsync, S.Get(22, "Creating theme components."));
      await RunAsync(LoadIndexTerms, S.Get(23, "Loading index terms."));
      await RunAsync(CalculateTocStructures, S.Get(84, "Calculating TOC structures."));
      // Structure is built before any article is placed. GetSection fills its cache on first use,
      // which comes after this block, so sections created here are already in that cache.
      if (UseTOCForCategoriesAndSections)
      {
        await RunAsync(CreateCategoriesAsync, S.Get(24, "Creating categories."));
        await RunAsync(CreateSectionsAsync, S.Get(25, "Creating sections."));
        await RunAsync(UpdateSectionsAsync, S.Get(73, "Updating sections."));
        await RunAsync(CreateCategoryTranslationsAsync, S.Get(26, "Creating category translations."));
        await RunAsync(CreateSectionTranslationsAsync, S.Get(27, "Creating section translations."));
        await RunAsync(UpdateCategoryTranslationsAsync, S.Get(28, "Updating category translations."));
        await RunAsync(UpdateSectionTranslationsAsync, S.Get(29, "Updating section translations."));
      }

      // Attachments are uploaded and placeholders created before any body is sent, so PatchUrl can
      // point links at every attachment, article and translation, including ones created in this
      // run.
      await RunAsync(DeleteArticleTranslationsAsync, S.Get(30, "Deleting obsolete articles."));
      await RunAsync(DeleteOldAttachmentsAsync, S.Get(74, "Deleting old attachments."));
      await RunAsync(CreateAttachmentsAsync, S.Get(31, "Creating article attachments."));
      await RunAsync(CreateArticlesAsync, S.Get(32, "Creating articles."));
      await RunAsync(CreateArticleTranslationsAsync, S.Get(33, "Creating article translations."));
      await RunAsync(UpdateArticlesAsync, S.Get(52, "Updating articles."));
      await RunAsync(SyncLabelsAsync, "Synchronizing labels.");
      // Bodies are sent only after every placeholder exists. Pruning runs last so that sections
      // have received their articles before being judged empty.
      await RunAsync(UpdateArticleTranslationsAsync, S.Get(34, "Updating article tranlsations."));
      await RunAsync(PruneEmptyCreatedStructuralsAsync, S.Get(36, "Cleaning up unused categories and sections."));
    }

    /// <summary>
    /// For each article being updated whose topic is in the ticketing locale, deletes every
    /// attachment except the publish log, so CreateAttachmentsAsync can upload fresh copies. A
    /// failed deletion only logs a warning.
    /// </summary>
    private async Task DeleteOldAttachmentsAsync()
    {
      ExecContext.SetProgress2(0, ToUpdateArticle.Count);
      var sLocale = Client.TicketingCurrentLocale.LocaleLiteral.ToLower();
      var uName = GetUniqueName(Publisher.ZipFile, false);
      foreach (var item in ToUpdateArticle)
      {
        var locale = GetLocale(item);
        if (locale == sLocale && ArticleMappings.TryGetValue(item, out var articleId))
        {
          var attachments = await Client.GetAttachmentsAsync(articleId);
          foreach (var attachment in attachments)
          {
            if (attachment.FileName.EqualsIgnoreCase(uName))
            {
              continue;
            }

            Logger.Log($"Deleting file attachment {attachment.ContentUrl}");
            try
            {
              await Client.DeleteAttachmentAsync(attachment.Id.Value);
            }
            catch (Exception ex)
            {
              ExecContext.LogWarning(new LogEntry
              {
                File = item.ToFileSystemPath(),
                ErrorID = 10178,
                Message = string.Format(S.Get(78, "Deleting attachment returned error: {0}"), ex.Message),
                Subsystem = S.Get(82, "Publisher")
              });
            }
          }
        }

        ExecContext.IncProgress2(1);
      }
    }

    /// <summary>
    /// Creates an empty placeholder for each new main topic in the section its TOC position gives,
    /// or in DefaultSection. It then records the article's ID and URL, so links to it resolve
    /// before bodies are uploaded.
    /// </summary>
    private async Task CreateArticlesAsync()
    {
      ExecContext.SetProgress2(0, ToCreateArticle.Count);
      foreach (var rel in ToCreateArticle)
      {
        ExecContext.ThrowOnAborted();
        Logger.Log(string.Format(S.Get(38, "Adding article {0}"), rel));
        var article = await Client.CreateArticlePlaceholderAsync(new Section
        {
          Id = await GetSection(rel)
        }, UserVisibility, PermissionGroup, GetTitle(rel), GetLocale(rel));
        AddArticleMapping(rel, (ulong)article.Id);
        KnownArticles.Add((ulong)article.Id, article);
        RelToRemote[rel] = new Url(article.HtmlUrl, UrlParseOptions.AllowRelative);
        ExecContext.IncProgress2(1);
      }
    }

    /// <summary>
    /// The owning article's ID comes from ArticleMappings, which reconciliation fills for matched
    /// articles and CreateArticlesAsync, run just before, fills for new ones. The indexer throws if
    /// neither did.
    /// </summary>
    private async Task CreateArticleTranslationsAsync()
    {
      ExecContext.SetProgress2(0, ToCreateTranslation.Count);
      foreach (var (rel, articlePath) in ToCreateTranslation)
      {
        ExecContext.ThrowOnAborted();
        Logger.Log(string.Format(S.Get(39, "Adding article translation {0}"), rel));
        var result = await Client.CreateTranslationPlaceholderAsync((ulong)ArticleMappings[articlePath], GetTitle(rel), GetLocale(rel));
        AddTranslationMapping(rel, (ulong)result.Id);
        RelToRemote[rel] = new Url(result.HtmlUrl, UrlParseOptions.AllowRelative);
        ExecContext.IncProgress2(1);
      }
    }

    /// <summary>
    /// Sends the body of every created and updated article and translation. GetBody runs again at
    /// this point, when RelToRemote knows every remote URL.
    /// </summary>
    private async Task UpdateArticleTranslationsAsync()
    {
      ExecContext.SetProgress2(0, ToCreateArticle.Count + ToUpdateArticle.Count + ToCreateTranslation.Count + ToUpdateTranslation.Count);
      foreach (var rel in ToCreateArticle)
      {
        await UploadBodyAsync(rel, rel);
      }

      foreach (var rel in ToUpdateArticle)
      {
        await UploadBodyAsync(rel, rel);
      }

      foreach (var (rel, articlePath) in ToCreateTranslation)
      {
        await UploadBodyAsync(rel, articlePath);
      }

      foreach (var (rel, articlePath) in ToUpdateTranslation)
      {
        await UploadBodyAsync(rel, articlePath);
      }
    }

    /// <summary>
    /// The body is sent to the owning article in the topic's own locale; for main topics the path
    /// and the owner are the same. When the owner has no mapping nothing is sent, but progress
    /// still advances.
    /// </summary>
    private async Task UploadBodyAsync(Url rel, Url articlePath)
    {
      ExecContext.ThrowOnAborted();
      Logger.Log($"Uploading content of '{rel}'.");
      if (ArticleMappings.TryGetValue(articlePath, out var articleId))
      {
        await Client.UpdateArticleTranslationAsync(articleId, GetTitle(rel), GetBody(ToAbsolute(rel)), GetLocale(rel));
      }
      ExecContext.IncProgress2(1);
    }

    /// <summary>
    /// For each main topic, the desired labels are its collected keywords and concepts with commas
    /// removed ("a,b" becomes "ab"), plus DefaultLabels. With pruning, existing labels outside that
    /// set are removed, and desired labels not already present are added. Names compare ordinally,
    /// so differences in case count.
    /// </summary>
    private async Task SyncLabelsAsync()
    {
      ExecContext.SetProgress2(0, ArticleMappings.Count);
      foreach (var mapping in ArticleMappings)
      {
        ExecContext.ThrowOnAborted();
        var rel = mapping.Key;
        var articleId = mapping.Value;
        var locale = GetLocale(rel);
        var labelsToApply = new HashSet<string>(StringComparer.Ordinal);
        if (Labels.TryGetValue(rel, out var labels))
        {
          foreach (var label in labels)
          {
            labelsToApply.Add(label.Replace(",", string.Empty));
          }
        }
        labelsToApply.UnionWith(DefaultLabels);
        var existing = await Client.GetLabelsAsync(locale, articleId);
        var labelNamesKept = new HashSet<string>(StringComparer.Ordinal);
        foreach (var label in existing)
        {
          if (!PruneLabels || labelsToApply.Contains(label.Name))
          {
            labelNamesKept.Add(label.Name);
            continue;
          }
          Logger.Log($"Removing label '{label.Name}' from the label list for topic '{rel}'.");
          await Client.DeleteLabelAssociationAsync(articleId, locale, label.Id.Value);
        }
        foreach (var desiredLabel in labelsToApply)
        {
          if (!labelNamesKept.Contains(desiredLabel))
          {
            Logger.Log(string.Format(S.Get(42, "Creating label '{0}' on topic '{1}.'"), desiredLabel, rel));
            await Client.AddLabelAsync(articleId, locale, desiredLabel);
          }
        }
        ExecContext.IncProgress2(1);
      }
    }

    /// <summary>
    /// Reads each index chunk file, rewrites its JavaScript module text into JSON, and adds each
    /// index term as a label for every topic the term lists. Entries under "Extended" add their
    /// sub-key as the label instead.
    /// </summary>
    private Task LoadIndexTerms(Dictionary<IUrl, List<string>> store)
    {
      // Pairs of (find, replace): the wrapper call is removed, single quotes become double quotes,
      // and the listed one-letter keys become quoted keys.
      var chars = new []
      {
        new [] { "define(", string.Empty },
        new [] { ");", string.Empty },
        new [] { "'", "\"" },
        new [] { "l:", "\"l\":" },
        new [] { "u:", "\"u\":" },
        new [] { "t:", "\"t\":" },
        new [] { "e:", "\"e\":" },
        new [] { "r:", "\"r\":" },
        new [] { "f:", "\"f\":" }
      };
      // The key replacements apply only after "{" or ",", so "{t:'x',u:1}" becomes
      // {"t":"x","u":1}.
      var colon = new[] { "{", "," };
      var files = FileSystem.Shared.CollectFiles(Publisher.SourceFolder.AddFolder("Data"),
        "Index_Chunk*.js", FileTreeOperation.Recursive, HiddenAttributeOperation.None);
      var prefix = string.Empty;
      // In a localized project the project-locale chunks are read too, and every term path then
      // gets the project-locale prefix.
      if (Localized)
      {
        files.AddRange(FileSystem.Shared.CollectFiles(Publisher.SourceFolder.AddFolder($@"{ProjectLocale}\Data"),
          "Index_Chunk*.js", FileTreeOperation.Recursive, HiddenAttributeOperation.None));
        prefix = $"{ProjectLocale}/";
      }
      foreach (var file in files)
      {
        var content = FileSystem.Shared.ReadStringFromDisk(file);
        foreach (var special in chars)
        {
          if(special.First().EndsWith(":"))
          {
            foreach (var colonThing in colon)
            {
              content = content.Replace(colonThing + special.First(), colonThing + special.Last());
            }
          }
          else
          {
            content = content.Replace(special.First(), special.Last());
          }
        }
        var index = Codecs.Json.Decode<PublishingKit.Index>(Encoding.UTF8.GetBytes(content));
        foreach (var key in index.Keys)
        {
          if (index[key].Items != null)
          {
            foreach (var item in index[key].Items)
            {
              IUrl parsedKey = new Url(new Url(prefix, UrlParseOptions.AllowRelative), item.Url.NormalizedPlainPath);
              if(!store.ContainsKey(parsedKey))
              {
                store[parsedKey] = new List<string>();
              }
              store[parsedKey].AddUnique(key);
            }
          }

          // Extended entries are keyed by their plain path, without the locale prefix.
          if (index[key]?.Extended != null)
          {
            foreach (var loc in index[key].Extended.Keys)
            {
              if (index[key]?.Extended != null)
              {
                if (index[key].Extended[loc]?.Items != null)
                {
                  foreach (var item in index[key].Extended[loc].Items)
                  {
                    IUrl parsedKey = new Url(item.Url.NormalizedPlainPath, UrlParseOptions.AllowRelative);
                    if(!store.ContainsKey(parsedKey))
                    {
                      store[parsedKey] = new List<string>();
                    }
                    store[parsedKey].AddUnique(loc);
                  }
                }
              }
            }
          }
        }
      }
      return Task.CompletedTask;
    }

    /// <summary>
    /// Labels come from the index only when KeywordsForLabels is set.
    /// </summary>
    protected Task LoadIndexTerms()
    {
      if (!KeywordsForLabels)
      {
        return Task.CompletedTask;
      }

      return LoadIndexTerms(Labels);
    }

    /// <summary>
    /// For each locale's TOC, records the top-level entries as category titles. For each category,
    /// it records as section titles the entries of a linked .fltoc file and all its descendant
    /// entries, in document order with depth flattened.
    /// </summary>
    protected Task CalculateTocStructures()
    {
      if (!UseTOCForCategoriesAndSections)
      {
        return Task.CompletedTask;
      }
      var localeToTocFile = GetAllTocs();
      foreach (var lang in localeToTocFile.Keys)
      {
        LocaleToCatNames[lang] = new List<string>();
        LocaleToSectionDefinitions[lang] = new Dictionary<string, List<string>>();
        var xpath = "/CatapultToc/TocEntry";
        var tocEntries = localeToTocFile[lang].Item1.SelectNodes(xpath);
        LocaleToCatNames[lang] = new List<string>();
        foreach (XmlNode tocEntry in tocEntries)
        {
          var curFile = localeToTocFile[lang].Item2;
          var catName = GetTocNodeTitle(tocEntry, curFile);
          LocaleToCatNames[lang].Add(catName);
          LocaleToSectionDefinitions[lang][catName] = new List<string>();
          var linkedToc = tocEntry.SelectSingleNode("@Link");
          if (linkedToc != null)
          {
            var tocItemPath = Publisher.ProjectFolder.AddFile(linkedToc.Value);
            if (tocItemPath.HasExtensionIn("fltoc"))
            {
              var doc = new XmlDocument();
              XmlDocumentWrapper.Load(doc, tocItemPath);
              var linkedTocEntries = doc.SelectNodes(xpath);
              foreach (XmlNode linkedTocEntry in linkedTocEntries)
              {
                LocaleToSectionDefinitions[lang][catName].Add(GetTocNodeTitle(linkedTocEntry, curFile));
              }
            }
          }
          var childrenTocEntries = tocEntry.SelectNodes("descendant::TocEntry");
          foreach (XmlNode tocEntryChild in childrenTocEntries)
          {
            LocaleToSectionDefinitions[lang][catName].Add(GetTocNodeTitle(tocEntryChild, curFile));
          }
        }
      }
      return Task.CompletedTask;
    }

    /// <summary>
    /// Collects the top-level TOC entries that become categories, mapping each title to a relative
    /// URL that is locale-prefixed when localized. Entries excluded by conditions and childless
    /// topic entries are skipped. An entry that merges a .fltoc or .flbrs file is replaced by that
    /// file's own top-level entries, followed one level deep only, because the recursive call
    /// passes chase as false.
    /// </summary>
    protected void InjectCategories(Dictionary<string, IUrl> nameToUrl, List<string> names, XmlDocument doc, bool chase = true)
    {
      var nodes = doc.SelectNodes("/CatapultToc/TocEntry[@Title]");
      foreach(XmlNode node in nodes)
      {
        var children = node.SelectNodes("TocEntry");
        var suffix = node.GetAttribute("Link", true)?.Value;
        var url = new Url(suffix, UrlParseOptions.AllowRelative);

        if(ConditionApplyer.Exclude(node))
        {
          continue;
        }
        // A leaf topic at the top level is an article, not a category.
        if(children.Count == 0 && IsTopic(url))
        {
          continue;
        }
        var singleDisplay = GetTocNodeTitle(node);
        var emptyLink = string.IsNullOrEmpty(suffix);
        var replaceMergeNode = node.GetAttributeBool("ReplaceMergeNode");
        var hasSupportedExtension = (IsTopic(url) || url.HasExtensionIn("fltoc;flbrs")) || emptyLink;
        if((IsTopic(url) || replaceMergeNode == false || emptyLink) && hasSupportedExtension)
        {
          names.Add(singleDisplay);
          nameToUrl[singleDisplay] = new Url(Localized ? $"{TargetLocale}{suffix}" : suffix, UrlParseOptions.AllowRelative);
        }
        else if(chase && replaceMergeNode && url.HasExtensionIn("fltoc;flbrs") && hasSupportedExtension)
        {
          // When the link does not resolve from the project folder, the path is retried relative
          // to the folder of the document being read.
          var path = ToAbsolute(url, Publisher.ProjectFolder);
          if (!path.DoesFileExist())
          {
            //NOTE: When publishing a single TOC, it's .Host property may be wrong, leading the TOC path to be wrong,
            //so we correct for that here.
            path = new Url(doc.BaseURI, UrlParseOptions.AllowRelative).ToBaseUrl().AddFile(url.ToString());
          }
          var childDoc = new XmlDocument();
          XmlDocumentWrapper.Load(childDoc, path);
          InjectCategories(nameToUrl, names, childDoc, false);
        }

        // Entries that link to other file types are warned about and not used.
        if(!hasSupportedExtension)
        {
          Logger.LogWarning(S.Get(53, "TOC link to '{0}' is not supported for mapping to Zendesk categories and sections."),
            10162, url);
        }
      }
    }

    /// <summary>
    /// If the user wants to use system TOCs for creating category data in Zendesk,
    /// this collects that information and creates the required categories.
    /// </summary>
    protected async Task CreateCategoriesAsync()
    {
      // Creates categories for master TOC entries whose title no existing category in any locale
      // has, placing them after the highest existing position. Nothing is created in Sections
      // mode, without a readable master TOC, or when there are no candidate titles.
      if(!UseTOCForCategoriesAndSections || TOCGenerationType == ZendeskTOCGenerationTypes.Sections)
      {
        return;
      }

      var masterToc = GetMasterToc();
      //NOTE: If no TOC paths exist that can be read, do not create categories.
      if (masterToc == null)
      {
        return;
      }
      var names = new List<string>();
      var nameToUrl = new Dictionary<string, IUrl>();
      InjectCategories(nameToUrl, names, masterToc);
      if(names.Count == 0)
      {
        return;
      }
      var toCreate = new List<string>();
      var startPosition = 0;
      var existing = await Client.GetCategoriesForAllLocalesAsync();
      if (existing != null && existing.Count > 0)
      {
        foreach (var name in names)
        {
          if (existing.Find(c => c.Name == name) == null)
          {
            toCreate.Add(name);
          }
        }
        foreach (var item in existing)
        {
          if (item.Position == null)
          {
            continue;
          }

          // With existing positions 0 and 3, new categories get positions 4, 5 and so on, in TOC
          // order.
          startPosition = Math.Max(startPosition, (int)item.Position + 1);
        }
      }

      ExecContext.SetProgress2(0, toCreate.Count);
      for (var i = 0; i < toCreate.Count; i++)
      {
        var item = toCreate[i];
        ExecContext.ThrowOnAborted();
        var cat = await Client.AddCategoryAsync(item, startPosition + i);
        // The category ID is stored under the entry's link URL, so it reaches the log through
        // RelToCatID.
        RelToCatID[nameToUrl[item]] = (ulong)cat.Id;
        Logger.Log(string.Format(S.Get(54, "Adding {0} to categories."), item));
        ExecContext.IncProgress2(1);
        CreatedCategories.Add(cat);
      }
    }

    /// <summary>
    /// Adds category translations in two ways. First, a translation topic whose owning main topic
    /// has a category gets a translation titled with the topic's title in its locale, unless a
    /// category with that name and culture is already listed. Second, each non-project TOC locale's
    /// i-th top-level title becomes the translation of the project locale's i-th category, when
    /// that category exists and lacks the locale.
    /// </summary>
    protected async Task CreateCategoryTranslationsAsync()
    {
      var existing = await Client.GetCategoriesAsync(Client.Locale.Name.ToLower());
      var toCreate = new List<(Url Url, ulong CategoryId)>();
      foreach (var (rel, own) in ToCreateTranslation)
      {
        if (RelToCatID.TryGetValue(own, out var catId))
        {
          toCreate.Add((rel, catId));
        }
      }

      ExecContext.SetProgress2(0, toCreate.Count);
      foreach (var (rel, id) in toCreate)
      {
        ExecContext.ThrowOnAborted();
        await Client.GetCategoryTranslationsAsync(id);
        var title = GetTitle(rel);
        var cultureInfo = CultureInfoCache.Shared.GetCultureInfo(GetLocale(rel));
        if (existing.Where(item => item.Name == title && item.Locale.Equals(cultureInfo)).Count() > 0)
        {
          continue;
        }
        Logger.Log(string.Format(S.Get(55, "Adding {0} to category translations."), rel));
        await Client.AddCategoryTranslationAsync(id, title, string.Empty, cultureInfo);
        ExecContext.IncProgress2(1);
      }
      //Categories calculated from master TOC, so only non-source locales are processed here.
      foreach (var locale in LocaleToCatNames.Keys.Where(item => item != ProjectLocale))
      {
        // Categories are paired by TOC position: the i-th entry of a locale's TOC is taken as the
        // translation of the i-th entry of the project-locale TOC.
        for (var i = 0; i < LocaleToCatNames[locale].Count; ++i)
        {
          if (LocaleToCatNames.ContainsKey(ProjectLocale) && LocaleToCatNames[ProjectLocale].Count > i)
          {
            var found = existing.Where(item => item.Name == LocaleToCatNames[ProjectLocale][i] && item.LocaleLiteral == ProjectLocale);
            if (found.Count() > 0)
            {
              var localizedCat = await Client.GetCategoryTranslationsAsync(found.First().Id);
              if (localizedCat.Where(item => item.LocaleLiteral == locale).Count() == 0)
              {
                Logger.Log(string.Format(S.Get(56, "Adding {0} to category translations."), LocaleToCatNames[locale][i]));
                await Client.AddCategoryTranslationAsync(found.First().Id,
                  LocaleToCatNames[locale][i], string.Empty, CultureInfoCache.Shared.GetCultureInfo(locale));
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Mirrors CreateCategoryTranslationsAsync for existing translations. Categories owned by
    /// updated translation topics get the topic title, and position-paired TOC titles are written
    /// only where the category already has that locale.
    /// </summary>
    protected async Task UpdateCategoryTranslationsAsync()
    {
      var toUpdate = new List<(Url Url, ulong CategoryId)>();
      foreach (var (rel, own) in ToUpdateTranslation)
      {
        if (RelToCatID.TryGetValue(own, out var catId))
        {
          toUpdate.Add((rel, catId));
        }
      }

      ExecContext.SetProgress2(0, toUpdate.Count);
      foreach (var (rel, id) in toUpdate)
      {
        ExecContext.ThrowOnAborted();
        Logger.Log(string.Format(S.Get(57, "Updating {0} in category translations."), rel));
        await Client.UpdateCategoryTranslationAsync(id, GetTitle(rel), string.Empty, GetLocale(rel));
        ExecContext.IncProgress2(1);
      }
      var existing = await Client.GetCategoriesAsync(Client.Locale.Name.ToLower());
      //Categories calculated from master TOC, so only non-source locales are processed here.
      foreach (var locale in LocaleToCatNames.Keys.Where(item => item != ProjectLocale))
      {
        for (var i = 0; i < LocaleToCatNames[locale].Count; ++i)
        {
          if (LocaleToCatNames.ContainsKey(ProjectLocale) && LocaleToCatNames[ProjectLocale].Count > i)
          {
            var found = existing.Where(item => item.Name == LocaleToCatNames[ProjectLocale][i] && item.LocaleLiteral == ProjectLocale);
            if (found.Count() > 0)
            {
              var localizedCat = await Client.GetCategoryTranslationsAsync(found.First().Id);
              if (localizedCat.Where(item => item.LocaleLiteral == locale).Count() > 0)
              {
                Logger.Log(string.Format(S.Get(58, "Updating {0} in category translations."), LocaleToCatNames[locale][i]));
                await Client.UpdateCategoryTranslationAsync(found.First(),
                  LocaleToCatNames[locale][i], string.Empty, CultureInfoCache.Shared.GetCultureInfo(locale));
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Walks every TOC path (category title, then section titles, joined by the delimiter) and
    /// creates the missing sections: only the first level below the category, or every level when
    /// CreateSubSections is on. New sections are added to the in-memory structure so later paths
    /// see them, and are recorded in CreatedSections for pruning.
    /// </summary>
    protected async Task CreateSectionsAsync()
    {
      if (!UseTOCForCategoriesAndSections)
      {
        return;
      }

      var existingStructure = await GetExistingCategoriesAndSections();
      // In Sections mode paths start with the default category's name, so parts[0] then names that
      // category.
      var paths = GetTocPaths(GetDefaultCategoryName(existingStructure), true);
      ExecContext.SetProgress2(0, paths.Item2.Values.Count);
      var catString = string.Empty;
      var startPosition = 0;
      var offset = 0;
      // offset counts TOC paths since the last change of category title and is added to
      // startPosition, spreading new sections out in TOC order.
      foreach (var path in paths.Item1)
      {
        ExecContext.ThrowOnAborted();
        var pathString = paths.Item2[path];
        var parts = pathString.Split(TocPathDelimiter);

        // Outside Sections mode, a single-part path is a top-level topic that has no section.
        if (parts.Length > 1)
        {
          var cat = existingStructure.Keys.Where(item => item.Name == parts[0]);
          if (cat.Count() > 0)
          {
            for (var i = 1; i < (CreateSubSections ? parts.Length : 2); ++i)
            {
              // In CategoriesAndSections mode the section goes under the category named by the
              // path; otherwise it goes under DefaultCategory.
              var parentSect = TOCGenerationType == ZendeskTOCGenerationTypes.CategoriesAndSections
                                 ? cat.First()
                                 : existingStructure.Keys.Where(item => item.Id == DefaultCategory).First();
              var parentSection = FindParentSection(parentSect, existingStructure, parts);
              // On a new category title the start position is reset. An existing section with this
              // level's name keeps its position as the start; otherwise new sections start after
              // the category's current section count.
              if (parts[0] != catString)
              {
                catString = parts[0];
                offset = 0;
                var existing = existingStructure[parentSect].Where(item => item.Name == parts[i]);
                Section existingSect = null;
                if (existing.Count() > 0)
                {
                  existingSect = existing.First();
                }
                if (existingSect != null)
                {
                  startPosition = (int)existingSect.Position;
                }
                else
                {
                  startPosition = existingStructure[parentSect].Count;
                }
              }

              // Keeps the path up to level i and appends a placeholder segment, because
              // FindParentSection drops the last segment. The result is the section whose full
              // path is exactly that prefix: for Cat, A, B at level 1 it finds the section Cat >
              // A.
              var childParts = new List<string>(parts.Where(x => Array.IndexOf(parts, x) <= i));
              childParts.Add("bogus");
              var childSection = FindParentSection(parentSect, existingStructure, childParts.ToArray());
              // nested counts the children of the parent section, or is 1 when there is no parent
              // section.
              int nested = parentSection == null ? 1 : existingStructure[parentSect].Where(item => item.ParentSectionId == parentSection.Id).Count();
              // A level is skipped when its section already exists, when the path has seven or
              // more parts, or when the parent section already has 200 children.
              if(childSection != null || parts.Length >= 7 || nested >= 200)
              {
                continue;
              }

              Section created = null;
              // Without sub-sections, or when no parent section exists, the section is created at
              // the top level of the category. Otherwise it is created under the parent section,
              // falling back to the top level with a warning when that request throws
              // HttpWebException. A missing parent ID in the reply is filled in so later path
              // lookups see the nesting.
              if (CreateSubSections == false || parentSection == null)
              {
                created = await Client.AddSectionAsync((ulong)parentSect.Id, parts[i], string.Empty, startPosition + offset);
              }
              else if (CreateSubSections)
              {
                try
                {
                  created = await Client.AddSectionToSectionAsync((ulong)parentSect.Id, (ulong)parentSection.Id,
                    parts[i], string.Empty, startPosition + offset);
                  if (created.ParentSectionId == null)
                  {
                    created.ParentSectionId = parentSection.Id;
                  }
                }
                catch (HttpWebException)
                {
                  ExecContext.LogWarning(S.Get(86, "Sub sections appear to be unavailable for {0}."), 10176, Publisher.Host);
                  created = await Client.AddSectionAsync((ulong)parentSect.Id, parts[i], string.Empty, startPosition + offset);
                }
              }
              existingStructure[cat.First()].Add(created);
              CreatedSections.Add(created);
              Logger.Log(string.Format(S.Get(75, "Adding section {0}"), parts[i]));
              created = null;
            }
          }
        }

        ++offset;
        ExecContext.IncProgress2(1);
      }
    }

    /// <summary>
    /// Moves sections to the parent their TOC path gives. For each path, the section whose full
    /// path equals it is re-parented under the section matching the path minus its last part,
    /// passing a null parent when none matches. If that update throws, it is retried without a
    /// parent argument.
    /// </summary>
    public async Task UpdateSectionsAsync()
    {
      var existingStructure = await GetExistingCategoriesAndSections();
      var paths = GetTocPaths(GetDefaultCategoryName(existingStructure), true);
      ExecContext.SetProgress2(0, paths.Item2.Values.Count);
      foreach (var path in paths.Item1)
      {
        ExecContext.ThrowOnAborted();
        var pathString = paths.Item2[path];
        var parts = pathString.Split(TocPathDelimiter);
        if (parts.Length > 1)
        {
          var cat = existingStructure.Keys.Where(item => item.Name == parts[0]);
          if (cat.Count() > 0)
          {
            for (var l = 1; l < (CreateSubSections ? parts.Length : 2); ++l)
            {
              var parentSect = TOCGenerationType == ZendeskTOCGenerationTypes.CategoriesAndSections
                                 ? cat.First()
                                 : existingStructure.Keys.Where(item => item.Id == DefaultCategory).First();
              var parentSection = FindParentSection(parentSect, existingStructure, parts);
              var childSection = existingStructure[parentSect]
                .Where(item => parts.SequenceEqual(SectionToSegments(existingStructure, item))).FirstOrDefault();
              if (childSection != null && childSection.Id != parentSection?.Id)
              {
                var i = 0;
                try
                {
                  await Client.UpdateSectionAsync((ulong)childSection.Id, childSection.Name, string.Empty,
                    parentSection?.Id);
                }
                catch
                {
                  i = 1;
                }

                if (i == 1)
                {
                  await Client.UpdateSectionAsync((ulong)childSection.Id, childSection.Name, string.Empty);
                }
              }
            }
          }
        }

        ExecContext.IncProgress2(1);
      }

      await System.Threading.Tasks.Task.CompletedTask;
    }

    /// <summary>
    /// Adds missing section translations by position. For each non-project locale and each TOC
    /// category index, the project locale's j-th section title under that category is looked up
    /// among the remote sections. When the section found lacks the locale, it gets the locale's
    /// j-th section title as its translation.
    /// </summary>
    protected async Task CreateSectionTranslationsAsync()
    {
      var categories = await Client.GetCategoriesAsync(Client.Locale.Name.ToLower());
      var defCat = categories.Where(item => item.Id == DefaultCategory).FirstOrDefault()?.Name;
      //Sections calculated from master TOC, so only non-source locales are processed here.
      foreach (var lang in LocaleToSectionDefinitions.Keys.Where(item => item != ProjectLocale))
      {
        for (var i = 0; i < LocaleToCatNames[lang].Count; ++i)
        {
          if (LocaleToCatNames.ContainsKey(ProjectLocale) && i < LocaleToCatNames[ProjectLocale].Count)
          {
            // In Sections mode all sections live under DefaultCategory, so that category's name is
            // used in place of the TOC one.
            var untranslatedCat = TOCGenerationType == ZendeskTOCGenerationTypes.CategoriesAndSections
                                    ? LocaleToCatNames[ProjectLocale][i]
                                    : defCat;

            var foundCategory = categories.Where(item => item.Name == untranslatedCat);

            if (foundCategory.Count() > 0)
            {
              var existing = await Client.GetSectionsAsync(ProjectLocale, foundCategory.First().Id);
              if (LocaleToSectionDefinitions[ProjectLocale].ContainsKey(untranslatedCat))
              {
                // Sections not found by name in the remote category are skipped, as are indexes
                // that the locale's own TOC does not reach.
                for (var j = 0; j < LocaleToSectionDefinitions[ProjectLocale][untranslatedCat].Count; ++j)
                {
                  var foundSection = existing.Where(item =>
                    item.Name == LocaleToSectionDefinitions[ProjectLocale][untranslatedCat][j]);

                  if (foundSection.Count() > 0)
                  {
                    var localizedSect = await Client.GetSectionTranslationsAsync(foundSection.First().Id);
                    if (localizedSect.Where(item => item.LocaleLiteral == lang).Count() <= 0)
                    {
                      if (LocaleToSectionDefinitions[lang][LocaleToCatNames[lang][i]].Count > j)
                      {
                        Logger.Log(string.Format(S.Get(60, "Creating {0} in section translations."),
                          LocaleToSectionDefinitions[lang][LocaleToCatNames[lang][i]][j]));
                        await Client.AddSectionTranslationAsync(foundSection.First(),
                          LocaleToSectionDefinitions[lang][LocaleToCatNames[lang][i]][j], string.Empty,
                          CultureInfoCache.Shared.GetCultureInfo(lang));
                      }
                    }
                  }
                }
              }
              else
              {
                //If there is no corresponding section entry in the default locale, there is no TOC entry at all.
                //Find and localize.
                foreach (var sect in existing)
                {
                  // When the category has no TOC section list, a remote section named like a
                  // project-locale top-level entry gets the locale's top-level title at the same
                  // index.
                  var idx = 0;
                  foreach (var vec in LocaleToCatNames[ProjectLocale])
                  {
                    if (vec == sect.Name)
                    {
                      break;
                    }
                    ++idx;
                  }
                  if (idx != LocaleToCatNames[ProjectLocale].Count)
                  {
                    var localizedSect = await Client.GetSectionTranslationsAsync(sect.Id);
                    if (localizedSect.Where(item => item.LocaleLiteral == lang).Count() == 0)
                    {
                      Logger.Log(string.Format(S.Get(61, "Creating {0} in section translations."),
                        LocaleToCatNames[lang][idx]));
                      await Client.AddSectionTranslationAsync(sect,
                        LocaleToCatNames[lang][idx], string.Empty,
                        new CultureInfo(lang));
                    }
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Updates section translations whose title differs from the locale's TOC title at the same
    /// category and section index. Sections without a translation in that locale are left to
    /// CreateSectionTranslationsAsync.
    /// </summary>
    protected async Task UpdateSectionTranslationsAsync()
    {
      var categories = await Client.GetCategoriesAsync(Client.Locale.Name.ToLower());
      //Sections calculated from master TOC, so only non-source locales are processed here.
      foreach (var lang in LocaleToSectionDefinitions.Keys.Where(item => item != ProjectLocale))
      {
        for (var i = 0; i < LocaleToCatNames[lang].Count; ++i)
        {
          if (LocaleToCatNames.ContainsKey(ProjectLocale) && i < LocaleToCatNames[ProjectLocale].Count)
          {
            var untranslatedCat = LocaleToCatNames[ProjectLocale][i];
            var foundCategory = categories.Where(item => item.Name == untranslatedCat);

            if (foundCategory.Count() > 0)
            {
              var existing = await Client.GetSectionsAsync(ProjectLocale, foundCategory.First().Id);
              for (var j = 0; j < LocaleToSectionDefinitions[ProjectLocale][untranslatedCat].Count; ++j)
              {
                var foundSection = existing.Where(item =>
                  item.Name == LocaleToSectionDefinitions[ProjectLocale][untranslatedCat][j]);

                if (foundSection.Count() > 0)
                {
                  var localizedSect = (await Client.GetSectionTranslationsAsync(foundSection.First().Id))
                    .Where(item => item.LocaleLiteral == lang);
                  if (localizedSect.Count() > 0)
                  {
                    if (localizedSect.First().Title !=
                        LocaleToSectionDefinitions[lang][LocaleToCatNames[lang][i]][j])
                    {
                      Logger.Log(string.Format(S.Get(62, "Updating {0} in section translations."),
                        LocaleToSectionDefinitions[lang][LocaleToCatNames[lang][i]][j]));
                      await Client.UpdateSectionTranslationAsync(foundSection.First(),
                        LocaleToSectionDefinitions[lang][LocaleToCatNames[lang][i]][j], string.Empty,
                        CultureInfoCache.Shared.GetCultureInfo(lang));
                    }
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Queued translations are deleted first, then queued articles, with an abort check before each
    /// request.
    /// </summary>
    protected async Task DeleteArticleTranslationsAsync()
    {
      ExecContext.SetProgress2(0, ToDeleteTranslation.Count + ToDeleteArticle.Count);
      foreach (var tid in ToDeleteTranslation)
      {
        ExecContext.ThrowOnAborted();
        await Client.DeleteTranslationAsync(tid);
        ExecContext.IncProgress2(1);
      }
      foreach (var aid in ToDeleteArticle)
      {
        ExecContext.ThrowOnAborted();
        await Client.DeleteArticleAsync(aid);
        ExecContext.IncProgress2(1);
      }
    }

    /// <summary>
    /// Uploads each collected attachment that exists on disk, flagging raster images and SVG files
    /// as images. Its content URL goes into RelToRemote so body links point at the uploaded copy.
    /// Progress advances only for files that were found.
    /// </summary>
    protected async Task CreateAttachmentsAsync()
    {
      ExecContext.SetProgress2(0, AttachmentsToUpload.Count);
      foreach (var item in AttachmentsToUpload)
      {
        if(ToAbsolute(item).DoesFileExist())
        {
          ExecContext.ThrowOnAborted();
          var isImage = item.HasExtensionIn(FileExtensions.Union(FileExtensions.NonVectorImageExtensionList, "svg"));
          var a = await Client.AddAttachmentAsync(ToAbsolute(item), isImage);
          RelToRemote[item] = new Url(a.ContentUrl.ToString(), UrlParseOptions.AllowRelative);
          Logger.Log(string.Format(S.Get(63, "Uploading attachment {0}"), item));
          ExecContext.IncProgress2(1);
        }
      }
    }

    /// <summary>
    /// Builds a help center theme package from the bundled theme resources. It copies them to a
    /// temp folder, renames the theme in manifest.json after the source folder, adds stylesheets
    /// and runtime scripts, zips the result, and moves the zip next to the source folder, replacing
    /// an older one. The package is only written to disk and logged, not uploaded, and the temp
    /// folder is removed even on failure.
    /// </summary>
    protected Task CreateThemeAsync()
    {
      var resourceTheme = new Url("resources:Zendesk/Themes/TorbeTra");
      var zipDir = Url.GenerateTemporaryDirectory("TorbeTra.Zendesk.Theme");
      var tmpTheme = zipDir.AddFolder($"TorbeTra.{(SourceFolder.GetFileName())}.Theme");
      try
      {
        FileSystem.Shared.CreateDirectory(tmpTheme);
        FileSystem.Shared.CopyContents(FileCopy.AlwaysOverwrite, resourceTheme, tmpTheme, "*.*",
          "", FileTreeOperation.Recursive, FolderCopy.IncludeIfNotRootNotEmpty, ReadOnlyAction.MaintainAndCopy,
          PostCopyAction.ClearFlags);
        var manifest = new Url(tmpTheme, "manifest.json");
        var replacementContent = FileSystem.Shared.ReadStringFromDisk(manifest);
        // The fixed theme name in the manifest is replaced by one built from the source folder
        // name.
        replacementContent = replacementContent.Replace("Copenhagen", $"TorbeTra {SourceFolder.GetFileName()}");
        FileSystem.Shared.DeleteFile(manifest);
        FileSystem.Shared.WriteToDisk(replacementContent, manifest);
        var tmpAssets = tmpTheme.AddFolder("assets");
        AddThemeStyles(tmpAssets);

        AddThemeRuntime(tmpAssets);

        var tmpZip = Zip(tmpTheme);
        var finalPackage = SourceFolder.ToBaseUrl().AddFile(tmpZip.Name);
        if (finalPackage.DoesFileExist())
        {
          FileSystem.Shared.DeleteFile(finalPackage);
        }
        Logger.Log(string.Format(S.Get(64, "Created uploadable theme for '{0}' which can be found at '{1}'"), SourceFolder.GetFileNameAndExtension(), finalPackage.ToFileSystemPath()));
        FileSystem.Shared.MoveFile(tmpZip, finalPackage);
      }
      finally
      {
        FileSystem.Shared.TryDeleteFolder(zipDir);
      }

      return Task.CompletedTask;
    }

    /// <summary>
    /// Gives each mapped article and translation that already exists remotely its HTML URL, before
    /// any topic is transformed for upload.
    /// </summary>
    protected Task LoadRemotePathsAsync()
    {
      foreach (var kvp in ArticleMappings)
      {
        if (KnownArticles.TryGetValue(kvp.Value, out var known))
        {
          RelToRemote[kvp.Key] = new Url(known.HtmlUrl, UrlParseOptions.AllowRelative);
        }
      }

      foreach (var kvp in TranslationMappings)
      {
        if (KnownTranslations.TryGetValue(kvp.Value, out var known))
        {
          RelToRemote[kvp.Key] = new Url(known.HtmlUrl, UrlParseOptions.AllowRelative);
        }
      }

      return Task.CompletedTask;
    }

    /// <summary>
    /// Runs GetBody over all mapped topics so Register records which stylesheets they use. It then
    /// copies every CSS file of the project-locale folder (or the source folder when that folder is
    /// missing) into the theme assets and links the referenced ones from document_head.hbs in
    /// first-use order. Finally it rewrites each copy so quoted values are unquoted and url()
    /// references to local files are inlined as base64.
    /// </summary>
    protected void AddThemeStyles(IUrl assetDir)
    {
      var sourceLocaleFolder = new Url(SourceFolder.AddFolder(ProjectLocale));
      //These single locale pre-processed HTML bodies are just a way to de-dupe the content that will actually appear on Zendesk.
      //We use each article body to re-write the message body, then upload the new attachments.
      foreach (var kvp in ArticleMappings)
      {
        GetBody(ToAbsolute(kvp.Key));
      }

      foreach (var kvp in TranslationMappings)
      {
        GetBody(ToAbsolute(kvp.Key));
      }

      if (!sourceLocaleFolder.DoesDirectoryExist())
      {
        sourceLocaleFolder = SourceFolder;
      }
      var cssToBase64Inline = FileSystem.Shared.CollectFiles(sourceLocaleFolder, "*.css", FileTreeOperation.Recursive, HiddenAttributeOperation.None);
      var ordered = new UrlList();
      // Sheets that no topic referenced sort with key 0, and OrderBy is stable, so ties keep their
      // collection order.
      foreach (var item in cssToBase64Inline.OrderBy(o =>
      {
        var rel = ToRelative(o);
        if (!CssRelToIndex.ContainsKey(rel))
        {
          return 0;
        }

        return CssRelToIndex[rel];
      }))
      {
        ordered.Add(item);
      }
      // Matches url(...) with an optional quote around a path of word characters, dots, slashes
      // and hyphens, captured as "rel"; a URL containing a colon does not match.
      const string urlCheck = @"url\([""']{0,1}?(?<rel>[\w\._\/\-]*)[""']{0,1}?\)";
      // Matches a ": '...';" declaration so its single quotes can be dropped; for example,
      // "content: 'x';" becomes "content: x;".
      var toReplaceWithBase64 = @": '.*';";
      var urlRegex = new Regex(urlCheck);
      var baseReplace = new Regex(toReplaceWithBase64);
      var templateFile = assetDir.AddFile("../templates/document_head.hbs");
      var toUploadInBase64 = new UrlList();
      var copiedFileToSourceFileKey = new Dictionary<IUrl, IUrl>();
      using (var handlebars = File.Open(templateFile.ToFileSystemPath(), FileMode.Append))
      using (var output = new StreamWriter(handlebars))
      {
        ExecContext.SetProgress2(0, ordered.Count);
        foreach (var item in ordered)
        {
          var copiedUrl = assetDir.AddFile(item.GetFileNameAndExtension());
          // A name clash in the assets folder gets a generated unique name, and the link tag uses
          // that name.
          if (copiedUrl.DoesFileExist())
          {
            copiedUrl = FileSystem.Shared.GenerateUniqueUrl(copiedUrl);
          }
          var templateLine = "<link rel=\"stylesheet\" type=\"text/css\" href=\"{{asset \'" + copiedUrl.GetFileNameAndExtension() + "\'}}\"/>";
          // Only sheets that some topic referenced are linked; the rest are still copied and
          // inlined.
          if (CssRelToIndex.ContainsKey(ToRelative(item)))
          {
            output.WriteLine(templateLine);
          }
          FileSystem.Shared.CopyFile(item, copiedUrl);
          copiedFileToSourceFileKey[copiedUrl] = item;
          toUploadInBase64.Add(copiedUrl.ToUrl());
          ExecContext.IncProgress2(1);
        }
      }
      ExecContext.SetProgress2(0, toUploadInBase64.Count);
      foreach (var styleSheet in toUploadInBase64)
      {
        var content = FileSystem.Shared.ReadStringFromDisk(styleSheet);
        if (!string.IsNullOrEmpty(content))
        {
          foreach (Match m in baseReplace.Matches(content))
          {
            var key = m.Value;
            var replacement = m.Value.Replace(": '", ": ").Replace("';", ";");
            content = content.Replace(key, replacement);
          }
          foreach (Match match in urlRegex.Matches(content))
          {
            IUrl reference = new Url(match.Groups["rel"].Value);
            // The reference is resolved first beside the original stylesheet, then under the
            // source folder.
            var alt = copiedFileToSourceFileKey[styleSheet].ToBaseUrl().AddFile(reference.ToString());
            if (!alt.DoesFileExist())
            {
              //Some projects emit resources to the output folder that are not actually in the project.
              //CSS will reference them. The file will not get uploaded, but we can at least attempt to load them.
              alt = SourceFolder.AddFile(reference.ToFileSystemPath());
            }
            if (alt.DoesFileExist())
            {
              var bytes = FileSystem.Shared.ReadBytesFromDisk(alt);
              var source = match.Value;
              // The MIME subtype is the lowercased extension, so "img/a.png" becomes
              // url(data:image/png;base64,...) holding the file's bytes.
              var target = "url(data:image/" + reference.Extension.ToLower() + ";base64," + Convert.ToBase64String(bytes) + ")";
              content = content.Replace(source, target);
            }
          }
          FileSystem.Shared.WriteToDisk(content, styleSheet);
        }
        ExecContext.IncProgress2(2);
      }
    }

    /// <summary>
    /// Follows parent links only through sections created in this run, so nesting through a
    /// pre-existing section is not seen.
    /// </summary>
    protected bool IsNestedIn(Section ancestor, Section child)
    {
      var finder = child;
      var found = CreatedSections.Where(item => finder.ParentSectionId == item.Id).FirstOrDefault();
      while(found != null)
      {
        if(found.Id == ancestor.Id)
        {
          return true;
        }
        found = CreatedSections.Where(item => found.ParentSectionId == item.Id).FirstOrDefault();
      }
      return false;
    }

    /// <summary>
    /// Counts the parent links followed through CreatedSections. The walk stops once a parent is
    /// not among them, after counting that link. For a section under created P whose parent is an
    /// existing Q, the depth is 2.
    /// </summary>
    protected int Depth(Section s)
    {
      var depth = 0;
      var currentSect = s;
      while(currentSect != null && currentSect.ParentSectionId.HasValue)
      {
        currentSect = CreatedSections.Where(item => currentSect.ParentSectionId == item.Id).FirstOrDefault();
        depth++;
      }
      return depth;
    }

    /// <summary>
    /// Returns true when any created section nested below s, at any depth, has at least one
    /// article.
    /// </summary>
    protected async Task<bool> ContainsSectionWithArticlesAsync(Section s)
    {
      foreach(var item in CreatedSections)
      {
        if(item.Id != s.Id && IsNestedIn(s, item))
        {
          var articles = await Client.GetArticlesAsync(item);
          if(articles.Count > 0)
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Deletes created sections that have no articles and no created descendant with articles,
    /// deepest first so children go before their parents. It then deletes created categories left
    /// with no sections. For each deletion, the first RelToCatID entry holding the deleted ID is
    /// dropped so the log does not keep it.
    /// </summary>
    protected async Task PruneEmptyCreatedStructuralsAsync()
    {
      var toDelete = new List<Section>();
      foreach (var sct in CreatedSections)
      {
        var articles = await Client.GetArticlesAsync(sct);
        var hasSubSections = await ContainsSectionWithArticlesAsync(sct);
        if (articles.Count == 0 && !hasSubSections)
        {
          toDelete.Add(sct);
        }
      }
      var toDeleteSorted = toDelete.OrderBy(s => Depth(s)).Reverse();
      foreach (var del in toDeleteSorted)
      {
        var possible = RelToCatID.Where(item => item.Value == del.Id);
        if (possible.Count() > 0)
        {
          RelToCatID.Remove(possible.First().Key);
        }
        ExecContext.LogOutput(string.Format(S.Get(71, "Deleting unused section {0}"), del.Name));
        await Client.DeleteSectionAsync((ulong)del.Id);
      }
      foreach (var cat in CreatedCategories)
      {
        if ((await Client.GetSectionsAsync(cat.Id)).Count == 0)
        {
          var possible = RelToCatID.Where(item => item.Value == cat.Id);
          if (possible.Count() > 0)
          {
            RelToCatID.Remove(possible.First().Key);
          }
          ExecContext.LogOutput(string.Format(S.Get(72, "Deleting unused category {0}"), cat.Name));
          await Client.DeleteCategoryAsync((ulong)cat.Id);
        }
      }
    }

    /// <summary>
    /// Adds the help runtime to the theme when the combined runtime script exists among the
    /// resources. It copies the Data XML files and the scripts into the assets, appends script tags
    /// to document_head.hbs in a fixed load order, and points the runtime at the copied data files
    /// through window variables.
    /// </summary>
    protected Task AddThemeRuntime(IUrl assetDir)
    {
      // - Copy non-core-javascript files into the folder directly
      // - Author the TorbeTraAll.js file and the skin.xml files to reflect what we actually want the theme to load (probably js-skin only vs the rich skin)
      // TorbeTraAll will be the only TorbeTra-specific asset we need to care about.
      var sourceLocaleFolder = new Url(SourceFolder.AddFolder(ProjectLocale));
      if (!sourceLocaleFolder.DoesDirectoryExist())
      {
        sourceLocaleFolder = SourceFolder;
      }

      sourceLocaleFolder = new Url(sourceLocaleFolder.AddFolder("Resources"));
      var resources = FileSystem.Shared.CollectFiles(sourceLocaleFolder, "*.js", FileTreeOperation.Recursive, HiddenAttributeOperation.None);
      // Without the combined runtime script, nothing is added to the theme.
      if (resources.Where(u => u.GetFileNameAndExtension() == "TorbeTraAll.js").Count() == 0)
      {
        return Task.CompletedTask;
      }
      var sourceDataFolder = sourceLocaleFolder.AddFolder("../Data");
      var files = FileSystem.Shared.CollectFiles(sourceDataFolder, "*.xml", FileTreeOperation.Recursive, HiddenAttributeOperation.None);
      var templateFile = assetDir.AddFile("../templates/document_head.hbs");
      ExecContext.SetProgress2(0, files.Count);
      foreach (var file in files)
      {
        FileSystem.Shared.CopyFileToFolder(file, assetDir);
        ExecContext.IncProgress2(1);
      }
      using (var handlebars = File.Open(templateFile.ToFileSystemPath(), FileMode.Append))
      using (var output = new StreamWriter(handlebars))
      {
        // Scripts load in this fixed order. Missing ones are skipped, though progress still counts
        // them.
        var copyOrder = new[] {
          resources.FirstOrDefault(u => u.GetFileNameAndExtension() == "jquery.min.js"),
          resources.FirstOrDefault(u => u.GetFileNameAndExtension() == "require.min.js"),
          resources.FirstOrDefault(u => u.GetFileNameAndExtension() == "require.config.js"),
          resources.FirstOrDefault(u => u.GetFileNameAndExtension().StartsWith(@"foundation")),
          resources.FirstOrDefault(u => u.GetFileNameAndExtension() == "plugins.min.js"),
          resources.FirstOrDefault(u => u.GetFileNameAndExtension() == "TorbeTraAll.js")
        };
        ExecContext.SetProgress2(0, copyOrder.Count());
        foreach (var item in copyOrder)
        {
          if (item != null)
          {
            FileSystem.Shared.CopyFileToFolder(item, assetDir);
            // The combined script and the require scripts are copied but get no tag here. The
            // combined script is tagged last, after the inline data variables its rewritten
            // references use.
            if(item.GetFileName() != "TorbeTraAll" && !item.GetFileName().StartsWith("require"))
            {
              output.WriteLine("<script src=\"{{asset \'" + item.GetFileNameAndExtension() + "\'}}\"></script>");
            }
          }
          ExecContext.IncProgress2(1);
        }
        output.WriteLine("<script>\n$('html').attr('data-mc-target-type','WebHelp2');\n$('html').attr('data-mc-runtime-file-type','Topic;Default');");
        var allContent = FileSystem.Shared.ReadStringFromDisk(assetDir.AddFile("TorbeTraAll.js"));
        ExecContext.SetProgress2(0, files.Count);
        foreach (var file in files)
        {
          // Each quoted "Data/name.xml" reference in the combined script becomes window.name, and
          // that variable is set to the asset URL; for a.xml this writes window.a = "{{asset
          // 'a.xml'}}".
          allContent = allContent.Replace($"\"Data/{file.GetFileNameAndExtension()}\"", $"window.{file.GetFileName()}");
          output.WriteLine($"window.{file.GetFileName()} = \"{{{{asset \'{file.GetFileNameAndExtension()}\'}}}}\";");
          ExecContext.IncProgress2(1);
        }
        output.WriteLine("</script>");
        output.WriteLine("<script src=\"{{asset \'TorbeTraAll.js\'}}\"></script>");
        FileSystem.Shared.WriteToDisk(allContent, assetDir.AddFile("TorbeTraAll.js"));
      }
      return Task.CompletedTask;
    }

    /// <summary>
    /// Zips the folder into a sibling file named after the folder plus ".zip", replacing any
    /// existing one. Entries are relative to the folder and are added shortest path first.
    /// </summary>
    protected IUrl Zip(IUrl dir)
    {
      var files = FileSystem.Shared.CollectFiles(dir, FileTreeOperation.Recursive).OrderBy(u => u.ToFileSystemPath().Length);
      var file = dir.ToBaseUrl().AddFile(dir.GetFileNameAndExtension() + ".zip");
      if (file.DoesFileExist())
      {
        FileSystem.Shared.DeleteFile(file);
      }
      using (var stream = File.Open(file.ToFileSystemPath(), FileMode.Create))
      using (var archive = new System.IO.Compression.ZipArchive(stream, System.IO.Compression.ZipArchiveMode.Create))
      {
        foreach (var item in files)
        {
          var relative = item.ToRelativeFile(dir);
          archive.CreateEntryFromFile(item.ToFileSystemPath(), relative.ToString());
        }
      }
      return file;
    }

    /// <summary>
    /// Moves each mapped article into the section its TOC path gives, or into DefaultSection, and
    /// applies visibility and permission group. Articles with a TOC position also get that
    /// position.
    /// </summary>
    private async Task UpdateArticlesAsync()
    {
      var positions = await GetPositions();
      ExecContext.SetProgress2(0, ArticleMappings.Count);
      foreach (var mapping in ArticleMappings)
      {
        var item = mapping.Key;
        var id = mapping.Value;
        Logger.Log(string.Format(S.Get(65, "Updating article {0}."), item));
        var section = await GetSection(item);
        if (positions.ContainsKey(item))
        {
          await Client.UpdateArticlePositionAsync(id, section, UserVisibility, PermissionGroup, positions[item]);
        }
        else
        {
          await Client.UpdateArticleAsync(id, section, UserVisibility, PermissionGroup);
        }

        ExecContext.IncProgress2(1);
      }
    }

    /// <summary>
    /// Accepts a message and does nothing with it.
    /// </summary>
    public void Log(string msg)
    {
    }

    /// <summary>
    /// Resolves a link relative to the current topic's folder. A stylesheet gets the next index for
    /// this topic unless it is already indexed. Other non-topic files are queued as attachments
    /// only during a collecting transform. Always returns true.
    /// </summary>
    public bool Register(string relToCurrent)
    {
      var currentAbsUrl = ToAbsolute(new Url(relToCurrent, UrlParseOptions.AllowRelative), CurrentTopic.ToBaseUrl());
      var currentRelUrl = ToRelative(currentAbsUrl);
      if (currentRelUrl.HasExtensionIn(FileExtensions.StyleSheet))
      {
        if(!CssRelToIndex.ContainsKey(currentRelUrl))
        {
          CssRelToIndex[currentRelUrl] = CssCurrentIndex++;
        }
        return true;
      }
      if (CollectAttachments && !IsTopic(currentRelUrl))
      {
        AttachmentsToUpload.Add(currentRelUrl);
      }
      return true;
    }

    /// <summary>
    /// With ConceptsForLabels on, adds each semicolon-separated concept, untrimmed and once each,
    /// as a label of the current topic. Always returns true.
    /// </summary>
    public bool RegisterConcept(string concept)
    {
      if (!ConceptsForLabels)
      {
        return true;
      }

      var rel = ToRelative(CurrentTopic);
      if (!Labels.ContainsKey(rel))
      {
        Labels[rel] = new List<string>();
      }

      var items = concept.Split(";");
      foreach (var item in items)
      {
        Labels[rel].AddUnique(item);
      }
      return true;
    }

    /// <summary>
    /// Rewrites a link relative to the current topic into the remote URL of the article,
    /// translation or attachment it names, keeping any fragment: "../b.htm#s" becomes that remote
    /// URL followed by "#s". Links with no remote counterpart come back unchanged.
    /// </summary>
    public string PatchUrl(string relToCurrent)
    {
      var currentAbsUrl = ToAbsolute(new Url(relToCurrent, UrlParseOptions.AllowRelative), CurrentTopic.ToBaseUrl());
      var currentRelUrl = ToRelative(currentAbsUrl);
      var currentNormalizedRel = currentRelUrl.ToNormalizedPlainPath();
      if (RelToRemote.ContainsKey(currentNormalizedRel))
      {
        var now = RelToRemote[currentNormalizedRel].ToString();
        if (!string.IsNullOrEmpty(currentRelUrl.Fragment))
        {
          now = now + currentRelUrl.Fragment;
        }
        return now;
      }
      return relToCurrent;
    }

    /// <summary>
    /// Rewrites a "||"-separated list of "label|path" entries, matching each path by file name
    /// alone, ignoring case and fragment, against the remote paths; the first match wins.
    /// "Title|a.htm#x" becomes "Title|" plus the file-name part of the remote URL, and entries
    /// without a match stay as they were.
    /// </summary>
    public string PatchTopics(string topicsList)
    {
      //We will simply match on filename alone as we do not do the marker expansion
      //like the rest of the system does (it would not work anyway because the URL
      //would point to port 80).
      var topics = topicsList.Split("||");
      var result = new String[topics.Length];
      var resultIndex = 0;
      foreach (var topic in topics)
      {
        var singlePath = topic.Split("|");
        var cleanName = singlePath.LastOrDefault()?.Split("#")?.FirstOrDefault();
        IUrl expectedResult = RelToRemote.Keys.Where(u => u.GetFileNameAndExtension().EqualsIgnoreCase(cleanName)).FirstOrDefault();
        if (expectedResult != null)
        {
          var target = RelToRemote[expectedResult];
          var tocFragment = topic.Split("#").LastOrDefault();
          result[resultIndex] = cleanName == tocFragment
                                  ? singlePath.FirstOrDefault() + "|" + target.GetFileNameAndExtension() + "#" + tocFragment
                                  : singlePath.FirstOrDefault() + "|" + target.GetFileNameAndExtension();
        }
        else
        {
          result[resultIndex] = topic;
        }
        resultIndex++;
      }
      return string.Join("||", result);
    }
    #endregion

    /// <summary>
    /// Returns a section of category c for a path of titles. The result is null when the category
    /// name differs from path[0] or the path has one part. Otherwise it is the top-level section
    /// named path[1] or, with sub-sections, the section whose full path equals the path minus its
    /// last part, so Cat, A, B gives Cat &gt; A.
    /// </summary>
    protected Section FindParentSection(Category c, Dictionary<Category, List<Section>> existing, String[] path)
    {
      //Possibly null case.
      Section ret = null;
      //Path doesn't apply length one case or to a TOC on another category.
      if (c.Name != path[0] || path.Count() == 1)
      {
        return ret;
      }
      var sub = new String[path.Length - 1];
      Array.Copy(path, sub, path.Length - 1);
      ret = existing[c].Where(item => (!CreateSubSections && item.Name == path[1] && item.ParentSectionId == null)
                                      || (CreateSubSections && sub.SequenceEqual(SectionToSegments(existing, item)))).FirstOrDefault();
      return ret;
    }

    /// <summary>
    /// Lists the client-locale categories, each with its sections. Sections whose category is not
    /// in the list are dropped, and duplicates are added once.
    /// </summary>
    protected async Task<Dictionary<Category, List<Section>>> GetExistingCategoriesAndSections()
    {
      var categories = await Client.GetCategoriesAsync(Client.Locale.Name.ToLower());
      var sections = await Client.GetSectionsAsync(Client.Locale.Name.ToLower());
      var existing = new Dictionary<Category, List<Section>>();
      foreach(var cat in categories)
      {
        existing[cat] = new List<Section>();
      }
      foreach(var section in sections)
      {
        var possibleCategory = categories.Where(item => item.Id == section.CategoryId);
        if(possibleCategory.Count() > 0)
        {
          existing[possibleCategory.First()].AddUnique(section);
        }
      }
      return existing;
    }

    /// <summary>
    /// Unmapped paths, and every path when the TOC does not define structure, fall back to
    /// DefaultSection.
    /// </summary>
    protected async Task<ulong> GetSection(IUrl rel)
    {
      if (SectionMappings == null)
      {
        SectionMappings = await GetSectionMappings();
      }

      if (SectionMappings.TryGetValue(rel, out var val))
      {
        return val;
      }

      return DefaultSection;
    }

    /// <summary>
    /// Maps each TOC topic path of two or more parts to its existing section. The category is the
    /// one named by the path, or DefaultCategory in the other modes. The section is the top-level
    /// one named by the second part or, with sub-sections, the one whose full path equals the whole
    /// path. Each mapping is stored twice, once as given and once with spaces replaced by
    /// underscores, so "en/My Topic.htm" also maps as "en/My_Topic.htm".
    /// </summary>
    protected async Task<Dictionary<IUrl, ulong>> GetSectionMappings()
    {
      var mappings = new Dictionary<IUrl, ulong>();
      if (!UseTOCForCategoriesAndSections)
      {
        return mappings;
      }
      var existing = await GetExistingCategoriesAndSections();
      var paths = GetTocPaths(GetDefaultCategoryName(existing), true);
      foreach (var path in paths.Item1)
      {
        var pathString = paths.Item2[path];
        var pathParts = pathString.Split(TocPathDelimiter);
        if (pathParts.Count() >= 2)
        {
          Category cat = null;
          foreach (var c in existing.Keys)
          {
            if ((TOCGenerationType == ZendeskTOCGenerationTypes.CategoriesAndSections && c.Name == pathParts[0]) || (TOCGenerationType != ZendeskTOCGenerationTypes.CategoriesAndSections && c.Id == DefaultCategory))
            {
              cat = c;
              break;
            }
          }
          if (cat != null)
          {
            Section section = null;
            foreach (var s in existing[cat])
            {
              if ((!CreateSubSections && pathParts[1] == s.Name && s.ParentSectionId == null)
                  || (CreateSubSections && pathParts.SequenceEqual(SectionToSegments(existing, s))))
              {
                section = s;
                break;
              }
            }
            if (section != null && section.Id != null)
            {
              mappings[path.ToUrl()] = (ulong)section.Id;
              var spaceless = new Url(path.ToString().Replace(' ', '_'), UrlParseOptions.AllowRelative);
              mappings[spaceless.ToUrl()] = (ulong)section.Id;
            }
          }
        }
      }
      return mappings;
    }

    protected Tuple<List<IUrl>, Dictionary<IUrl, string>> GetTocPaths(string defaultCategoryName, bool all)
    {
      // When the target's MoveOutputContentToRoot attribute is set, "Content/" is removed from TOC
      // links.
      var noContent = Value.GetBooleanValue(((ICatapultFile)Publisher.Target).LookupAttribute("MoveOutputContentToRoot"), false);
      var ret = new Tuple<List<IUrl>, Dictionary<IUrl, string>>(new List<IUrl>(), new Dictionary<IUrl, string>());
      var doc = GetMasterToc();
      if(doc == null)
      {
        return ret;
      }
      // Paths get the default category name as their first part only in Sections mode.
      GetTocPaths(ret, doc, UseTOCForCategoriesAndSections && TOCGenerationType == ZendeskTOCGenerationTypes.Sections ? defaultCategoryName : string.Empty, noContent, all);
      return ret;
    }

    /// <summary>
    /// Computes each TOC topic's position in its first-level section so that the topics the TOC
    /// lists come last, in TOC order. The start is the section's remote article count minus the
    /// number of TOC paths it receives: a section holding 5 articles that gets 3 TOC paths gives
    /// them positions 2, 3 and 4.
    /// </summary>
    private async Task<Dictionary<IUrl, int>> GetPositions()
    {
      var ret = new Dictionary<IUrl, int>();
      var existing = await GetExistingCategoriesAndSections();
      var tocPaths = GetTocPaths(GetDefaultCategoryName(existing), false);
      var counts = new Dictionary<Section, int>();
      var definedCounts = new Dictionary<string, Dictionary<string, int>>();
      var replaceSpacesWithUnderscores = Extensions_Object.ReflectInOutOnInstance<ICatapultTargetFile, bool>(Publisher.Target, "get_ReplaceSpacesWithUnderscores", Array.Empty<object>());
      if (!UseTOCForCategoriesAndSections)
      {
        return ret;
      }
      //Counts the number of articles and applications toward supersections defined in the TOC.
      foreach (var path in tocPaths.Item1)
      {
        var pathString = tocPaths.Item2[path];
        var pathParts = pathString.Split(TocPathDelimiter);
        if (pathParts.Length > 1)
        {
          var cat = existing.Keys.Where(item => item.Name.Equals(pathParts[0])).First();
          var sect = existing[cat].Where(sec => sec.Name.Equals(pathParts[1])).First();
          if (!counts.ContainsKey(sect))
          {
            counts[sect] = (await Client.GetArticlesAsync(sect)).Count;
          }
          if (!definedCounts.ContainsKey(pathParts[0]))
          {
            definedCounts[pathParts[0]] = new Dictionary<string, int>();
          }
          if (!definedCounts[pathParts[0]].ContainsKey(pathParts[1]))
          {
            definedCounts[pathParts[0]][pathParts[1]] = 0;
          }
          definedCounts[pathParts[0]][pathParts[1]] += 1;
        }
      }
      var pathIdx = new Dictionary<string, int>();
      foreach (var path in tocPaths.Item1)
      {
        var pathString = tocPaths.Item2[path];
        var pathParts = pathString.Split(TocPathDelimiter);
        if (pathParts.Length > 1)
        {
          var concat = pathParts[0] + pathParts[1];
          var cat = existing.Keys.Where(item => item.Name.Equals(pathParts[0])).First();
          var sect = existing[cat].Where(sec => sec.Name.Equals(pathParts[1])).First();
          var underscoreAdjustCount = counts[sect] - definedCounts[pathParts[0]][pathParts[1]];
          if (!pathIdx.ContainsKey(concat))
          {
            pathIdx[concat] = underscoreAdjustCount;
          }
          IUrl mod = path;
          // When the target replaces spaces with underscores, positions are keyed by the
          // underscore form.
          if(replaceSpacesWithUnderscores)
          {
            mod = new Url(mod.ToString().Replace(" ", "_"), UrlParseOptions.AllowRelative);
          }
          ret[mod] = pathIdx[concat];
          pathIdx[concat] += 1;
        }
      }
      return ret;
    }

    /// <summary>
    /// An entry counts as excluded when it or any ancestor entry is excluded by the target's
    /// conditions.
    /// </summary>
    protected bool ExcludeAnyTocEntry(XmlNode inQuestion)
    {
      foreach(XmlNode node in inQuestion.SelectNodes("ancestor-or-self::TocEntry"))
      {
        if(ConditionApplyer.Exclude(node))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Records, for each TOC topic link, the title path leading to it, following linked .fltoc and
    /// .flbrs files. With all set, every entry is considered, and one without a link gets a made-up
    /// path "&lt;title path&gt;/&lt;title&gt;.htm" so books show up as paths too. Linked files are
    /// always read with all off.
    /// </summary>
    protected void GetTocPaths(Tuple<List<IUrl>, Dictionary<IUrl, string>> cache, XmlDocument doc, string prefix, bool noContent, bool all)
    {
      var nodes = doc.SelectNodes(all ? "//TocEntry" : "//TocEntry[@Link]");
      foreach(XmlNode node in nodes)
      {
        if(ExcludeAnyTocEntry(node))
        {
          continue;
        }
        var relUrl = new Url(node.GetAttributeString("Link", string.Empty), UrlParseOptions.AllowRelative);
        var display = node.GetAttributeString("Title", string.Empty);
        // A root-relative link loses its leading character.
        if (relUrl.IsRoot)
        {
          relUrl = new Url(relUrl.ToString().Substring(1));
        }
        if (noContent)
        {
          relUrl = new Url(relUrl.ToString().Replace("Content/", string.Empty));
        }

        // In localized projects, topic links gain the target locale folder.
        if (Localized && relUrl.HasExtensionIn(TopicExtensions))
        {
          relUrl = new Url($"{TargetLocale}/{relUrl}", UrlParseOptions.AllowRelative);
        }

        if (all && relUrl.IsEmpty)
        {
          relUrl = new Url(GetPath(node, prefix).ToString() + "/" + display + ".htm", UrlParseOptions.AllowRelative);
        }

        bool isLogicalLocation = IsTopic(relUrl) || relUrl.HasExtensionIn("fltoc;flbrs");
        if (IsTopic(relUrl))
        {
          // The first entry for a topic wins, so a topic listed twice keeps its first TOC
          // position.
          if (cache.Item2.ContainsKey(relUrl))
          {
            continue;
          }
          cache.Item1.Add(relUrl);
          cache.Item2[relUrl] = GetPath(node, prefix);
        }
        else if (relUrl.HasExtensionIn("fltoc;flbrs"))
        {
          var path = ToAbsolute(relUrl, Publisher.ProjectFolder);
          if (!path.DoesFileExist())
          {
            //NOTE: When publishing a single TOC, it's .Host property may be wrong, leading the TOC path to be wrong,
            //so we correct for that here.
            path = ToAbsolute(relUrl, new Url(node.BaseURI, UrlParseOptions.AllowRelative).ToBaseUrl());
          }
          var doc2 = new XmlDocument();
          XmlDocumentWrapper.Load(doc2, path);
          var replaceMergeNode = node.GetAttributeBool("ReplaceMergeNode");
          var prefixOfChild = GetPath(node, prefix);
          // A merged file's entries replace the merge entry, so its title is dropped from the
          // child prefix: "Cat-/-Merge" becomes "Cat", and a prefix without the delimiter becomes
          // empty.
          prefixOfChild = !replaceMergeNode ? prefixOfChild : prefixOfChild.LastIndexOf(TocPathDelimiter) > 0 ? prefixOfChild.Substring(0, prefixOfChild.LastIndexOf(TocPathDelimiter)) : string.Empty;
          GetTocPaths(cache, doc2, prefixOfChild, noContent, false);
        }
        if(!isLogicalLocation)
        {
          Logger.LogWarning(S.Get(66, "TOC link to '{0}' is not supported for mapping to Zendesk categories and sections."),
            10162, relUrl);
        }
      }
    }

    public bool IsBook(XmlNode tocEntry)
    {
      return tocEntry.SelectSingleNode("TocEntry") != null;
    }

    /// <summary>
    /// Joins the titles of the entry's TocEntry ancestors, outermost first, after the optional
    /// prefix. The entry's own title is added when fewer than two parts result, or when it is a
    /// book and sub-sections are on. A topic under Cat &gt; Sec gives "Cat-/-Sec"; a topic directly
    /// under Cat gives "Cat-/-Topic".
    /// </summary>
    protected string GetPath(XmlNode tocEntry, string prefix)
    {
      var path = new List<string>();
      for (var t = tocEntry.ParentNode; t.Name == "TocEntry"; t = t.ParentNode)
      {
        path.Insert(0, GetTocNodeTitle(t));
      }

      if (!string.IsNullOrEmpty(prefix))
      {
        path.Insert(0, prefix);
      }

      //NOTE: If the TOC entry is a book and the system is configured for sub-sectioning we need to include the book title
      //in the path; otherwise the section will fail to be created and the child sections will be little more than dumped to
      //the end. This result is undesirable particularly when creating positions but will also result in a category.
      //without sections; very bad for a knowledge base.
      var title = GetTocNodeTitle(tocEntry);
      if (path.Count < 2 || (IsBook(tocEntry) && CreateSubSections))
      {
        path.Add(title);
      }
      return string.Join(TocPathDelimiter, path);
    }

    /// <summary>
    /// Joins and splits TOC title paths, so a title that itself contains this sequence splits into
    /// extra parts.
    /// </summary>
    private static string TocPathDelimiter { get; } = "-/-";

    /// <summary>
    /// A title that is the linked-title placeholder yields an empty description.
    /// </summary>
    public string GetTocNodeDescription(XmlNode tocNode)
    {
      var title = tocNode.GetAttribute("Title", true)?.Value;
      if (title == "[%=System.LinkedTitle%]")
      {
        return string.Empty;
      }
      return GetTocNodeTitle(tocNode);
    }

    /// <summary>
    /// Takes the input for the desired locale of relToCurrent, and outputs a body string with resources relativized to the input.
    /// Pre-processes the file so zendesk users can publish "reader-friendly" (external) instead of "dev-friendly" (internal) links that are
    /// compatible with both MC Help and with this system here.
    /// </summary>
    protected string GetBody(IUrl abs, bool collectAttachments = false)
    {
      // Transforms a topic with the article filter stylesheet into a temp file and returns the
      // outer XML of the element children of the first /html/body, dropping bare text between
      // them. CurrentTopic, CollectAttachments and CssCurrentIndex are set just before so the
      // callbacks see this topic. A missing file or a non-topic gives an empty string. On any
      // exception a warning is logged and the raw file text is returned instead.
      try
      {
        var outputUrl = Url.GenerateTemporary("htm");
        var body = string.Empty;
        if (abs.DoesFileExist() && IsTopic(abs))
        {
          CurrentTopic = abs;
          CollectAttachments = collectAttachments;
          CssCurrentIndex = 0;
          this.Transform(abs, outputUrl, new Url("resources:Zendesk/Transforms/ArticleFilter.xslt"),
            new object[][]
            {
              new object[] { "urn:zft", this },
              new object[] { "preserveunsafehtml", PreserveUnsafeHtml }
            });
          XmlDocument outputDoc = new();
          XmlDocumentWrapper.Load(outputDoc, outputUrl);
          var bodyNodes = outputDoc.SelectNodes("/html/body");
          if (bodyNodes.Count > 0)
          {
            foreach (XmlNode node in bodyNodes.Item(0).ChildNodes)
            {
              if (node is XmlElement)
              {
                body += node.OuterXml;
              }
            }
          }
        }
        FileSystem.Shared.DeleteFile(outputUrl);
        return body;
      }
      catch (Exception)
      {
        Logger.LogWarning(S.Get(67, "Could not load and process content for '{0}.' Consider adding this file to the exclusions list."), 10161, abs);
        return FileSystem.Shared.ReadStringFromDisk(abs);
      }
    }

    /// <summary>
    /// Throws KeyNotFoundException for a path that is not among the local topics.
    /// </summary>
    protected string GetTitle(Url rel)
    {
      return _localTopicsData[rel].Metadata.Title;
    }

    public string GetLocale(Url rel)
    {
      return _localTopicsData[rel].Metadata.Locale;
    }

    protected bool IsTopic(IUrl relOrAbs)
    {
      return relOrAbs.HasExtensionIn(TopicExtensions);
    }

    /// <summary>
    /// Builds a section's title path, category name first, by following parent links within the
    /// category's section list; section B under A in Cat gives Cat, A, B. If a parent is not in the
    /// list, the walk stops there and the category name is left out.
    /// </summary>
    protected string[] SectionToSegments(Dictionary<Category, List<Section>> catsToSecs, Section knownSec)
    {
      var parts = new List<String>();
      var cat = catsToSecs.Keys.Where(item => item.Id == knownSec.CategoryId).FirstOrDefault();
      var sec = knownSec;
      while (sec != null)
      {
        parts.Insert(0, sec.Name);
        if (sec.ParentSectionId != null)
        {
          sec = catsToSecs[cat].Where(item => item.Id == sec.ParentSectionId).FirstOrDefault();
        }
        else
        {
          sec = null;
          parts.Insert(0, cat.Name);
        }
      }
      return parts.ToArray();
    }
    /// <summary>
    /// Returns the name of the category whose ID is DefaultCategory, or an empty string when it is
    /// not listed.
    /// </summary>
    private string GetDefaultCategoryName(Dictionary<Category, List<Section>> existing)
    {

      if(existing != null)
      {
        foreach(var cat in existing.Keys)
        {
          if(existing != null && cat.Id == DefaultCategory)
          {
            return cat.Name;
          }
        }
      }
      return string.Empty;
    }

    /// <summary>
    /// Checks the destination settings in turn and throws with guidance on the first that fails.
    /// The default category must exist, the default section must exist and belong to it, the
    /// permission group must exist, and the user segment, when set, must exist. A not-found
    /// response counts as missing; other HTTP errors propagate.
    /// </summary>
    private async Task ValidateDestinationSettingsAsync()
    {
      Logger.Log($"Validating default category {DefaultCategory} specified in the destination file.");
      var notFound = false;
      try
      {
        var cat = await Client.GetCategoryAsync(DefaultCategory);
        notFound = cat == null;
      }
      catch (HttpWebException e) when (e.ResponseMessage?.StatusCode == HttpStatusCode.NotFound)
      {
        notFound = true;
      }

      if (notFound)
      {
        throw new Exception("The default category does not exist in Zendesk. Open the destination and select the default category again.");
      }

      Logger.Log($"Validating default section {DefaultSection} specified in the destination file.");
      Section sect = null;
      try
      {
        sect = await Client.GetSectionAsync(DefaultSection);
      }
      catch (HttpWebException e) when (e.ResponseMessage?.StatusCode == HttpStatusCode.NotFound)
      {
      }

      // Covers both a null reply and a not-found response, which the empty catch above leaves as
      // null.
      if (sect == null)
      {
        throw new Exception("The default section does not exist in Zendesk. Open the destination and select the default section again.");
      }

      if (sect.CategoryId != DefaultCategory)
      {
        throw new Exception("The default section does not belong to the default category in Zendesk. Open the destination and select the default category and section again.");
      }

      Logger.Log($"Validating permission group {PermissionGroup} specified in the destination file.");
      notFound = false;
      try
      {
        var group = await Client.GetPermissionGroupAsync(PermissionGroup);
        notFound = group == null;
      }
      catch (HttpWebException e) when (e.ResponseMessage?.StatusCode == HttpStatusCode.NotFound)
      {
        notFound = true;
      }
      catch (HttpWebException e) when (e.ResponseMessage?.StatusCode == HttpStatusCode.Forbidden)
      {
        // Access denied leaves the permission group unchecked rather than failing the publish.
        Logger.Log($"Could not validate the permission group: access denied.");
      }

      if (notFound)
      {
        throw new Exception("The permission group does not exist in Zendesk. Open the destination and select the permission group again.");
      }

      if (UserVisibility != null)
      {
        Logger.Log($"Validating visibility user segment {UserVisibility.Value} specified in the destination file.");
        notFound = false;
        try
        {
          var whoCares = await Client.GetUserSegmentAsync((ulong)UserVisibility);
          notFound = whoCares == null;
        }
        catch (HttpWebException e) when (e.ResponseMessage?.StatusCode == HttpStatusCode.NotFound)
        {
          notFound = true;
        }

        if(notFound)
        {
          throw new Exception("The visibility user segment does not exist in Zendesk. Open the destination and select the visibility again.");
        }
      }
    }

    /// <summary>
    /// One local topic prepared for grouping: its path without the locale folder, its metadata
    /// locale, whether the folder's locale differed from that, and its original relative path.
    /// </summary>
    private readonly struct LocalizedTopic
    {
      public string LocaleFreePath
      {
        get;
      }

      public string Locale
      {
        get;
      }

      public bool LocaleMismatch
      {
        get;
      }
      public Url Path
      {
        get;
      }

      public LocalizedTopic(string localeFreePath, string locale, bool localeMismatch, Url path)
      {
        LocaleFreePath = localeFreePath;
        Locale = locale;
        LocaleMismatch = localeMismatch;
        Path = path;
      }
    }
  }
}
