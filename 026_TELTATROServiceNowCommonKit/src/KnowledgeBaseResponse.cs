/*
 * Fixes KnowledgeBase's type argument to Reference, which reaches only SysDomain.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "kb_knowledge_base")]
    public class KnowledgeBaseResponse : KnowledgeBase<Reference> { }
}
