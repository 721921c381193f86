/*
 * Fixes KnowledgeCategory's type argument to string for a non-generic category type.
 */
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
	[DataContract(Name = "kb_category")]
	public class KnowledgeCategoryRequest : KnowledgeCategory<string> { }
}
