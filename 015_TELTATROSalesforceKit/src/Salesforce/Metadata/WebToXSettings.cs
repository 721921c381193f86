namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class WebToXSettings : Metadata {
        
        private bool webToCaseSpamFilterField;
        
        private bool webToCaseSpamFilterFieldSpecified;
        
        private bool webToLeadSpamFilterField;
        
        private bool webToLeadSpamFilterFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool webToCaseSpamFilter {
            get {
                return this.webToCaseSpamFilterField;
            }
            set {
                this.webToCaseSpamFilterField = value;
                this.RaisePropertyChanged("webToCaseSpamFilter");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool webToCaseSpamFilterSpecified {
            get {
                return this.webToCaseSpamFilterFieldSpecified;
            }
            set {
                this.webToCaseSpamFilterFieldSpecified = value;
                this.RaisePropertyChanged("webToCaseSpamFilterSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool webToLeadSpamFilter {
            get {
                return this.webToLeadSpamFilterField;
            }
            set {
                this.webToLeadSpamFilterField = value;
                this.RaisePropertyChanged("webToLeadSpamFilter");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool webToLeadSpamFilterSpecified {
            get {
                return this.webToLeadSpamFilterFieldSpecified;
            }
            set {
                this.webToLeadSpamFilterFieldSpecified = value;
                this.RaisePropertyChanged("webToLeadSpamFilterSpecified");
            }
        }
    }
}
