/*
 * Describes a knowledge base record under the kb_knowledge_base contract name. Values travel as
 * strings, and typed properties parse them on read. Only EnableSocialQA and Order also have
 * setters; these write the literal back, so a typed assignment is what gets serialized. Owner,
 * RetireWorkflow, Workflow and DataPolicy are Reference whatever T is, while T reaches only the
 * SysDomain member of the SysCommonKnowledge base.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "kb_knowledge_base")]
    public class KnowledgeBase<T> : SysCommonKnowledge<T>
    {
        [DataMember(Name = "mandatory_fields", EmitDefaultValue = false)]
        public string MandatoryFields { get; set; }

        [DataMember(Name = "template", EmitDefaultValue = false)]
        public string Template { get; set; }

        /// <summary>
        /// The serialized flag lives here. The EnableSocialQA property below reads and writes
        /// this literal.
        /// </summary>
        [DataMember(Name = "enable_socialqa", EmitDefaultValue = false)]
        public string EnableSocialQALiteral { get; set; }

        /// <summary>
        /// Round-trips through the literal: setting true stores "true", and reading parses it with
        /// Convert.ToBoolean. A null literal reads as false.
        /// </summary>
        [IgnoreDataMember]
        public bool EnableSocialQA
        {
            get => Convert.ToBoolean(EnableSocialQALiteral);
            set => EnableSocialQALiteral = value ? "true" : "false";
        }

        [DataMember(Name = "icon", EmitDefaultValue = false)]
        public string Icon { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(Name = "question_annotation", EmitDefaultValue = false)]
        public string QuestionAnnotation { get; set; }

        [DataMember(Name = "title", EmitDefaultValue = false)]
        public string Title { get; set; }

        [DataMember(Name = "disable_suggesting", EmitDefaultValue = false)]
        public string DisableSuggestingLiteral { get; set; }

        /// <summary>
        /// Has no setter, so this flag changes only through DisableSuggestingLiteral.
        /// </summary>
        [IgnoreDataMember]
        public bool DisableSuggesting
        {
            get => Convert.ToBoolean(DisableSuggestingLiteral);
        }

        [DataMember(Name = "disable_cateogry_editing", EmitDefaultValue = false)]
        public string DisableCategoryEditingLiteral { get; set; }

        [IgnoreDataMember]
        public bool DisableCategoryEditing
        {
            get => Convert.ToBoolean(DisableCategoryEditingLiteral);
        }

        [DataMember(Name = "article_validity", EmitDefaultValue = false)]
        public string ArticleValidityLiteral { get; set; }

        /// <summary>
        /// Convert.ToInt32 on article_validity: null reads as 0, and text with a decimal point or
        /// letters throws FormatException.
        /// </summary>
        [IgnoreDataMember]
        public int ArticleValidity
        {
            get => Convert.ToInt32(ArticleValidityLiteral);
        }

        [DataMember(Name = "disable_commenting", EmitDefaultValue = false)]
        public string DisableCommentingLiteral { get; set; }
        /// <summary>
        /// Parsed as Int32, not Boolean, so the literal must hold integer text. A null literal
        /// reads as 0.
        /// </summary>
        [IgnoreDataMember]
        public int DisableCommenting
        {
            get => Convert.ToInt32(DisableCommentingLiteral);
        }

        [DataMember(Name = "kb_version", EmitDefaultValue = false)]
        public string KnowlegeBaseVersionLiteral { get; set; }

        [IgnoreDataMember]
        public int KnowledgeBaseVersion
        {
            get => Convert.ToInt32(KnowlegeBaseVersionLiteral);
        }

        [DataMember(Name = "table", EmitDefaultValue = false)]
        public string Table { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public string OrderLiteral { get; set; }

        /// <summary>
        /// The setter stores Convert.ToString(value), so Order = 5 writes "5", and reading parses
        /// it back to 5.
        /// </summary>
        [IgnoreDataMember]
        public int Order
        {
            get => Convert.ToInt32(OrderLiteral);
            set => OrderLiteral = Convert.ToString(value);
        }

        /// <summary>
        /// Owner, RetireWorkflow, Workflow and DataPolicy are typed Reference regardless of T, so
        /// they always serialize as objects with link and value.
        /// </summary>
        [DataMember(Name = "owner", EmitDefaultValue = false)]
        public Reference Owner { get; set; }

        [DataMember(Name = "retire_workflow", EmitDefaultValue = false)]
        public Reference RetireWorkflow { get; set; }

        [DataMember(Name = "workflow", EmitDefaultValue = false)]
        public Reference Workflow { get; set; }

        [DataMember(Name = "approval_description", EmitDefaultValue = false)]
        public string ApprovalDescription { get; set; }

        [DataMember(Name = "active", EmitDefaultValue = false)]
        public string ActiveLiteral { get; set; }

        [IgnoreDataMember]
        public bool Active
        {
            get => Convert.ToBoolean(ActiveLiteral);
        }

        [DataMember(Name = "card_color", EmitDefaultValue = false)]
        public string CardColorLiteral { get; set; }

        /// <summary>
        /// FromHtml accepts "#RRGGBB" or a named color. A null card_color reads as Color.Empty.
        /// </summary>
        [IgnoreDataMember]
        public Color CardColor
        {
            get => ColorTranslator.FromHtml(CardColorLiteral);
        }

        [DataMember(Name = "data_policy", EmitDefaultValue = false)]
        public Reference DataPolicy { get; set; }

        /// <summary>
        /// kb_managers stays one string; nothing here splits it into entries.
        /// </summary>
        [DataMember(Name = "kb_managers", EmitDefaultValue = false)]
        public string KnowledgeBaseManagers { get; set; }
    }
}
