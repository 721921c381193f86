/*
 * Fixes KnowledgeKeywordLink's type argument to Reference, giving a non-generic type.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
	[DataContract(Name = "kb_knowledge_keyword")]
	public class KnowledgeKeywordLinkResponse : KnowledgeKeywordLink<Reference> { }
}
