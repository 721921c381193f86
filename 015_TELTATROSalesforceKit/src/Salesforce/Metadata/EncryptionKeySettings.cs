namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EncryptionKeySettings : Metadata {
        
        private bool canOptOutOfDerivationWithBYOKField;
        
        private bool canOptOutOfDerivationWithBYOKFieldSpecified;
        
        private bool enableCacheOnlyKeysField;
        
        private bool enableCacheOnlyKeysFieldSpecified;
        
        private bool enableReplayDetectionField;
        
        private bool enableReplayDetectionFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool canOptOutOfDerivationWithBYOK {
            get {
                return this.canOptOutOfDerivationWithBYOKField;
            }
            set {
                this.canOptOutOfDerivationWithBYOKField = value;
                this.RaisePropertyChanged("canOptOutOfDerivationWithBYOK");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canOptOutOfDerivationWithBYOKSpecified {
            get {
                return this.canOptOutOfDerivationWithBYOKFieldSpecified;
            }
            set {
                this.canOptOutOfDerivationWithBYOKFieldSpecified = value;
                this.RaisePropertyChanged("canOptOutOfDerivationWithBYOKSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool enableCacheOnlyKeys {
            get {
                return this.enableCacheOnlyKeysField;
            }
            set {
                this.enableCacheOnlyKeysField = value;
                this.RaisePropertyChanged("enableCacheOnlyKeys");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableCacheOnlyKeysSpecified {
            get {
                return this.enableCacheOnlyKeysFieldSpecified;
            }
            set {
                this.enableCacheOnlyKeysFieldSpecified = value;
                this.RaisePropertyChanged("enableCacheOnlyKeysSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool enableReplayDetection {
            get {
                return this.enableReplayDetectionField;
            }
            set {
                this.enableReplayDetectionField = value;
                this.RaisePropertyChanged("enableReplayDetection");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableReplayDetectionSpecified {
            get {
                return this.enableReplayDetectionFieldSpecified;
            }
            set {
                this.enableReplayDetectionFieldSpecified = value;
                this.RaisePropertyChanged("enableReplayDetectionSpecified");
            }
        }
    }
}
