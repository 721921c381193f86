/*
 * Fixes KnowledgeBaseArticle's type argument to string, so every T-typed member serializes as
 * text.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "kb_knowledge")]
	public class KnowledgeBaseArticleRequest : KnowledgeBaseArticle<string> { }
}
