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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SharingTerritoryRule))]
    public class SharingOwnerRule : SharingBaseRule {
        
        private SharedTo sharedFromField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SharedTo sharedFrom {
            get {
                return this.sharedFromField;
            }
            set {
                this.sharedFromField = value;
                this.RaisePropertyChanged("sharedFrom");
            }
        }
    }
}
