/*
 * Collects a publish run's output into sets of files to create, update and delete, then pushes
 * them to a ServiceNow knowledge base. InitializeAsync checks the target type and host, builds the
 * client and logs in, and ApplySettings loads the options. Accepts filters files, and
 * UploadFileAsync and RemoveFileAsync only queue relative paths. PostProcessAndUploadFilesAsync
 * then runs the ordered remote steps. The publish log is stored as an attachment on each mapped
 * article: DownloadLogFileAsync fetches it and records its ids in LogIds so that
 * UploadLogFileAsync can replace it, and ProcessLogEntry and SetFileUploadStatus move article ids
 * between log nodes and Mappings. When UseVersioning() is true, most entry points hand off to the
 * versioning methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.ServiceNowCommonKit;
using TELTATRO.PublishingKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlKit;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net;
using System.Globalization;
using TELTATRO.HtmlKit;

namespace TELTATRO.ServiceNowKit
{
  public partial class ServiceNowFileTransporter : SourceBasedTransporter
  {
    /// <summary>
    /// Sorts both lists, then walks them in merge order, swapping each matched pair to the front of
    /// its list, and returns the number of matches. The entries after that prefix hold the
    /// unmatched ones in no guaranteed order. Example: a=[x,y,z], b=[w,y,z] by Item1: x&gt;w moves
    /// bptr, x&lt;y moves aptr, y matches and is swapped to index 0, z matches and is swapped to
    /// index 1, so the result is 2.
    /// </summary>
    int DiffInPlace(List<string> a, List<(string, string)> b)
    {
      a.Sort();
      b.Sort();
      int count = 0;
      int aptr = 0;
      int bptr = 0;
      while (aptr < a.Count && bptr < b.Count)
      {
        int order = string.Compare(a[aptr], b[bptr].Item1);
        if (order == 0)
        {
          if (aptr != count)
          {
            (a[count], a[aptr]) = (a[aptr], a[count]);
          }
          if (bptr != count)
          {
            (b[count], b[bptr]) = (b[bptr], b[count]);
          }
          count += 1;
          aptr += 1;
          bptr += 1;
        }
        else if (order < 0)
        {
          aptr += 1;
        }
        else
        {
          bptr += 1;
        }
      }
      return count;
    }

    /// <summary>
    /// Sorts the list, then compacts it in place, keeping the first of each run of equal strings.
    /// Example: [b,a,b,c] sorts to [a,b,b,c], the loop writes b and c at indexes 1 and 2, and
    /// RemoveRange cuts the result to [a,b,c]. A null or empty list is left as it is.
    /// </summary>
    void OrderAndRemoveDuplicatesInPlace(List<string> list)
    {
      if (list is null || list.Count == 0)
      {
        return;
      }
      list.Sort();
      int outptr = 1;
      for (int inptr = 1; inptr < list.Count; inptr += 1)
      {
        if (list[inptr] != list[inptr - 1])
        {
          list[outptr++] = list[inptr];
        }
      }
      list.RemoveRange(outptr, list.Count - outptr);
      list.TrimExcess();
    }

    public override IPluginLicenseController PluginLicenseController
    {
      get
      {
        return ServiceNowLicenseController.Shared;
      }
    }
    
    protected override int TrialWarningErrorID
    {
      get
      {
        return 10166;
      }
    }

    internal ServiceNowClient Client { get; set; }
    protected ConditionApplyer ConditionApplyer { get; set; }
    /// <summary>
    /// If Publisher is null this yields null, and if Publisher is not a TELTATRO.CoreKit.Controller
    /// the cast throws.
    /// </summary>
    internal ExecContext ExecContext
    {
      get
      {
        return ((TELTATRO.CoreKit.Controller)Publisher)?.ExecContext;
      }
    }
    protected IUrl CurrentTopic { get; set; }
    /// <summary>
    /// Returns a semicolon-separated list, which Accepts splits on ";". The custom extension is
    /// added to the standard topic extensions and does not replace them.
    /// </summary>
    protected string TopicExtensions
    {
      get
      {
        if (!Publisher.Target.UseCustomTopicFileExtension)
        {
          return FileExtensions.Topic;
        }
        else
        {
          return string.Join(";", FileExtensions.Topic, Publisher.Target.CustomTopicFileExtension);
        }
      }
    }

    public List<string> LogIds { get; set; }

    public override bool PostProcessAndUpload { get { return true; } }
    
    public virtual string DefaultCategory { get; set; }

    public virtual string DefaultKnowledgeBase { get; set; }

    public List<string> Exclusions { get; set; }
    
    public bool VersioningSelected { get; set; }

    public List<string> DefaultKeywords { get; set; }
    public bool KeywordsForKeywords { get; set; }
    public bool KeywordsForTags { get; set; }

    public List<string> DefaultTags { get; set; }
    public bool ConceptsForKeywords { get; set; }
    public bool ConceptsForTags { get; set; }

    public bool PruneKeywords { get; set; }
    public bool PruneTags { get; private set; }

    protected static string LinkedTitle { get { return $"[%=System.LinkedTitle%]"; } }

    
    /// <summary>
    /// No remote folders exist to create, so this returns a null exception, which signals success.
    /// </summary>
    public override System.Exception CreateDirectory(IUrl url)
    {
      return null;
    }

    public override async Task DownloadLogFileAsync()
    {
      // Uses the publisher's zip file as the local path for the fetched log.
      await DownloadLogFileAsync(Publisher.ZipFile);
    }
    
    // "download" actually goes the opposite direction from how we want in this environment.
    // We're really just fetching the ids that were recorded in the log file from the last publish.
    public override async Task DownloadLogFileAsync(IUrl targetPath)
    {
      if (UseVersioning())
      {
        await DownloadLogFileWithVersioningAsync(targetPath);
      }
      else
      {
        // The attachment is looked up by this unique name, which matches the temp file name that
        // UploadLogFileAsync attaches.
        string fileName = GetUniqueName(targetPath);
        string unique = GetUniqueName(targetPath, true);
        await RetryAsync(async () =>
        {
          List<AttachmentResponse> result = await Client.GetAttachmentsAsync<KnowledgeBaseArticleRequest>(fileName);

          //Track existing attachments by ID. We'll utilize this later during upload to perform updates. If none provide us an empty collection.
          if (result.Count() > 0)
          {
            // Every matching attachment id is kept so that UploadLogFileAsync can delete them all,
            // but only the first attachment is downloaded.
            LogIds = new List<string>(result.Select(item => item.SysId));
            var file = result.First();
            // The download link is fetched with a separate HttpClient, so the ServiceNow client's
            // Authorization header is copied onto it.
            using (var hc = HttpClientFactory.Shared.CreateClient(file.DownloadLink.ToString()))
            {
              string authHeader = string.Empty;
              this.Client.RequestHeaders.TryGetValue(HttpRequestHeader.Authorization, out authHeader);
              hc.DefaultRequestHeaders.Add("Authorization", authHeader);
              using (var stream = await hc.GetStreamAsync(file.DownloadLink))
              {                
                FileSystem.Shared.WriteToDisk(stream, targetPath);
              }
            }
          }
          else
          {
            // An empty list lets UploadLogFileAsync loop over LogIds without a null check.
            LogIds = new List<string>();
          }
        }, HandleError);
      }
    }

    public override async System.Threading.Tasks.Task InitializeAsync(string user, string password)
    {
      await base.InitializeAsync(user, password);
      string targetType = Publisher.Target.Type;
      // These output types throw before any client is created or any login is attempted.
      if ( targetType == "EPUB" || targetType == "HtmlHelp" || targetType == "MsWord" || targetType == "DITA" || targetType == "PDF" )
      {
        throw new Exception(S.Get(/*IDS_PUBLISHING_UNSUPPORTED_TARGET_SERVICENOW*/123, "The target is not supported for TorbeTra Connect for ServiceNow publishing."));
      }
      else if ( targetType != "CleanXHTML" )
      {
        ExecContext.LogWarning(new LogEntry{Target = Publisher.Target.Name, Subsystem = S.Get(/*IDS_SUBSYSTEM_PUBLISHER*/54, "Publisher"), ErrorID = 10172, File = Publisher.Target.Name, Message = S.Get(/*IDS_WARNING_PUBLISHING_UNSUPPORTED_TARGET_SERVICENOW*/55, "This target's output type is not recommended for publishing to ServiceNow. Consider using Clean XHTML.")});
      }
      // A client that is already set is kept, and only a missing one is built from the publisher's
      // host.
      if (Client is null)
      {
        Client = new ServiceNowClient { Root = new Url("https://" + Publisher.Host), ExecContext = ExecContext };
      }
      if (!NetworkHelpers.IsHostAvailable(Publisher.Host))
      {
        throw new Exception(S.Get(/*IDS_ERROR_SERVICENOW_NO_INSTANCE*/56, "The ServiceNow instance is unavailable."));
      }
      string conditionExpression = XmlNodeWrapper.GetTorbeTraAttributeString(Publisher.Target.XmlRoot, "conditionTagExpression");
      ConditionApplyer = new ConditionApplyer(conditionExpression, null, null, null);
      try
      {
        // With client credentials, user and password are passed straight through. Otherwise the
        // client id and secret are looked up for the host, and only the password is passed.
        if (Publisher.UsesClientCredentials)
        {
          await Client.InitWithClientCredentialsAsync(user, password);
        }
        else
        {
          string clientId = DomainClientSpecControl.GetClientID(Client.Root);
          string clientSecret = DomainClientSpecControl.GetClientSecret(Client.Root);
          await Client.InitAsync(clientId, clientSecret, password);
        }
      }
      catch (Exception ex)
      {
        // Maps the known ServiceNow exception types to their default messages, logs the message
        // and rethrows it as InvalidOperationException, so callers see this type rather than the
        // original one.
        string errorMessage;
        if(ex is ServiceNowUnexpectedResponseException)
        {
          errorMessage = ServiceNowUnexpectedResponseException.DefaultMessage;
        }
        else if(ex is ServiceNowVersioningCheckException)
        {
          errorMessage = ServiceNowVersioningCheckException.DefaultMessage + "\n" + ex.Message;
        }
        else if (ex is ServiceNowUnscopedApiException)
        {
          errorMessage = ServiceNowUnscopedApiException.DefaultMessage;
        }
        else if (Publisher.UsesClientCredentials)
        {
          errorMessage = string.Format(S.Get(/*IDS_ERROR_GENERIC_SERVICENOW_LOGIN*/135, "Unable to log in to ServiceNow at {0} with the client credentials: {1}"), Publisher.Host, ex.Message);
        }
        else
        {
          errorMessage = S.Get(/*IDS_ERROR_SERVICENOW_LOGIN*/124, "Could not establish session, please supply new credentials.");
        }
        ExecContext.LogException(new LogEntry{Message = errorMessage, ErrorID = 10171, Subsystem = S.Get(/*IDS_SUBSYSTEM_PUBLISHER*/57, "Publisher"), Target = Publisher.Target.Name});
        throw new InvalidOperationException(errorMessage);
      }
      if (!UseVersioning())
      {
        // Without versioning, each file in the source folder that IsTopic rejects is recorded in
        // NonTopics as a relative URL.
        var files = FileSystem.Shared.CollectFiles(Publisher.SourceFolder, FileTreeOperation.Recurse);
        NonTopics.AddRange(files.Where(item => !IsTopic(item)).Select(item => ToRelative(item).ToUrl()));
      }
    }

    public override bool Accepts(IUrl file)
    {
      bool excluded = false;
      List<string> acceptedExtensions = new List<string>();
      acceptedExtensions.AddRange(TopicExtensions.Split(";"));
      // Each wildcard is tested against both the file name and the full path, and the loop stops
      // at the first match. Exclusions is null until ApplySettings runs, so it must run first.
      foreach (string exclusion in Exclusions)
      {
        var regex = StringHelpers.GetRegexFromWildcard(exclusion);
        excluded =
          regex.IsMatch(file.GetFileNameAndExtension()) ||
          regex.IsMatch(file.ToFileSystemPath())
          ;
        if (excluded)
        {
          break;
        }
      }
      // Topic files are counted for the limit.
      // Other files are uploaded to the knowledge base, but don't count financially.
      if (!IsTopic(file))
      {
        // Non-topic files still need an extension from the topic extension list.
        return acceptedExtensions.Contains(file.Extension) && !excluded;
      }
      else if (acceptedExtensions.Contains(file.Extension) && !excluded)
      {
                if (PluginLicenseController.InTrial)
                {
                    if (PluginLicenseController.InTrial)
                    {
                        // In trial mode the counter rises on every accepted topic, including those
                        // it then rejects. Counts 0 to 9 pass, so the 11th topic sees 10 and is
                        // refused.
                        return UploadFileCount++ < 10;
                    }
                    return false;
                }
                return true;
			}
			else
      {
        return false;
      }
    }

    /// <summary>
    /// Login takes place in InitializeAsync, so there is nothing to do here.
    /// </summary>
    public override void InitializeCredentials(string user, string password)
    {
    }

    public override Task<Exception> RemoveFileAsync(IUrl url)
    {
			var rel = ToRelative(url);
      // Only paths already mapped to an article from the log are queued, because an unmapped file
      // has nothing remote to delete.
      if (Mappings.ContainsKey(rel))
      {
        ToDelete.Add(rel.ToUrl());
      }
      return Task.FromResult<Exception>(null);
    }

    public override Task<Exception> UploadFileAsync(IUrl source, IUrl target)
    {
      // The target is ignored, and everything is keyed by the source's relative path.
      return UploadFileAsync(source);
    }

    public override Task<Exception> UploadFileAsync(IUrl file)
    {
      return Task.Factory.StartNew<Exception>(() =>
      {
        try
        {          
					// Any exception, for example from GetBody, is returned as this file's result,
					// and the file is then queued in neither set.
					var rel = ToRelative(file);
          string content = GetBody(file);
          // Every uploaded file goes into ToUpdate, and files with no article mapping also go into
          // ToCreate.
          if (!Mappings.ContainsKey(rel))
          {
            ToCreate.Add(rel.ToUrl());
          }
          ToUpdate.Add(rel.ToUrl());
        }
        catch (Exception ex)
        {
          return ex;
        }
        return null;
      });
    }
    public override async Task UploadLogFileAsync()
    {
      if (UseVersioning())
      {
        await UploadLogFileWithVersioningAsync();
      }
      else
      {
        // Deleted articles are dropped from Mappings first, so the log is not attached to them.
        foreach (Url item in ToDelete)
        {
          Mappings.Remove(item);
        }

        // With no mapped articles there is nothing to attach the log to, so the old log
        // attachments are also left in place.
        if (Mappings.Count == 0)
        {
          return;
        }

        // Removes the previous log attachments found by DownloadLogFileAsync, and a failed
        // deletion is ignored.
        foreach (string id in LogIds)
        {
          await RetryAsync(async () =>
          {
            await Client.DeleteAttachmentAsync(id);
          }, IgnoreError);
        }

        // Zip file name plus unique
        IUrl tempZip = Url.ApplicationTempPath.AddFile(GetUniqueName(Publisher.ZipFile));
        // Copies the zip under its unique name, so the attachment carries the name that
        // DownloadLogFileAsync searches for. The temp copy is deleted after all articles are done.
        if (tempZip.DoesExist())
        {
          FileSystem.Shared.DeleteFile(tempZip);
        }
        FileSystem.Shared.Copy(Publisher.ZipFile, tempZip);
        var entry = Mappings.Values.First();
        // The same log zip is attached to every mapped article.
        foreach (var item in Mappings.Values)
        {
          await RetryAsync(async () =>
          {
            await Client.CreateAttachmentAsync<KnowledgeBaseArticleRequest>(item, tempZip);
          }, HandleError);
        }
        FileSystem.Shared.DeleteFile(tempZip);
      }
    }
    

    public override void ProcessLogEntry(string file, XmlNode node)
    {
      if (UseVersioning())
      {
        ProcessLogEntryWithVersioning(file, node);
      }
      else
      {
        // Common
        var sys_id = node.GetAttributeString(_articleIdAttribute);
        var attachment = node.GetAttributeString(_attachmentIdAttribute);
        var unused_target = new Url(node.GetAttributeString("p"));
        // An entry without an article id adds no article mapping and no attachment mapping.
        if (!string.IsNullOrEmpty(sys_id))
        {
          Mappings[new Url(file)] = sys_id;
        }
        Url target = new Url(file);
        if (!string.IsNullOrEmpty(sys_id))
        {
          // Attachment ids are kept only while the local file still exists, and they are stored as
          // a comma-separated list.
          if (!string.IsNullOrEmpty(attachment) && ToAbsolute(target).DoesFileExist())
          {
            AttachmentMappings[target] =  new List<string>(attachment.Split(","));
          }
        }
      }
    }

    public override void SetFileUploadStatus(XmlNode node, IUrl rel)
    {
      if (UseVersioning())
      {
        return;
      }

      // Writes the same attributes that ProcessLogEntry reads, joining attachment ids with commas
      // so the next run can split them again.
      if (Mappings.ContainsKey(rel))
      {
        node.SetAttribute(_articleIdAttribute, Mappings[rel]);
      }
      if (AttachmentMappings.ContainsKey(rel))
      {
        node.SetAttribute(_attachmentIdAttribute, string.Join(",", AttachmentMappings[rel].ToArray()));
      }
    }

    public override void ApplySettings(Dictionary<string, string> settings)
    {
      // Every key is read with the indexer, so a missing key throws KeyNotFoundException.
      // Convert.ToBoolean accepts "true" or "false" in any case and throws FormatException on
      // anything else.
      UseTOCForCategories = Convert.ToBoolean(settings["TocDefinesCats"], CultureInfo.InvariantCulture);
      DefaultKnowledgeBase = settings["DefaultKnowledgeBase"];
      DefaultCategory = settings["ServiceNowDefaultCategory"];
      // Exclusions are not trimmed, so "*.png, *.gif" keeps a leading space in " *.gif".
      Exclusions = new List<string>(settings["Exclusions"].Split(","));
      // Splits on commas, trims, and drops blank items: " a, ,b " becomes [a,b].
      DefaultKeywords = new List<string>(settings["DefaultKeywords"].Split(",").Where(item => !string.IsNullOrEmpty(item.Trim())).Select(item => item.Trim()));
      KeywordsForKeywords = Convert.ToBoolean(settings["KeywordsForKeywords"], CultureInfo.InvariantCulture);
      ConceptsForKeywords = Convert.ToBoolean(settings["ConceptsForKeywords"], CultureInfo.InvariantCulture);
      KeywordsForTags = Convert.ToBoolean(settings["KeywordsForTags"], CultureInfo.InvariantCulture);
      ConceptsForTags = Convert.ToBoolean(settings["ConceptsForTags"], CultureInfo.InvariantCulture);
      DefaultTags = new List<string>(settings["DefaultTags"].Split(",").Where(item => !string.IsNullOrEmpty(item.Trim())).Select(item => item.Trim()));
      WorkflowStateLiteral = settings["WorkflowState"];
      PruneKeywords = Convert.ToBoolean(settings["PruneKeywords"], CultureInfo.InvariantCulture);
      PruneTags = Convert.ToBoolean(settings["PruneTags"], CultureInfo.InvariantCulture);
      DestinationName = settings["DestinationName"];
      ProjectName = settings["ProjectName"];
      VersioningSelected = Convert.ToBoolean(settings["UseVersioning"], CultureInfo.InvariantCulture);
    }

    public override async Task PostProcessAndUploadFilesAsync()
    {
      try 
      {
        if (UseVersioning())
        {
          await PostProcessAndUploadFilesWithVersioningAsync();
        }
        else
        {
          await PostProcessAndUploadFilesWithoutVersioningAsync();
        }        
      }
      finally
      {
        // Runs even when a step throws or the run is aborted.
        await CleanupExportedProjectsAsync();
      }      
    }

    private async Task PostProcessAndUploadFilesWithoutVersioningAsync()
    {
      // Steps run one after another in list order. With TOC categories and both prune options on
      // there are 16 steps, and with none of them there are 10.
      var tasks = new List<(Func<Task>, string)>();
      tasks.Add((LoadTermsAsync, S.Get(/*IDS_LABEL_INDEX_LOAD*/58, "Loading index terms.")));
      tasks.Add((LoadRemotePathsAsync, S.Get(/*IDS_LABEL_REMOTE_PATH_LOAD*/59, "Loading remote paths.")));
      if (UseTOCForCategories)
      {
        tasks.Add((CalculateStructureAsync, S.Get(/*IDS_LABEL_COMPUTE_CATEGORIES*/60, "Computing categories.")));
        tasks.Add((CreateCategoriesAsync, S.Get(/*IDS_LABEL_CATEGORIES_CREATE*/62, "Creating categories.")));
        tasks.Add((CreateCategoryTranslationsAsync, S.Get(/*IDS_LABEL_CREATE_CATEGORY_TRANSLATIONS*/64, "Creating category translations.")));
        tasks.Add((UpdateCategoryTranslationsAsync, S.Get(/*IDS_LABEL_UPDATE_CATEGORY_TRANSLATIONS*/68, "Updating category translations.")));
      }
      tasks.Add((CreateArticlesAsync, S.Get(/*IDS_LABEL_KNOWLEDGE_BASE_ARTICLE_CREATE*/69, "Creating articles.")));
      tasks.Add((CreateArticleTranslationsAsync, S.Get(/*IDS_LABEL_CREATE_ARTICLE_TRANSLATIONS*/70, "Creating article translations.")));
      tasks.Add((DeleteArticleAttachmentsAsync, S.Get(/*IDS_LABEL_ARTICLE_ATTACHMENT_DELETE*/71, "Deleting updated article attachments.")));
      tasks.Add((CreateArticleAttachmentsAsync, S.Get(/*IDS_LABEL_ARTICLE_ATTACHMENT_CREATE*/72, "Creating article attachments for created/updated articles.")));
      tasks.Add((UpdateArticlesAsync, S.Get(/*IDS_LABEL_ARTICLE_UPDATEINGLABEL*/73, "Updating articles.")));
      tasks.Add((DeleteArticlesAsync, S.Get(/*IDS_LABEL_KNOWLEDGE_BASE_ARTICLE_DELETE*/74, "Deleting articles.")));
      tasks.Add((CreateKeywordsAsync, S.Get(/*IDS_LABEL_KEYWORD_CREATE*/75, "Creating keywords.")));
      if (PruneKeywords)
      {
        tasks.Add((PruneKeywordsAsync, S.Get(/*IDS_LABEL_KEYWORDS_DELETE*/76, "Deleting stale keywords.")));
      }
      tasks.Add((CreateTagsAsync, S.Get(/*IDS_LABEL_CREATING_TAGS*/78, "Creating tags.")));
      if (PruneTags)
      {
        tasks.Add((PruneTagsAsync, S.Get(/*IDS_LABEL_TAGS_DELETE*/79, "Deleting stale tags.")));
      }
      // The progress total is the step count, and each step adds one. Abort is checked only
      // between steps, so a running step always finishes.
      ExecContext.SetProgress(0, tasks.Count);
      foreach ((Func<Task> task, string step) in tasks)
      {
        ExecContext.LogOutput(step);
        await task();
        ExecContext.IncProgress(1);
        ExecContext.ThrowOnAborted();
      }
    }

    protected string GetAttachmentLink(string sys_id)
    {
      // Builds a link relative to the instance, for example "abc" gives
      // "/sys_attachment.do?sys_id=abc".
      return $"/sys_attachment.do?sys_id={sys_id}";
    }

    protected Task LoadTermsAsync()
    {
      UrlList urls = new UrlList();
      // Gathers topics from mapped, created and updated paths whose local file still exists,
      // without duplicates. Each one gets fresh empty keyword and tag lists.
      foreach (var group in new IEnumerable<IUrl>[] { Mappings.Keys, ToCreate, ToUpdate })
      {
        foreach (IUrl item in group)
        {
          if (IsTopic(item) && ToAbsolute(item).DoesFileExist())
          {
            urls.AddUnique(item.ToUrl());
            Keywords[item] = new List<string>();
            Tags[item] = new List<string>();
          }
        }
      }

      // Keywords and tags can each draw on both keyword and concept markers, so one list may be
      // filled by two passes.
      if (KeywordsForKeywords) { LoadTerms(urls, Keywords, "TorbeTra:keyword"); }
      if (ConceptsForKeywords) { LoadTerms(urls, Keywords, "TorbeTra:concept"); }
      if (KeywordsForTags) { LoadTerms(urls, Tags, "TorbeTra:keyword"); }
      if (ConceptsForTags) { LoadTerms(urls, Tags, "TorbeTra:concept"); }
      // Default keywords and tags are appended to each collected topic after the loaded terms.
      foreach (var item in Keywords)
      {
        item.Value.AddRange(DefaultKeywords);
      }
      foreach (var item in Tags)
      {
        item.Value.AddRange(DefaultTags);
      }
      // The work is synchronous, and the completed task lets this method sit in the step list as a
      // Func<Task>.
      return Task.CompletedTask;
    }
  }
}
