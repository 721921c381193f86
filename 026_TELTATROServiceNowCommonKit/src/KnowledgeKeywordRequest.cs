/*
 * Fixes KnowledgeKeyword's type argument to string, giving a non-generic keyword type.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "kb_keyword")]
	public class KnowledgeKeywordRequest : KnowledgeKeyword<string> { }
}
