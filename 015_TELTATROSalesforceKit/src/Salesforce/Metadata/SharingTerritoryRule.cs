namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class SharingTerritoryRule : SharingOwnerRule {
    }
}
