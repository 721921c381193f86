/*
 * Models a kb_knowledge_keyword record that pairs a required Keywords string with a Knowledge
 * member. Knowledge is a string when T is string and a Reference when T is Reference.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
	[DataContract(Name = "kb_knowledge_keyword")]
	public class KnowledgeKeywordLink<T> : SysCommonKnowledge<T>
    {
        [DataMember(Name = "keywords", IsRequired = true, EmitDefaultValue = false)]
        public string Keywords { get; set; }

        [DataMember(Name = "knowledge", EmitDefaultValue = false)]
        public T Knowledge { get; set; }
	}
}
