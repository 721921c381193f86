using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
	[Serializable]
	[XmlType(Namespace = "http://soap.sforce.com/2006/04/metadata")]
	[GeneratedCode("System.Xml", "4.8.3761.0")]
	public enum RecommendationConditionOperator
	{
		EQUALS,
		GREATER_THAN,
		GREATER_THAN_OR_EQUAL_TO,
		LESS_THAN,
		LESS_THAN_OR_EQUAL_TO,
		NOT_EQUALS,
		LIKE,
		STARTS_WITH,
		ENDS_WITH,
		CONTAINS
	}
}
