/*
 * Models a knowledge article under the kb_knowledge contract name. Parent, Source,
 * ConfigurationItem, Author, KnowledgeBase and KnowledgeBaseCategory are typed T. With the same
 * member set, they serialize as plain strings when T is string and as Reference objects when T is
 * Reference. Scalar values travel as string literals that typed properties parse on each read.
 * Only Language, WorkflowState and ArticleType also write back through a setter.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization;
using TELTATRO.CoreKit;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "kb_knowledge")]
    public class KnowledgeBaseArticle<T> : SysCommonKnowledge<T>
    {
        [DataMember(Name = "parent", EmitDefaultValue = false)]
        public T Parent { get; set; }

        [DataMember(Name = "short_description", EmitDefaultValue = false)]
        public string ShortDescription { get; set; }

        [DataMember(Name = "roles", EmitDefaultValue = false)]
        public string Roles { get; set; }

        [DataMember(Name = "wiki", EmitDefaultValue = false)]
        public string Wiki { get; set; }

        [DataMember(Name = "direct", EmitDefaultValue = false)]
        public string DirectLiteral { get; set; }

        [IgnoreDataMember]
        public bool Direct
        {
            get => Convert.ToBoolean(DirectLiteral);
        }

        [DataMember(Name = "rating", EmitDefaultValue = false)]
        public string Rating { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(Name = "language", EmitDefaultValue = false)]
        public string LanguageLiteral { get; set; }

        /// <summary>
        /// The getter resolves the stored tag with GetCultureInfoByIetfLanguageTag, which throws
        /// for a null or unknown tag. The setter keeps only TwoLetterISOLanguageName, so assigning
        /// the en-US culture stores "en", and a later read returns the neutral en culture, not
        /// en-US.
        /// </summary>
        [IgnoreDataMember]
        public CultureInfo Language
        {
            get => CultureInfo.GetCultureInfoByIetfLanguageTag(LanguageLiteral);
            set => LanguageLiteral = value.TwoLetterISOLanguageName;
        }

        [DataMember(Name = "source", EmitDefaultValue = false)]
        public T Source { get; set; }

        [DataMember(Name = "disable_suggesting", EmitDefaultValue = false)]
        public string DisableSuggestingLiteral { get; set; }

        [IgnoreDataMember]
        public bool DisableSuggesting
        {
            get => Convert.ToBoolean(DisableSuggestingLiteral);
        }

        [DataMember(Name = "sys_class_name", EmitDefaultValue = false)]
        public string SysClassName { get; set; }

        [DataMember(Name = "number", EmitDefaultValue = false)]
        public string Number { get; set; }

        [DataMember(Name = "use_count", EmitDefaultValue = false)]
        public string UseCountLiteral { get; set; }

        /// <summary>
        /// A null use_count reads as 0.
        /// </summary>
        [IgnoreDataMember]
        public int UseCount
        {
            get => Convert.ToInt32(UseCountLiteral);
        }

        [DataMember(Name = "flagged", EmitDefaultValue = false)]
        public string FlaggedLiteral { get; set; }

        [IgnoreDataMember]
        public bool Flagged
        {
            get => Convert.ToBoolean(FlaggedLiteral);
        }

        [DataMember(Name = "disable_commenting", EmitDefaultValue = false)]
        public string DisableCommentingLiteral { get; set; }

        [IgnoreDataMember]
        public bool DisableCommenting
        {
            get => Convert.ToBoolean(DisableCommentingLiteral);
        }

        [DataMember(Name = "valid_to", EmitDefaultValue = false)]
        public string ValidToLiteral { get; set; }

        /// <summary>
        /// Convert.ToDateTime parses with the current culture, so the same literal can read
        /// differently under another locale. Null gives DateTime.MinValue.
        /// </summary>
        [IgnoreDataMember]
        public DateTime ValidTo
        {
            get => Convert.ToDateTime(ValidToLiteral);
        }

        [DataMember(Name = "retired", EmitDefaultValue = false)]
        public string RetiredLiteral { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so under the opt-in DataContract it is not serialized even
        /// without IgnoreDataMember. Conversion is the same as ValidTo.
        /// </summary>
        public DateTime Retired
        {
            get => Convert.ToDateTime(RetiredLiteral);
        }

        [DataMember(Name = "workflow_state", EmitDefaultValue = false)]
        public string WorkflowStateLiteral { get; set; }

        /// <summary>
        /// Conversion goes through the CoreKit extensions GetEnum and GetLiteral, so a typed
        /// assignment is stored as the literal string.
        /// </summary>
        [IgnoreDataMember]
        public WorkflowState WorkflowState
        {
            get => WorkflowStateLiteral.GetEnum<WorkflowState>();
            set => WorkflowStateLiteral = value.GetLiteral();
        }

        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }

        [DataMember(Name = "display_attachments", EmitDefaultValue = false)]
        public string DisplayAttachmentsLiteral { get; set; }

        [IgnoreDataMember]
        public bool DisplayAttachments
        {
            get => Convert.ToBoolean(DisplayAttachmentsLiteral);
        }

        [DataMember(Name = "image", EmitDefaultValue = false)]
        public string Image { get; set; }

        [DataMember(Name = "sys_view_count", EmitDefaultValue = false)]
        public string SysViewCountLiteral { get; set; }

        [IgnoreDataMember]
        public int SysViewCount
        {
            get => Convert.ToInt32(SysViewCountLiteral);
        }

        [DataMember(Name = "article_type", EmitDefaultValue = false)]
        public string ArticleTypeLiteral { get; set; }

        /// <summary>
        /// Same pattern as WorkflowState, with ArticleType as the enum.
        /// </summary>
        [IgnoreDataMember]
        public ArticleType ArticleType
        {
            get => ArticleTypeLiteral.GetEnum<ArticleType>();
            set => ArticleTypeLiteral = value.GetLiteral();
        }

        [DataMember(Name = "cmdb_ci", EmitDefaultValue = false)]
        public T ConfigurationItem { get; set; }

        [DataMember(Name = "author", EmitDefaultValue = false)]
        public T Author { get; set; }

        /// <summary>
        /// can_read_user_criteria and cannot_read_user_criteria stay unparsed strings; no typed
        /// view splits them.
        /// </summary>
        [DataMember(Name = "can_read_user_criteria", EmitDefaultValue = false)]
        public string CanReadUserCriteria { get; set; }

        [DataMember(Name = "active", EmitDefaultValue = false)]
        public string ActiveLiteral { get; set; }

        [IgnoreDataMember]
        public bool Active
        {
            get => Convert.ToBoolean(ActiveLiteral);
        }

        [DataMember(Name = "cannot_read_user_criteria", EmitDefaultValue = false)]
        public string CannotReadUserCriteria { get; set; }

        [DataMember(Name = "published", EmitDefaultValue = false)]
        public string PublishedLiteral { get; set; }

        /// <summary>
        /// Same conversion as ValidTo: a missing published value reads as DateTime.MinValue rather
        /// than throwing.
        /// </summary>
        [IgnoreDataMember]
        public DateTime Published
        {
            get => Convert.ToDateTime(PublishedLiteral);
        }

        [DataMember(Name = "meta_description", EmitDefaultValue = false)]
        public string MetaDescription { get; set; }

        [DataMember(Name = "kb_knowledge_base", EmitDefaultValue = false)]
        public T KnowledgeBase { get; set; }

        [DataMember(Name = "meta", EmitDefaultValue = false)]
        public string Meta { get; set; }

        [DataMember(Name = "topic", EmitDefaultValue = false)]
        public string Topic { get; set; }

        /// <summary>
        /// Category is a plain string, while KnowledgeBaseCategory, under kb_category, follows T.
        /// </summary>
        [DataMember(Name = "category", EmitDefaultValue = false)]
        public string Category { get; set; }

        [DataMember(Name = "kb_category", EmitDefaultValue = false)]
        public T KnowledgeBaseCategory { get; set; }
    }
}
