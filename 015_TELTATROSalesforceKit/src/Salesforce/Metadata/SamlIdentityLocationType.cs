using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
	[Serializable]
	[XmlType(Namespace = "http://soap.sforce.com/2006/04/metadata")]
	[GeneratedCode("System.Xml", "4.8.3761.0")]
	public enum SamlIdentityLocationType
	{
		SubjectNameId,
		Attribute
	}
}
