namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmbeddedServiceMenuSettings : Metadata {
        
        private string brandingField;
        
        private EmbeddedServiceCustomLabel[] embeddedServiceCustomLabelsField;
        
        private EmbeddedServiceMenuItem[] embeddedServiceMenuItemsField;
        
        private bool isEnabledField;
        
        private bool isEnabledFieldSpecified;
        
        private string masterLabelField;
        
        private string siteField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string branding {
            get {
                return this.brandingField;
            }
            set {
                this.brandingField = value;
                this.RaisePropertyChanged("branding");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("embeddedServiceCustomLabels", Order=1)]
        public EmbeddedServiceCustomLabel[] embeddedServiceCustomLabels {
            get {
                return this.embeddedServiceCustomLabelsField;
            }
            set {
                this.embeddedServiceCustomLabelsField = value;
                this.RaisePropertyChanged("embeddedServiceCustomLabels");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("embeddedServiceMenuItems", Order=2)]
        public EmbeddedServiceMenuItem[] embeddedServiceMenuItems {
            get {
                return this.embeddedServiceMenuItemsField;
            }
            set {
                this.embeddedServiceMenuItemsField = value;
                this.RaisePropertyChanged("embeddedServiceMenuItems");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool isEnabled {
            get {
                return this.isEnabledField;
            }
            set {
                this.isEnabledField = value;
                this.RaisePropertyChanged("isEnabled");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isEnabledSpecified {
            get {
                return this.isEnabledFieldSpecified;
            }
            set {
                this.isEnabledFieldSpecified = value;
                this.RaisePropertyChanged("isEnabledSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string masterLabel {
            get {
                return this.masterLabelField;
            }
            set {
                this.masterLabelField = value;
                this.RaisePropertyChanged("masterLabel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string site {
            get {
                return this.siteField;
            }
            set {
                this.siteField = value;
                this.RaisePropertyChanged("site");
            }
        }
    }
}
