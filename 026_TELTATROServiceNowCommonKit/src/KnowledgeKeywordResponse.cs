/*
 * Fixes KnowledgeKeyword's type argument to Reference, giving a non-generic keyword type.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "kb_keyword")]
	public class KnowledgeKeywordResponse : KnowledgeKeyword<Reference> { }
}
