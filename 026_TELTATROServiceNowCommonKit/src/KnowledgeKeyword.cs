/*
 * Models a kb_keyword record whose one own field, Keyword, is marked required.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
	[DataContract(Name = "kb_keyword")]
	public class KnowledgeKeyword<T> : SysCommonKnowledge<T>
    {
        [DataMember(Name = "keyword", IsRequired = true, EmitDefaultValue = false)]
        public string Keyword { get; set; }
	}
}
