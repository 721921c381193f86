/*
 * Defines the system fields shared by the attachment and knowledge models. SysCommon keeps the id,
 * creation, update, tag and modification-count values as strings, with typed read-only views
 * parsed on each read. SysCommonKnowledge adds a domain path Uri and a SysDomain member, the first
 * place T takes effect.
 */
using System;
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "sys_common_track")]
    public class SysCommon<T>
    {
        [DataMember(Name = "sys_id", EmitDefaultValue = false)]
		public string SysId { get; set; }

        [DataMember(Name = "sys_created_on", EmitDefaultValue = false)]
		public string SysCreatedOnLiteral { get; set; }

        /// <summary>
        /// Convert.ToDateTime uses the current culture. A null sys_created_on gives
        /// DateTime.MinValue, and SysUpdatedOn below behaves the same.
        /// </summary>
        [IgnoreDataMember]
        public DateTime SysCreatedOn
        {
            get => Convert.ToDateTime(SysCreatedOnLiteral);
        }

        [DataMember(Name = "sys_created_by", EmitDefaultValue = false)]
        public string SysCreatedBy { get; set; }

        [DataMember(Name = "sys_updated_on", EmitDefaultValue = false)]
		public string SysUpdatedOnLiteral { get; set; }

        [IgnoreDataMember]
        public DateTime SysUpdatedOn
        {
            get => Convert.ToDateTime(SysUpdatedOnLiteral);
        }

        [DataMember(Name = "sys_updated_by", EmitDefaultValue = false)]
		public string SysUpdatedBy { get; set; }

        [DataMember(Name = "sys_tags", EmitDefaultValue = false)]
		public string SysTags { get; set; }

        [DataMember(Name = "sys_mod_count", EmitDefaultValue = false)]
        public string SysModCountLiteral { get; set; }

        /// <summary>
        /// Convert.ToInt32: null reads as 0, so a missing sys_mod_count cannot be told apart from
        /// zero.
        /// </summary>
        [IgnoreDataMember]
        public int SysModCount
        {
            get => Convert.ToInt32(SysModCountLiteral);
        }
    }

    [DataContract(Name = "sys_base")]
	public class SysCommonKnowledge<T> : SysCommon<T>
    {
        [DataMember(Name = "sys_domain_path", EmitDefaultValue = false)]
        public Uri SysDomainPath { get; set; }

        /// <summary>
        /// A string when T is string and a Reference when T is Reference. Every knowledge model
        /// inherits this member.
        /// </summary>
        [DataMember(Name = "sys_domain", EmitDefaultValue = false)]
        public T SysDomain { get; set; }
    }
}
