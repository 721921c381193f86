/*
 * Holds the instance state and data shapes of a transporter that pushes topics to ServiceNow
 * knowledge articles. Small immutable record classes carry log entries, remote article versions
 * and published article references, while TopicInfo carries per-topic data that is partly filled
 * in later through its settable lists. The dictionaries and URL lists declared here belong to each
 * instance and start empty, so every transporter accumulates its own maps. The DataContract
 * classes fix the JSON field names sent to and read from the REST API. UrlPatcher turns one topic
 * into HTML body markup through an XSLT pass and rewrites relative links to published article and
 * attachment URLs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.ServiceNowCommonKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlKit;

namespace TELTATRO.ServiceNowKit
{
    /// <summary>
    /// This transporter publishes topics as ServiceNow articles using the ServiceNow REST API.
    /// Article maintenance is complicated by the fact that there is no "dry run" facility to figure out what will happen
    /// if we were to push a new article. To work around this issue, we push everything to ServiceNow as a draft. Those
    /// drafts can later be cleaned up manually if they are unwanted.
    /// To "trick" ServiceNow into thinking that a topic should be updated in place, we use a File-Path-To-Article-Id mapping
    /// from a special data vault. This data vault contains the collection of File-Path-To-Article-Id mappings for *all* topics ever
    /// ingested by this transporter. This way, even topics that have been ingested in the past and no longer reside in the source folder
    /// will contribute to this mapping. We therefore will never pass the same invalid "kb_article" value twice to the API
    /// as the kb_article is derived from the features of the files in the source folder.
    /// </summary>
    public partial class ServiceNowFileTransporter : SourceBasedTransporter
    {
        /// <summary>
        /// Immutable pair of an article id and a checksum; both are set once in the constructor and
        /// exposed read-only.
        /// </summary>
        private class XmlLogFileRecord
        {
            public string ArticleId { get; }

            public string Checksum { get; }

            public XmlLogFileRecord(string articleId, string checksum)
            {
                ArticleId = articleId;
                Checksum = checksum;
            }
        }

        /// <summary>
        /// Per-topic record: the change flag, checksum and lazy details are fixed at construction,
        /// while keywords, concepts and the selected category id are settable and stay null until
        /// assigned.
        /// </summary>
        private class TopicInfo
        {
            public bool NewFileOrChangedContent { get; }

            public string Checksum { get; }

            public LazyTopicInformation Details { get; }
            
            public List<string> Keywords { get; set; }

            public List<string> Concepts { get; set; }

            public string SelectedCategoryId { get; set; }

            private TopicInfo()
            {
            }

            /// <summary>
            /// Details is built here from the topic extensions and full path, wrapped in
            /// LazyTopicInformation rather than computed eagerly.
            /// </summary>
            public TopicInfo(string topicExtensions, bool newFileOrChangedContent, string checksum, IUrl fullPath)
            {
                NewFileOrChangedContent = newFileOrChangedContent;
                Checksum = checksum;
                Details = new LazyTopicInformation(topicExtensions, fullPath);
            }
        }
        
        /// <summary>
        /// Read-only snapshot of one remote article version, combining its identifiers with its
        /// category id and workflow state.
        /// </summary>
        private class ArticleVersionInfo
        {
            public string ArticleId { get; }
            public string Number { get; }
            public string SysId { get; }
            
            public string CategoryId { get; }

            public WorkflowState WorkflowState { get; }

            public ArticleVersionInfo(string articleId, string categoryId, string number, string sysId, WorkflowState workflowState)
            {
                ArticleId = articleId;
                CategoryId = categoryId;
                Number = number;
                SysId = sysId;
                WorkflowState = workflowState;
            }
        }
        
        /// <summary>
        /// Same identifiers as ArticleVersionInfo without category or workflow state; UrlPatcher
        /// reads only its Number to build article links.
        /// </summary>
        private class ArticleVersionReference
        {
            public string ArticleId { get; }
            public string Number { get; }
            public string SysId { get; }
            
            public ArticleVersionReference(string articleId, string number, string sysId)
            {
                ArticleId = articleId;
                Number = number;
                SysId = sysId;
            }
        }

        /// <summary>
        /// Virtual so derived transporters can override it; defaults to true.
        /// </summary>
        public virtual bool UseTOCForCategories { get; set; } = true;

        #region Force drafts

        /// <summary>
        /// Kept as a plain string so any workflow state literal can be configured; it defaults to
        /// "draft".
        /// </summary>
        public string WorkflowStateLiteral { get; set; } = "draft";

        #endregion

        #region Setup Maps

        /// <summary>
        /// Keyed by IUrl, so lookups depend on how IUrl implementations define equality.
        /// </summary>
        protected Dictionary<IUrl, string> Mappings { get; } = new Dictionary<IUrl, string>();
        protected Dictionary<IUrl, List<string>> AttachmentMappings { get; } = new Dictionary<IUrl, List<string>>();
        /// <summary>
        /// String-keyed; each record holds the article id and checksum stored for that key.
        /// </summary>
        private Dictionary<string, XmlLogFileRecord> _xmlLogRecords = new Dictionary<string, XmlLogFileRecord>();
        /// <summary>
        /// TopicInfo entries stay mutable after insertion, so keywords, concepts and the selected
        /// category can be filled in place without replacing the entry.
        /// </summary>
        private Dictionary<string, TopicInfo> _localTopicsData = new Dictionary<string, TopicInfo>();
        private List<string> _missingLocally = new List<string>();

        /// <summary>
        /// String-keyed map to remote version details, including category and workflow state.
        /// </summary>
        private Dictionary<string, ArticleVersionInfo> _prePublishRemoteData =
            new Dictionary<string, ArticleVersionInfo>();

        /// <summary>
        /// Each tuple names an attachment by its sys_id, its file name and the sys_id of the table
        /// record it belongs to.
        /// </summary>
        private List<(string sysId, string fileName, string tableSysId)>
            _prePublishAttachments =
                new List<(string sysId, string fileName, string tableSysId)>();

        private Dictionary<string, Actions> _publishActions = new Dictionary<string, Actions>();
        /// <summary>
        /// UrlPatcher takes a map of this same type and looks up its keys as plain paths relative
        /// to the root folder, so inter-topic links are rewritten only for keys in that form.
        /// </summary>
        private Dictionary<string, ArticleVersionReference> _postPublishMapping = new Dictionary<string, ArticleVersionReference>();

        /// <summary>
        /// Three separate URL lists; nothing here stops one item from appearing in more than one of
        /// them.
        /// </summary>
        protected UrlList ToCreate { get; } = new UrlList();
        protected UrlList ToDelete { get; } = new UrlList();
        protected UrlList ToUpdate { get; } = new UrlList();

        /// <summary>
        /// Each inner array is a two-element pair: a short language code first, then the ServiceNow
        /// internationalization plugin id for that code.
        /// </summary>
        protected static string[][] KnownPlugins { get; } = new string[][]
        {
            new[] {"es", "com.snc.i18n.spanish"},
            new[] {"it", "com.snc.i18n.italian"},
            new[] {"zt", "com.snc.i18n.traditional_chinese"},
            new[] {"fi", "com.snc.i18n.finnish"},
            new[] {"pb", "com.snc.i18n.brazilian_portuguese"},
            new[] {"pl", "com.snc.i18n.polish"},
            new[] {"fr", "com.snc.i18n.french"},
            new[] {"ko", "com.snc.i18n.korean"},
            new[] {"pt", "com.snc.i18n.portuguese"},
            new[] {"ja", "com.snc.i18n.japanese"},
            new[] {"ru", "com.snc.i18n.russian"},
            new[] {"zh", "com.snc.i18n.chinese"},
            new[] {"sv", "com.snc.i18n.swedish"},
            new[] {"he", "com.snc.i18n.hebrew"},
            new[] {"nb", "com.snc.i18n.norwegian"},
            new[] {"hu", "com.snc.i18n.hungarian"},
            new[] {"cs", "com.snc.i18n.czech"},
            new[] {"de", "com.snc.i18n.german"},
            new[] {"th", "com.snc.i18n.thai"},
            new[] {"fq", "com.snc.i18n.french-canada"},
            new[] {"nl", "com.snc.i18n.dutch"},
            new[] {"tr", "com.snc.i18n.turkish"}
        };

        protected Dictionary<string, List<ICategoryNode>> LangToCategories { get; } =
            new Dictionary<string, List<ICategoryNode>>();

        /// <summary>
        /// Uses current-culture, case-insensitive comparison, so two category keys that differ only
        /// in letter case map to the same entry.
        /// </summary>
        protected Dictionary<string, string> ExistingCategories { get; } =
            new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

        protected Dictionary<IUrl, string> RelToLocale { get; } = new Dictionary<IUrl, string>();

        protected Dictionary<IUrl, IUrl> RelToRemote { get; } = new Dictionary<IUrl, IUrl>();
        protected Dictionary<IUrl, UrlList> TopicAttachments { get; } = new Dictionary<IUrl, UrlList>();
        protected UrlList NonTopics { get; } = new UrlList();
        /// <summary>
        /// True only when the item is a topic and also has a key in TopicAttachments; a topic with
        /// an empty attachment list still counts, because only key presence is tested.
        /// </summary>
        private bool IsTopicWithAttachments(IUrl item) => IsTopic(item) && TopicAttachments.ContainsKey(item);
        protected Dictionary<IUrl, List<string>> Keywords { get; } = new Dictionary<IUrl, List<string>>();
        protected Dictionary<IUrl, List<string>> Tags { get; } = new Dictionary<IUrl, List<string>>();

        /// <summary>
        /// Outer keys compare case-insensitively like ExistingCategories; each inner dictionary is
        /// created elsewhere and this declaration sets no comparer for it.
        /// </summary>
        protected Dictionary<string, Dictionary<string, List<TranslationFieldResponse>>>
            ExistingCategoryTranslations { get; } =
            new Dictionary<string, Dictionary<string, List<TranslationFieldResponse>>>(StringComparer
                .CurrentCultureIgnoreCase);

        #endregion

        #region Setup Categories

        protected Dictionary<IUrl, string> Titles { get; } = new Dictionary<IUrl, string>();

        protected List<ICategoryNode> SourceCategories { get; } = new List<ICategoryNode>();

        #endregion

        #region Attachments, Articles, Topics, etc.

        /// <summary>
        /// Built per topic: the constructor captures the link maps, Text runs the transform on
        /// demand, and PatchUrl does the per-link rewriting.
        /// </summary>
        class UrlPatcher
        {
            /// <summary>
            /// Static, so one stylesheet location is shared by every patcher; it is resolved
            /// through the resources: scheme.
            /// </summary>
            private static readonly IUrl s_xslt = new Url("resources:ServiceNow/Transforms/ArticleFilter.xslt");

            readonly string _publisherHost;
            readonly string _topicExtensions;
            readonly IUrl _rootFolderAbsolute;
            readonly IUrl _topicPathAbsolute;
            readonly Dictionary<string, ArticleVersionReference> _postPublishMapping;
            readonly Dictionary<string, string> _attachmentSysIds;

            /// <summary>
            /// Cache for Text; null means the transform has not run yet.
            /// </summary>
            private string _text;

            public UrlPatcher(string publisherHost, string topicExtensions, IUrl rootFolderAbsolute,
                string topicPathRelative,
                Dictionary<string, ArticleVersionReference> postPublishMapping,
                List<(string relPath, string attSysId)> articleAttachments)
            {
                _publisherHost = publisherHost;
                _topicExtensions = topicExtensions;
                _rootFolderAbsolute = rootFolderAbsolute;
                // Resolved once so every link in the topic is combined against the same absolute
                // topic path.
                _topicPathAbsolute = _rootFolderAbsolute.AddFile(topicPathRelative);
                _postPublishMapping = postPublishMapping;
                // Indexer assignment rather than Add means a duplicate relative path does not
                // throw; the last sys_id in the list for that path wins.
                _attachmentSysIds = new Dictionary<string, string>(articleAttachments.Count);
                foreach ((string relPath, string attSysId) in articleAttachments)
                {
                    // key is a file URL relative to the Markdown file it belongs to
                    _attachmentSysIds[relPath] = attSysId;
                }
            }

            public string Text
            {
                get
                {
                    // Read never returns null (string.Empty at worst), so an empty body is cached
                    // too and the transform runs at most once per instance.
                    if (_text == null)
                    {
                        _text = Read();
                    }

                    return _text;
                }
            }

            private string Read()
            {
                IUrl tmp = Url.GenerateTemporary(string.Empty);
                // Writes the transformed topic to a temporary file and hands the patcher itself to
                // the transform under the namespace urn:snt.
                this.Transform(_topicPathAbsolute, tmp, s_xslt, new[]
                {
                    new object[] {"urn:snt", this}
                });

                XmlDocument doc = new XmlDocument();
                XmlDocumentWrapper.Load(doc, tmp);

                // Only the inner markup of the body element is kept; if the output has no
                // /html/body, the result is an empty string.
                XmlNode node = doc.SelectSingleNode("/html/body");
                string content = string.Empty;
                if (node != null)
                {
                    content = node.InnerXml;
                }

                // The temporary file is removed once its content is held in memory as a string.
                FileSystem.Shared.DeleteFile(tmp);
                return content;
            }

            /// <summary>
            /// Rewrites one link value; anything it cannot map is returned exactly as given.
            /// </summary>
            public string PatchUrl(string s)
            {
                Url url = new Url(s);

                // these should not be changed
                if (url.IsEmpty || url.IsAnchorName || !url.IsRelative)
                {
                    return s;
                }

                // Handle inter-topic references
                // map href="Bla.docx" to the associated key (topic) in the topic:postpublish map
                // and construct the V4 URL to the published article
                // Operation:
                //   * combine the topic URL with the href location, then make it relative to the root folder absolute URL
                //   * map the relative URL to the attachment name of the topic's attachment:postpublish map entry
                //   * construct the V4 URL
                if (url.HasExtensionIn(_topicExtensions))
                {
                    // Example: a topic at docs/a.docx with href sub/b.docx gives the folder docs/,
                    // then docs/sub/b.docx, which made relative to the root yields the key
                    // docs/sub/b.docx.
                    string key = ((IUrl) _topicPathAbsolute.ToFolder().AddFile(s).ToRelative(_rootFolderAbsolute))
                        .PlainPath;
                    if (_postPublishMapping.TryGetValue(key, out ArticleVersionReference value))
                    {
                        string result = "https://" + _publisherHost + "/kb_view.do?sysparm_article=" + value.Number;
                        if (!string.IsNullOrEmpty(url.Fragment))
                        {
                            result += url.Fragment;
                        }

                        return result;
                    }
                }
                // Handle attachments
                // map href="media/foo.png' to the attachment file name key value of the attachment:postpublish map,
                // then construct a relative URL using the sys_attachment table that will work for the end user anywhere within the V4 portal
                else
                {
                    // The lookup uses the href text exactly, with no normalisation, so it matches
                    // only if it equals the relative path stored for the attachment.
                    if (_attachmentSysIds.TryGetValue(s, out string sysId))
                    {
                        return $"/sys_attachment.do?sys_id={sysId}";
                    }
                }

                return s;
            }

            /// <summary>
            /// Accepts any argument and always returns true; the argument is not used.
            /// </summary>
            public bool Register(string a)
            {
                return true;
            }
        }
        
        /// <summary>
        /// The DataMember names map properties to REST JSON field names such as sys_id; the C#
        /// property names do not affect serialization.
        /// </summary>
        [DataContract]
        private class SysIdPayload
        {
            [DataMember(Name = "sys_id")] public string SysId { get; set; }
        }

        /// <summary>
        /// The workflow state arrives here as a raw string, unlike ArticleVersionInfo, which holds
        /// a WorkflowState value.
        /// </summary>
        [DataContract]
        private class RetrieveStatusPayload
        {
            [DataMember(Name = "article_id")] public string ArticleId { get; set; }

            [DataMember(Name = "kb_category")] public string KnowledgeBaseCategoryId { get; set; }

            [DataMember(Name = "number")] public string Number { get; set; }

            [DataMember(Name = "sys_id")] public string SysId { get; set; }

            [DataMember(Name = "workflow_state")] public string WorkflowStateLiteral { get; set; }
        }

        [DataContract]
        private class DeleteArticlePayload
        {
            [DataMember(Name = "sys_id")] public string SysId { get; set; }

            [DataMember(Name = "article_id")] public string ArticleId { get; set; }
        }

        /// <summary>
        /// Its members set no EmitDefaultValue, so null values are written out rather than omitted.
        /// </summary>
        [DataContract]
        private class CreatePlaceholderPayload
        {
            [DataMember(Name = "sys_id")] public string SysId { get; set; }

            [DataMember(Name = "article_id")] public string ArticleId { get; set; }

            [DataMember(Name = "number")] public string Number { get; set; }
        }

        /// <summary>
        /// Members marked EmitDefaultValue = false are left out of the output while null, so a
        /// payload with only some fields set sends only those fields.
        /// </summary>
        [DataContract]
        private class ProcessKeywordsPayload1
        {
            [DataMember(Name = "sys_id", EmitDefaultValue = false)]
            public string SysId { get; set; }

            [DataMember(Name = "keyword", EmitDefaultValue = false)]
            public string Keyword { get; set; }
        }

        /// <summary>
        /// Knowledge and Keywords are single strings here, not lists.
        /// </summary>
        [DataContract]
        private class ProcessKeywordsPayload2
        {
            [DataMember(Name = "knowledge", EmitDefaultValue = false)]
            public string Knowledge { get; set; }

            [DataMember(Name = "sys_id", EmitDefaultValue = false)]
            public string SysId { get; set; }

            [DataMember(Name = "keywords", EmitDefaultValue = false)]
            public string Keywords { get; set; }
        }

        [DataContract]
        private class PruneKeywordsPayload
        {
            [DataMember(Name = "keywords", EmitDefaultValue = false)]
            public string Keywords { get; set; }
        }

        [DataContract]
        private class ProcessTagsPayload1
        {
            [DataMember(Name = "sys_id", EmitDefaultValue = false)]
            public string SysId { get; set; }

            [DataMember(Name = "name", EmitDefaultValue = false)]
            public string Name { get; set; }
        }

        [DataContract]
        private class ProcessTagsPayload2
        {
            [DataMember(Name = "sys_id", EmitDefaultValue = false)]
            public string SysId { get; set; }

            [DataMember(Name = "label", EmitDefaultValue = false)]
            public string Label { get; set; }

            [DataMember(Name = "table_key", EmitDefaultValue = false)]
            public string TableKey { get; set; }
        }

        [DataContract]
        private class PruneTagsPayload
        {
            [DataMember(Name = "label", EmitDefaultValue = false)]
            public string Label { get; set; }
        }

        /// <summary>
        /// Both id lists start empty for each instance.
        /// </summary>
        private List<string> _managedKeywordIds = new List<string>();

        private List<string> _managedTagIds = new List<string>();

        #endregion
        
        #region Upload Log File

        /// <summary>
        /// sys_id is always serialized, even when null, while kb_knowledge_base is omitted whenever
        /// it is null.
        /// </summary>
        [DataContract]
        private class UploadLogFilePayload
        {
            [DataMember(Name = "sys_id")] public string SysId { get; set; }

            [DataMember(Name = "kb_knowledge_base", EmitDefaultValue = false)]
            public string KnowledgeBase { get; set; }
        }

        #endregion
    }
}
