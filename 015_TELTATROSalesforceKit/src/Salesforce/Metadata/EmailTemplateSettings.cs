namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmailTemplateSettings : Metadata {
        
        private bool enableTemplateEnhancedFolderPrefField;
        
        private bool enableTemplateEnhancedFolderPrefFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool enableTemplateEnhancedFolderPref {
            get {
                return this.enableTemplateEnhancedFolderPrefField;
            }
            set {
                this.enableTemplateEnhancedFolderPrefField = value;
                this.RaisePropertyChanged("enableTemplateEnhancedFolderPref");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableTemplateEnhancedFolderPrefSpecified {
            get {
                return this.enableTemplateEnhancedFolderPrefFieldSpecified;
            }
            set {
                this.enableTemplateEnhancedFolderPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableTemplateEnhancedFolderPrefSpecified");
            }
        }
    }
}
