/*
 * Fixes KnowledgeBaseArticle's type argument to Reference, so each T-typed member carries link and
 * value.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "kb_knowledge")]
	public class KnowledgeBaseArticleResponse : KnowledgeBaseArticle<Reference> { }
}
