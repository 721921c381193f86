/*
 * Fixes KnowledgeCategory's type argument to Reference for a non-generic category type.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract(Name = "kb_category")]
	public class KnowledgeCategoryResponse : KnowledgeCategory<Reference> { }
}
