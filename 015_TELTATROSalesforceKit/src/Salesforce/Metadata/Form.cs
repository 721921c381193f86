using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class Form : Metadata {
        
        private string descriptionField;
        
        private FormSection[] formSectionsField;
        
        private string masterLabelField;
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute("formSections", Order=1)]
        public FormSection[] formSections {
            get {
                return this.formSectionsField;
            }
            set {
                this.formSectionsField = value;
                this.RaisePropertyChanged("formSections");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string masterLabel {
            get {
                return this.masterLabelField;
            }
            set {
                this.masterLabelField = value;
                this.RaisePropertyChanged("masterLabel");
            }
        }
    }
}
