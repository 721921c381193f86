/*
 * Fixes KnowledgeKeywordLink's type argument to string, giving a non-generic type.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
	[DataContract(Name = "kb_knowledge_keyword")]
	public class KnowledgeKeywordLinkRequest : KnowledgeKeywordLink<string> { }
}
