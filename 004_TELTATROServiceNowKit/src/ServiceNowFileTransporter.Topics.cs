using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.ServiceNowCommonKit;
using TELTATRO.XmlKit;

namespace TELTATRO.ServiceNowKit
{
    /// <summary>
    /// The topic, language and source helpers both publish modes call, and the legacy steps that
    /// create, translate and update articles and category translations.
    /// </summary>
    public partial class ServiceNowFileTransporter : SourceBasedTransporter
    {
        private static readonly IUrl s_articleFilter = new Url("resources:ServiceNow/Transforms/ArticleFilter.xslt");

        protected bool IsTopic(IUrl file)
        {
            return file.HasExtensionIn(TopicExtensions);
        }

        /// <summary>
        /// The article body of a topic (absolute or relative to the output folder): the transform
        /// registers its attachments (Register) and rewrites its links to what is already
        /// published (PatchUrl).
        /// </summary>
        protected string GetBody(IUrl file)
        {
            CurrentTopic = ToRelative(file);
            IUrl output = Url.GenerateTemporary(string.Empty);
            this.Transform(ToAbsolute(file), output, s_articleFilter, new[] { new object[] { "urn:snt", this } });
            var doc = new XmlDocument();
            XmlDocumentWrapper.Load(doc, output);
            FileSystem.Shared.DeleteFile(output);
            return doc.SelectSingleNode("/html/body")?.InnerXml ?? string.Empty;
        }

        /// <summary>
        /// The instance's own language, which needs no language plugin: English.
        /// </summary>
        protected bool IsDefaultLanguage(string langCode)
        {
            return langCode == "en";
        }

        protected IEnumerable<string> GetTargetLanguages()
        {
            return TargetLocales;
        }

        /// <summary>
        /// Makes the sources of the output's other languages known: each language's folder of the
        /// output stands for its translated project.
        /// </summary>
        protected void ExportTranslatedProjects(IEnumerable<string> languages)
        {
            foreach (string language in languages.Where(l => l != ProjectLocale))
            {
                IUrl folder = SourceFolder.AddFolder(language);
                if (folder.ToUrl().DoesDirectoryExist())
                    ExportedProjects[language] = folder;
            }
        }

        /// <summary>
        /// The language of a topic path: its locale folder in localized output, else the project's.
        /// </summary>
        private string GetLocaleOf(IUrl rel, out string rest)
        {
            rest = rel.ToString();
            if (Localized)
            {
                foreach (string locale in TargetLocales)
                {
                    if (rest.StartsWith(locale + "/", StringComparison.OrdinalIgnoreCase))
                    {
                        rest = rest.Substring(locale.Length + 1);
                        return locale;
                    }
                }
            }
            return ProjectLocale;
        }

        /// <summary>
        /// The file an output topic (relative path) was built from: the topic in the project's
        /// folder (below Content when the output moved it to the root), the translated topic for
        /// another language, or the output topic itself when no project is known.
        /// </summary>
        protected IUrl GetCompilationSource(IUrl url)
        {
            string locale = GetLocaleOf(url, out string rest);
            if (locale != ProjectLocale && ExportedProjects.TryGetValue(locale, out var translated))
                return translated.AddFile(rest);
            if (Publisher.ProjectFolder == null)
                return ToAbsolute(url);
            return Publisher.ProjectFolder.AddFile((Publisher.Target.MoveOutputContentToRoot ? "Content/" : string.Empty) + rest);
        }

        /// <summary>
        /// The project-language topic (absolute) that a topic of another language translates.
        /// </summary>
        protected IUrl GetTranslationSource(IUrl source, string localeName)
        {
            GetLocaleOf(source, out string rest);
            return ToAbsolute(new Url(Localized ? ProjectLocale + "/" + rest : rest));
        }

        protected bool HasTranslationSource(IUrl source, string localeName)
        {
            return GetTranslationSource(source, localeName).DoesFileExist();
        }

        /// <summary>
        /// The category a topic goes into: with the TOC defining categories, the one of the topic's
        /// TOC entry (the entry itself when it is a category, else its parent); otherwise, or when
        /// the topic is not in the TOC, the default category.
        /// </summary>
        protected string GetArticleCategory(IUrl url)
        {
            if (UseTOCForCategories && LangToCategories.TryGetValue(GetLocaleOf(url, out _), out var categories))
            {
                foreach (ICategoryNode top in categories)
                {
                    ICategoryNode node = top[url].FirstOrDefault();
                    ICategoryNode category = node == null ? null : node.IsCategory ? node : node.Parent;
                    if (category != null && ExistingCategories.TryGetValue(category.KeyPath40, out var sysId))
                        return sysId;
                }
            }
            return DefaultCategory;
        }

        /// <summary>
        /// Adds the terms (split at ';') of the topics' term elements (e.g. "TorbeTra:keyword") in
        /// their sources to the topics' lists.
        /// </summary>
        protected void LoadTerms(UrlList urls, Dictionary<IUrl, List<string>> terms, string element)
        {
            foreach (Url url in urls)
            {
                IUrl source = GetCompilationSource(url);
                if (!source.DoesFileExist())
                    continue;
                var doc = new XmlDocument();
                XmlDocumentWrapper.Load(doc, source);
                foreach (XmlElement term in doc.DocumentElement.LookupDecendants(element))
                    terms[url].AddRange(term.GetAttribute("term").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        /// <summary>
        /// Links to the topic now go to its article's view page.
        /// </summary>
        protected void SetArticleLink(IUrl art, KnowledgeBaseArticleResponse article)
        {
            RelToRemote[art] = new Url("https://" + Publisher.Host + "/kb_view.do?sysparm_article=" + article.Number);
        }

        /// <summary>
        /// With versioning, the topics whose articles were created or updated, those left as they
        /// were and those whose articles were deleted (PreprocessFiles empties the publisher's
        /// lists); null without versioning.
        /// </summary>
        public int[] VersioningCounts()
        {
            if (!UseVersioning())
                return null;
            int uploaded = _publishActions.Values.Count(action => action.HasFlag(Actions.Update));
            int removed = _publishActions.Values.Count(action => action.HasFlag(Actions.Delete));
            return new[] { uploaded, _localTopicsData.Keys.Count(path => !_publishActions.ContainsKey(path)), removed };
        }

        #region Legacy articles

        /// <summary>
        /// Creates an empty article for each new topic of the project's language; the bodies follow
        /// in UpdateArticlesAsync, once every article and attachment has its address.
        /// </summary>
        public async Task CreateArticlesAsync()
        {
            var topics = ToCreate.Where(item => IsTopic(item) && GetLocaleOf(item, out _) == ProjectLocale).ToList();
            ExecContext.SetProgress2(0, topics.Count);
            foreach (Url rel in topics)
            {
                await RetryAsync(async () =>
                {
                    var details = new LazyTopicInformation(TopicExtensions, ToAbsolute(rel));
                    ExecContext.LogOutput(string.Format(S._("Creating article for '{0}'."), rel));
                    var article = await Client.InsertKnowledgeArticleAsync(details.Title, string.Empty, GetArticleCategory(rel), DefaultKnowledgeBase);
                    Mappings[rel] = article.SysId;
                    SetArticleLink(rel, article);
                }, HandleError, rel);
                ExecContext.IncProgress2(1);
            }
        }

        /// <summary>
        /// Creates an empty translation article for each new topic of another language, under the
        /// article of the topic it translates when that one is published.
        /// </summary>
        public async Task CreateArticleTranslationsAsync()
        {
            var topics = ToCreate.Where(item => IsTopic(item) && GetLocaleOf(item, out _) != ProjectLocale).ToList();
            ExecContext.SetProgress2(0, topics.Count);
            foreach (Url rel in topics)
            {
                await RetryAsync(async () =>
                {
                    string locale = GetLocaleOf(rel, out _);
                    string langCode = CultureInfoCache.Shared.GetCultureInfo(locale).GetServiceNowLanguageCode();
                    IUrl sourcePath = ToRelative(GetTranslationSource(rel, locale));
                    Mappings.TryGetValue(sourcePath, out var parent);
                    var details = new LazyTopicInformation(TopicExtensions, ToAbsolute(rel));
                    ExecContext.LogOutput(string.Format(S.Get(128, "Creating '{0}' translation for article '{1}'."), langCode, sourcePath));
                    var article = await Client.InsertKnowledgeArticleTranslationAsync(details.Title, string.Empty, langCode, DefaultKnowledgeBase, parent);
                    Mappings[rel] = article.SysId;
                    SetArticleLink(rel, article);
                }, HandleError, rel);
                ExecContext.IncProgress2(1);
            }
        }

        /// <summary>
        /// Removes the attachments of the articles whose topics changed (the publish log's
        /// excepted), so that CreateArticleAttachmentsAsync uploads them anew.
        /// </summary>
        public async Task DeleteArticleAttachmentsAsync()
        {
            string logName = GetUniqueName(Publisher.ZipFile);
            var topics = ToUpdate.Where(item => IsTopic(item) && Mappings.ContainsKey(item) && !ToCreate.Contains(item)).ToList();
            ExecContext.SetProgress2(0, topics.Count);
            foreach (Url topic in topics)
            {
                await RetryAsync(async () =>
                {
                    var attachments = await Client.GetArticleAttachmentsAsync<KnowledgeBaseArticleResponse>(Mappings[topic]);
                    foreach (var attachment in attachments.Where(a => a.FileName != logName))
                    {
                        ExecContext.LogOutput(string.Format(S.Get(100, "Removing attachment '{0}' for topic {1}."), attachment.FileName, topic));
                        await Client.DeleteAttachmentAsync(attachment.SysId);
                        if (AttachmentMappings.TryGetValue(topic, out var ids))
                            ids.Remove(attachment.SysId);
                        string link = GetAttachmentLink(attachment.SysId);
                        foreach (var stale in RelToRemote.Where(item => item.Value.ToString() == link).Select(item => item.Key).ToList())
                            RelToRemote.Remove(stale);
                    }
                }, HandleError, topic);
                ExecContext.IncProgress2(1);
            }
        }

        /// <summary>
        /// Writes title, body (with links to the published articles and attachments), knowledge
        /// base, category and workflow state of every article whose topic is new or changed.
        /// </summary>
        public async Task UpdateArticlesAsync()
        {
            var topics = ToUpdate.Where(item => IsTopic(item) && Mappings.ContainsKey(item)).ToList();
            ExecContext.SetProgress2(0, topics.Count);
            foreach (Url rel in topics)
            {
                await RetryAsync(async () =>
                {
                    ExecContext.LogOutput(string.Format(S.Get(130, "Updating article for '{0}'."), rel));
                    var details = new LazyTopicInformation(TopicExtensions, ToAbsolute(rel));
                    string body = GetBody(rel);
                    await Client.UpdateKnowledgeArticleAsync(Mappings[rel], details.Title, body, DefaultKnowledgeBase, GetArticleCategory(rel), WorkflowStateLiteral);
                }, HandleError, rel);
                ExecContext.IncProgress2(1);
            }
        }

        #endregion

        #region Category translations

        /// <summary>
        /// Adds the label of the category's entry in the language's TOC as the category's
        /// translation (when it differs and none exists yet), then does the same for its
        /// subcategories.
        /// </summary>
        public async Task CreateCategoryTranslationAsync(ICategoryNode cat, string loc)
        {
            var translated = GetTranslatedNode(cat, loc);
            string langCode = CultureInfoCache.Shared.GetCultureInfo(loc).GetServiceNowLanguageCode();
            if (translated != null && translated.Title != cat.Title && ExistingCategories.TryGetValue(cat.KeyPath40, out var sysId) && FindCategoryTranslation(cat, langCode) == null)
            {
                ExecContext.LogOutput(string.Format(S._("Creating '{0}' translation of category '{1}'."), langCode, cat.Title));
                await RetryAsync(() => Client.InsertTranslationField<KnowledgeCategoryResponse>("label", translated.Title, sysId, langCode), HandleError);
            }
            ExecContext.IncProgress2(1);
            foreach (ICategoryNode child in cat.Children.Where(item => item.IsCategory))
                await CreateCategoryTranslationAsync(child, loc);
        }

        /// <summary>
        /// Brings existing category translations in line with the labels of the languages' TOCs.
        /// </summary>
        public async Task UpdateCategoryTranslationsAsync()
        {
            foreach (ICategoryNode cat in AllCategories(LangToCategories.TryGetValue(TargetLocale, out var top) ? top : new List<ICategoryNode>()))
            {
                foreach (string loc in NonProjectLocales)
                {
                    var translated = GetTranslatedNode(cat, loc);
                    string langCode = CultureInfoCache.Shared.GetCultureInfo(loc).GetServiceNowLanguageCode();
                    var existing = FindCategoryTranslation(cat, langCode);
                    if (translated != null && existing != null && existing.Value != translated.Title)
                    {
                        ExecContext.LogOutput(string.Format(S._("Updating '{0}' translation of category '{1}'."), langCode, cat.Title));
                        await RetryAsync(() => Client.UpdateTranslationField(existing.SysId, translated.Title), HandleError);
                    }
                }
            }
        }

        private ICategoryNode GetTranslatedNode(ICategoryNode cat, string loc)
        {
            if (!LangToCategories.TryGetValue(loc, out var translated))
                return null;
            var path = new List<int>(cat.TranslationPath);
            if (path.Count == 0 || path[0] < 0 || path[0] >= translated.Count)
                return null;
            var root = translated[path[0]];
            path.RemoveAt(0);
            return path.Count == 0 ? root : root[path];
        }

        private TranslationFieldResponse FindCategoryTranslation(ICategoryNode cat, string langCode)
        {
            if (ExistingCategoryTranslations.TryGetValue(cat.KeyPath40, out var byLanguage) && byLanguage.TryGetValue(langCode, out var fields))
                return fields.FirstOrDefault(field => field.FieldName == "label");
            return null;
        }

        private static IEnumerable<ICategoryNode> AllCategories(IEnumerable<ICategoryNode> nodes)
        {
            foreach (var node in nodes.Where(item => item.IsCategory))
            {
                yield return node;
                foreach (var child in AllCategories(node.Children))
                    yield return child;
            }
        }

        #endregion
    }
}
