using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class Group : Metadata {
        
        private bool doesIncludeBossesField;
        
        private bool doesIncludeBossesFieldSpecified;
        
        private string nameField;
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool doesIncludeBosses {
            get {
                return this.doesIncludeBossesField;
            }
            set {
                this.doesIncludeBossesField = value;
                this.RaisePropertyChanged("doesIncludeBosses");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool doesIncludeBossesSpecified {
            get {
                return this.doesIncludeBossesFieldSpecified;
            }
            set {
                this.doesIncludeBossesFieldSpecified = value;
                this.RaisePropertyChanged("doesIncludeBossesSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
            }
        }
    }
}
