using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    [SerializableAttribute()]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public enum DeleteConstraint
    {
        Cascade,
        Restrict,
        SetNull,
    }
}
