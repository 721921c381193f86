namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SiteSettings : Metadata {
        
        private bool enableProxyLoginICHeaderField;
        
        private bool enableProxyLoginICHeaderFieldSpecified;
        
        private bool enableSitesRecordReassignOrgPrefField;
        
        private bool enableSitesRecordReassignOrgPrefFieldSpecified;
        
        private bool enableTopicsInSitesField;
        
        private bool enableTopicsInSitesFieldSpecified;
        
        private bool enableVisualforceApiAccessAllowedField;
        
        private bool enableVisualforceApiAccessAllowedFieldSpecified;
        
        private bool enableWebruntimeBYOTemplateField;
        
        private bool enableWebruntimeBYOTemplateFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool enableProxyLoginICHeader {
            get {
                return this.enableProxyLoginICHeaderField;
            }
            set {
                this.enableProxyLoginICHeaderField = value;
                RaisePropertyChanged("enableProxyLoginICHeader");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableProxyLoginICHeaderSpecified {
            get {
                return this.enableProxyLoginICHeaderFieldSpecified;
            }
            set {
                this.enableProxyLoginICHeaderFieldSpecified = value;
                RaisePropertyChanged("enableProxyLoginICHeaderSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool enableSitesRecordReassignOrgPref {
            get {
                return this.enableSitesRecordReassignOrgPrefField;
            }
            set {
                this.enableSitesRecordReassignOrgPrefField = value;
                RaisePropertyChanged("enableSitesRecordReassignOrgPref");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSitesRecordReassignOrgPrefSpecified {
            get {
                return this.enableSitesRecordReassignOrgPrefFieldSpecified;
            }
            set {
                this.enableSitesRecordReassignOrgPrefFieldSpecified = value;
                RaisePropertyChanged("enableSitesRecordReassignOrgPrefSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool enableTopicsInSites {
            get {
                return this.enableTopicsInSitesField;
            }
            set {
                this.enableTopicsInSitesField = value;
                RaisePropertyChanged("enableTopicsInSites");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableTopicsInSitesSpecified {
            get {
                return this.enableTopicsInSitesFieldSpecified;
            }
            set {
                this.enableTopicsInSitesFieldSpecified = value;
                RaisePropertyChanged("enableTopicsInSitesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool enableVisualforceApiAccessAllowed {
            get {
                return this.enableVisualforceApiAccessAllowedField;
            }
            set {
                this.enableVisualforceApiAccessAllowedField = value;
                RaisePropertyChanged("enableVisualforceApiAccessAllowed");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableVisualforceApiAccessAllowedSpecified {
            get {
                return this.enableVisualforceApiAccessAllowedFieldSpecified;
            }
            set {
                this.enableVisualforceApiAccessAllowedFieldSpecified = value;
                RaisePropertyChanged("enableVisualforceApiAccessAllowedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool enableWebruntimeBYOTemplate {
            get {
                return this.enableWebruntimeBYOTemplateField;
            }
            set {
                this.enableWebruntimeBYOTemplateField = value;
                RaisePropertyChanged("enableWebruntimeBYOTemplate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableWebruntimeBYOTemplateSpecified {
            get {
                return this.enableWebruntimeBYOTemplateFieldSpecified;
            }
            set {
                this.enableWebruntimeBYOTemplateFieldSpecified = value;
                RaisePropertyChanged("enableWebruntimeBYOTemplateSpecified");
            }
        }
    }
}
