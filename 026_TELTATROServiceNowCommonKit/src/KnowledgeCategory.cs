/*
 * Models a knowledge category under the kb_category contract name. All of its own fields are plain
 * strings except ParentId, typed T, and Active, a read-only bool parsed from ActiveLiteral on each
 * read. A null ActiveLiteral reads as false.
 */
using System;
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "kb_category")]
    public class KnowledgeCategory<T> : SysCommonKnowledge<T>
    {
        [DataMember(Name = "active", EmitDefaultValue = false)]
        public string ActiveLiteral { get; set; }

        [IgnoreDataMember]
        public bool Active
        {
            get => Convert.ToBoolean(ActiveLiteral);
        }

        [DataMember(Name = "full_category", EmitDefaultValue = false)]
        public string FullCategory { get; set; }

        [DataMember(Name = "label", EmitDefaultValue = false)]
        public string Label { get; set; }

        [DataMember(Name = "parent_table", EmitDefaultValue = false)]
        public string ParentTable { get; set; }

        /// <summary>
        /// Paired with ParentTable, a plain string. Only ParentId changes form between string and
        /// Reference.
        /// </summary>
        [DataMember(Name = "parent_id", EmitDefaultValue = false)]
        public T ParentId { get; set; }

        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }
    }
}
