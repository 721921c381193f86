/*
 * Builds the ServiceNow knowledge category structure from each locale's TOC and works out the
 * remote addresses of mapped articles and their attachments. LoadRemotePathsAsync fetches each
 * mapped topic's article and attachment list, records remote links in RelToRemote, and queues
 * topics whose remote article is gone for creation. CalculateStructureAsync filters each locale's
 * TOC by condition tags and turns its TocEntry nodes into category trees in LangToCategories,
 * expanding supported merged TOCs inline. It then records the default knowledge base's existing
 * categories by label path in ExistingCategories, with their translations when localized.
 * CreateCategoriesAsync relies on both maps to insert only the categories that are still missing.
 */
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.ServiceNowCommonKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlKit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;

namespace TELTATRO.ServiceNowKit
{
  public partial class ServiceNowFileTransporter : SourceBasedTransporter
  {
    protected async System.Threading.Tasks.Task LoadRemotePathsAsync()
    {
      // The keys are copied into a list first because the failure handler below removes entries
      // from Mappings while the loop is still running.
      var keys = new UrlList(Mappings.Keys.Where(item => IsTopic(item)));

      ExecContext.SetProgress2(0, keys.Count);

      foreach (Url art in keys)
      {
        await RetryAsync(async () =>
        {
          string id = Mappings[art];
          var beforeArticle = await Client.GetKnowledgeArticleAsync(id);
          string path = art.ToString();

          SetArticleLink(art, beforeArticle);

          ExecContext.LogOutput(string.Format(S.Get(81, "Local path '{0}' resolves to '{1}'."), art, RelToRemote[art]));

          var list = await Client.GetArticleAttachmentsAsync<KnowledgeBaseArticleResponse>(id);

          // The entry is replaced only when the article has attachments, so an earlier entry for
          // an article with none stays as it was.
          if (list.Count > 0)
            AttachmentMappings[art] = new List<string>(list.Select(item => item.SysId));

          if (AttachmentMappings.ContainsKey(art))
          {
            foreach (var aid in AttachmentMappings[art])
            {
              var foundAid = list.Where(item => item.SysId == aid).FirstOrDefault();
              
              if (foundAid != null)
              {
                // With localized output, the first path segment (the locale folder) limits matches
                // to local files under that folder; for example, "fr/Topics/a.htm" gives "fr".
                string frag = Localized ? path.Substring(0, path.IndexOf("/")) : string.Empty;
                // Local files are matched to the attachment by file name and extension, ignoring
                // case.
                var localFiles = NonTopics.Where(item => item.GetFileNameAndExtension().EqualsIgnoreCase(foundAid.FileName) && (string.IsNullOrEmpty(frag) || item.ToString().StartsWith(frag)));

                // When several local files match, only the first one gets the attachment link.
                if (localFiles.Count() > 0)
                  RelToRemote[localFiles.First()] = new Url(GetAttachmentLink(foundAid.SysId));
              }
            }
          }
        },
        (Exception e, ExecContext ec, IUrl f) =>
        {
          // Errors other than not-found are reported against the article. A not-found result means
          // the remote article no longer exists, so its mapping is dropped.
          if (!IsNotFound(e))
          {
            HandleError(e, ec, art);
          }
          else
          {
            HandleWarning(e, ec, null);
            Mappings.Remove(art);

            // A pending delete has nothing left to remove, so it is cancelled; otherwise the topic
            // is queued for creation if the local file still exists.
            if (ToDelete.Contains(art))
              ToDelete.Remove(art);
            else if (ToAbsolute(art).DoesFileExist())
              ToCreate.AddUnique(art);
          }
        },
        art);

        // Progress advances once per key, whether the retry succeeded or failed.
        ExecContext.IncProgress2(1);
      }
    }

    /// <summary>
    /// Filters the TOC document in place, using the project's condition tags and the target's
    /// ConditionTagExpression attribute.
    /// </summary>
    protected void ApplyConditions(XmlDocument doc)
    {
      var list = Publisher.Target.Project.GetConditionTags();
      var tag = Publisher.Target.LookupAttribute("ConditionTagExpression");

      var applyer = new ConditionApplyer(tag, list, null, null, null);
      applyer.ExecContext = ExecContext;
      applyer.ApplyConditions(doc);
    }

    public async System.Threading.Tasks.Task CalculateStructureAsync()
    {
      var dict = GetAllTocs();

      foreach (string locale in dict.Keys)
      {
        var cats = new List<ICategoryNode>();

        // Conditions are applied before the entries are selected, so excluded entries never become
        // categories.
        ApplyConditions(dict[locale].Item1);

        foreach (XmlNode node in dict[locale].Item1.SelectNodes("/CatapultToc/TocEntry"))
        {
          if (!IsMergeNode(node))
            cats.Add(CreateCategoryNode(node));
          else if (IsSupportedMergeNode(node))
            cats.AddRange(CreateMergeNodes(node));
          else if (IsMergeNode(node) && !IsSupportedMergeNode(node))
          {
            // Unsupported merge links are only logged; the continue also skips the TopList
            // assignment below, since nothing was added to cats.
            string s = node.Attributes["Link"]?.Value;
            Url u = new Url(s);

            ExecContext.LogWarning(S.Get(82, "TOC link to '{0}' is not supported for mapping to ServiceNow categories."), 10173, new object[] { u });
            continue;
          }

          (cats.Last() as CategoryTreeModel<XmlNode>).TopList = cats;
        }

        LangToCategories[locale] = cats;
      }

      await RetryAsync(async () =>
      {
        var existing = await Client.GetKnowledgeCategoriesAsync();

        foreach (var cat in existing)
        {
          // Categories that belong to another knowledge base are ignored.
          if (GetKnowledgeBase(cat, existing) != DefaultKnowledgeBase)
            continue;

          var catHierarchy = GetKnowledgeLevels(existing, cat);
          // The key is the chain of labels from root to leaf, for example "Setup/Install". Null
          // levels, which appear when a parent can't be found, are skipped.
          var keyPath = string.Join("/", catHierarchy.Where(item => item != null).Select(item => item.Label));

          ExistingCategories[keyPath] = cat.SysId;

          ExecContext.LogOutput(string.Format(S.Get(126, "Tracking '{0}' in existing categories."), cat.FullCategory));

          if (Localized)
          {
            // The translations are grouped by language literal, with a list kept for each
            // language.
            ExistingCategoryTranslations[keyPath] = new Dictionary<string, List<TranslationFieldResponse>>();

            var allTranslations = await Client.QueryTranslatedFields(cat.SysId);

            ExecContext.LogOutput(string.Format(S.Get(83, "Found {0} translation strings for '{1}'."), allTranslations.Count, (cat as KnowledgeCategoryResponse).FullCategory));

            foreach (var trans in allTranslations)
            {
              if (!ExistingCategoryTranslations[keyPath].ContainsKey(trans.LanguageLiteral))
                ExistingCategoryTranslations[keyPath][trans.LanguageLiteral] = new List<TranslationFieldResponse>();

              ExistingCategoryTranslations[keyPath][trans.LanguageLiteral].Add(trans);
            }
          }

          ExecContext.ThrowOnAborted();
        }
      },
      HandleError);
    }

    /// <summary>
    /// Follows ParentId up through the categories in src until it reaches one whose parent table is
    /// kb_knowledge_base, and returns that base's id. It returns an empty string when target is
    /// null or has no parent table, which also happens when a parent is missing from src.
    /// </summary>
    public string GetKnowledgeBase(KnowledgeCategoryResponse target, List<KnowledgeCategoryResponse> src)
    {
      if (target != null && !string.IsNullOrEmpty(target.ParentTable) && target.ParentTable != "kb_knowledge_base")
      {
        var parent = src.Where(item => target.ParentId.Value == item.SysId).FirstOrDefault();

        return GetKnowledgeBase(parent, src);
      }
      else if (target != null && !string.IsNullOrEmpty(target.ParentTable) && target.ParentTable == "kb_knowledge_base")
      {
        return target.ParentId.Value;
      }
      else
        return string.Empty;
    }

    /// <summary>
    /// Returns the chain from the topmost category down to tgt. Recursion continues while the
    /// parent link is absent or points at kb_category. A parent missing from all recurses with
    /// null, which puts a null at the head of the chain.
    /// </summary>
    protected List<KnowledgeCategoryResponse> GetKnowledgeLevels(List<KnowledgeCategoryResponse> all, KnowledgeCategoryResponse tgt)
    {
      var list = new List<KnowledgeCategoryResponse> { tgt };

      if (tgt != null && (tgt.ParentId.Link == null || tgt.ParentId.Link.ToString().Contains("kb_category")))
      {
        var parent = all.Where(item => item.SysId == tgt.ParentId.Value).FirstOrDefault();
        var recurse = GetKnowledgeLevels(all, parent);

        if (recurse != null)
        {
          // The ancestors come first and tgt is appended last, which gives root-to-leaf order.
          recurse.AddRange(list);
          return recurse;
        }
      }

      return list;
    }

    public bool IsSupportedMergeNode(XmlNode node)
    {
      var topic = new Url(node.Attributes["Link"]?.Value);

      // Only merged TOC (.fltoc) and browse sequence (.flbrs) links can be expanded into
      // categories.
      return topic.HasExtensionIn("fltoc;flbrs");
    }

    public bool IsRemoteNode(XmlNode node)
    {
      var topic = new Url(node.Attributes["Link"]?.Value);

      return !topic.IsRelative && !topic.IsLocalFile;
    }

    /// <summary>
    /// An entry with no Link is a plain category; a link counts as a merge link when it doesn't
    /// point at a topic.
    /// </summary>
    public bool IsMergeNode(XmlNode node)
    {
      string link = node.Attributes["Link"]?.Value;
      var topic = new Url(link);

      if (string.IsNullOrEmpty(link))
        return false;

      return !IsTopic(topic);
    }

    public bool IsReplacingMergeNode(XmlNode node)
    {
      // bool.Parse accepts only "True" or "False", ignoring case and surrounding spaces.
      var replace = node.GetAttribute("ReplaceMergeNode", true)?.Value;

      if (string.IsNullOrEmpty(replace))
        return false;

      return bool.Parse(replace);
    }

    public ICategoryNode CreateCategoryNode(XmlNode node, ICategoryNode parent = null)
    {
      string link = node.Attributes["Link"]?.Value;
      string title = node.Attributes["Title"]?.Value;

      // When output content is moved to the root, the "/Content" prefix is stripped; for example,
      // "/Content/a.htm" becomes "/a.htm".
      link = Publisher.Target.MoveOutputContentToRoot && link != null && link.StartsWith("/Content") ? link.Substring("/Content".Length) : link;
      IUrl path = Publisher.Target.ToPatchedPath(Publisher.TargetFolder, new Url(link), false, false, true);

      LinkTreeModel model = null;

      // The node's Link attribute is rewritten to the patched path, so later readers of
      // TitleSource, such as AddCategoryAsync, see the output path.
      if (node.Attributes["Link"] != null)
        node.Attributes["Link"].Value = path.ToString();

      model = new LinkTreeModel { TitleSource = node, Parent = parent, TitleFunc = GetTocNodeTitle };
      
      foreach (XmlNode child in node.SelectNodes("TocEntry"))
      {
        if (!IsMergeNode(child))
          model.Children.Add(CreateCategoryNode(child, model));
        else if (IsSupportedMergeNode(child))
          model.Children.AddRange(CreateMergeNodes(child, model));
        else if (IsRemoteNode(child))
        {
          ExecContext.LogWarning(new LogEntry { Target = Publisher.Target.Name, Message = S.Get(84, "Remote URLs are not supported for TOC nodes."), Subsystem = S.Get(85, "Publisher"), ErrorID = 10173, File = child.Attributes["Link"]?.Value });
        }
        else if (IsMergeNode(child) && !IsSupportedMergeNode(child))
        {
          ExecContext.LogWarning(new LogEntry { Target = Publisher.Target.Name, Message = string.Format(S.Get(115, "TOC link to '{0}' is not supported for mapping to ServiceNow categories and sections."), path), Subsystem = S.Get(87, "Publisher"), ErrorID = 10173, File = path.ToFileSystemPath() });
        }
      }

      return model;
    }

    public IEnumerable<ICategoryNode> CreateMergeNodes(XmlNode mergeNode, ICategoryNode parent = null)
    {
      var nodes = new List<ICategoryNode>();
      string link = mergeNode.Attributes["Link"]?.Value;
      var prelim = new Url(link);
      string title = mergeNode.Attributes["Title"]?.Value;
      var path = Publisher.ProjectFolder.AddFile(link);
      var doc = new XmlDocument();

      doc.Load(path.ToFileSystemPath());

      // In replacing mode, no wrapper node is made: the merged entries take the caller's parent
      // and are returned flattened in its place.
      ICategoryNode node = IsReplacingMergeNode(mergeNode) ? parent : new LinkTreeModel { TitleSource = mergeNode, Parent = parent, TitleFunc = GetTocNodeTitle };
      var list = doc.SelectNodes("/CatapultToc/TocEntry");
      var children = new List<ICategoryNode>();

      foreach (XmlNode child in list)
        children.Add(CreateCategoryNode(child, node));

      if (!IsReplacingMergeNode(mergeNode))
      {
        (node as LinkTreeModel).Children.AddRange(children);
        nodes.Add(node);
      }
      else
        nodes.AddRange(children);

      return nodes;
    }

    public async System.Threading.Tasks.Task CreateCategoriesAsync()
    {
      // The progress total is the sum of Count over the root nodes. AddCategoryAsync advances it
      // by one for each node it visits.
      ExecContext.SetProgress2(0, LangToCategories[TargetLocale].Select(item => item.Count).Sum());

      // A retry reruns the loop from the first root. Categories that were already inserted are
      // skipped because they are now in ExistingCategories.
      await RetryAsync(async () =>
      {
        foreach (ICategoryNode node in LangToCategories[TargetLocale])
          await AddCategoryAsync(node);
      },
      HandleError);
    }

    public string GetCategoryFileName(IUrl u)
    {
      // Only the last extension is dropped, so "a.b.htm" gives "a.b", and a name with no dot is
      // returned whole.
      var parts = GetCategoryFileNameAndExtension(u).Split(".");
      var bits = parts.Count() == 1 ? parts : parts.Take(parts.Length - 1);

      return string.Join(".", bits);
    }

    public string GetCategoryFileNameAndExtension(IUrl u)
    {
      if (u.IsEmpty)
        return string.Empty;

      // Both forward and back slashes count as separators, and the last segment is the file name.
      var parts = u.ToString().Split("/", "\\");

      return parts.Last();
    }

    public async System.Threading.Tasks.Task AddCategoryAsync(ICategoryNode node, string pid = "")
    {
      var cn = node as CategoryTreeModel<XmlNode>;
      Url path = new Url(cn.TitleSource.Attributes["Link"]?.Value);
      KnowledgeCategoryResponse resp = null;
      string rid = null;

      if (!ExistingCategories.ContainsKey(cn.KeyPath40))
      {
        await RetryAsync(async () =>
        {
          // A root category (empty pid) is inserted under the default knowledge base; a child is
          // inserted under its parent category's id.
          string parent = !string.IsNullOrEmpty(pid) ? pid : DefaultKnowledgeBase;
          string table = !string.IsNullOrEmpty(pid) ? "kb_category" : "kb_knowledge_base";

          ExecContext.LogOutput(string.Format(S.Get(88, "Inserting category '{0}'."), cn.Title));

          resp = await Client.InsertKnowledgeCategoryAsync(cn.Title, parent, table);
          // Recording the new id lets retries and sibling passes find the category instead of
          // inserting it again.
          rid = ExistingCategories[cn.KeyPath40] = resp.SysId;

        }, HandleError);
      }

      // If the category already existed, its stored id becomes the parent id for its children.
      if (rid == null && ExistingCategories.ContainsKey(cn.KeyPath40))
        rid = ExistingCategories[cn.KeyPath40];

      ExecContext.IncProgress2(1);

      // Only children flagged as categories are recursed into, each with this category's id as its
      // parent.
      foreach (ICategoryNode child in node.Children)
      {
        if (child.IsCategory)
          await AddCategoryAsync(child, rid);
      }

      ExecContext.ThrowOnAborted();
    }

    public async System.Threading.Tasks.Task CreateCategoryTranslationsAsync()
    {
      int cats = new List<int>(LangToCategories[TargetLocale].Select(item => item.Count)).Sum();
      int langs = NonProjectLocales.Count();

      // One step is counted for each category and non-project locale pair; for example, 10
      // categories and 3 locales give 30.
      ExecContext.SetProgress2(0, cats * langs);

      foreach (var cat in LangToCategories[TargetLocale])
      {
        foreach (string loc in NonProjectLocales)
          await CreateCategoryTranslationAsync(cat, loc);
      }
    }
  }
}
