using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class HomePageLayout : Metadata {
        
        private string[] narrowComponentsField;
        
        private string[] wideComponentsField;
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute("narrowComponents", Order=0)]
        public string[] narrowComponents {
            get {
                return this.narrowComponentsField;
            }
            set {
                this.narrowComponentsField = value;
                this.RaisePropertyChanged("narrowComponents");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute("wideComponents", Order=1)]
        public string[] wideComponents {
            get {
                return this.wideComponentsField;
            }
            set {
                this.wideComponentsField = value;
                this.RaisePropertyChanged("wideComponents");
            }
        }
    }
}
