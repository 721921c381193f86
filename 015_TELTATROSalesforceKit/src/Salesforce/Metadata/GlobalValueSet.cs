using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class GlobalValueSet : Metadata {
        
        private CustomValue[] customValueField;
        
        private string descriptionField;
        
        private string masterLabelField;
        
        private bool sortedField;
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute("customValue", Order=0)]
        public CustomValue[] customValue {
            get {
                return this.customValueField;
            }
            set {
                this.customValueField = value;
                this.RaisePropertyChanged("customValue");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool sorted {
            get {
                return this.sortedField;
            }
            set {
                this.sortedField = value;
                this.RaisePropertyChanged("sorted");
            }
        }
    }
}
