using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class GoogleAppsSettings : Metadata {
        
        private bool enableGmailButtonsField;
        
        private bool enableGmailButtonsFieldSpecified;
        
        private bool enableGmailButtonsAndLinksField;
        
        private bool enableGmailButtonsAndLinksFieldSpecified;
        
        private bool enableGmailLinksField;
        
        private bool enableGmailLinksFieldSpecified;
        
        private bool enableGoogleDocsField;
        
        private bool enableGoogleDocsFieldSpecified;
        
        private bool enableGoogleDocsTabField;
        
        private bool enableGoogleDocsTabFieldSpecified;
        
        private bool enableGoogleTalkField;
        
        private bool enableGoogleTalkFieldSpecified;
        
        private string googleAppsDomainField;
        
        private bool googleAppsDomainLinkedField;
        
        private bool googleAppsDomainLinkedFieldSpecified;
        
        private bool googleAppsDomainValidatedField;
        
        private bool googleAppsDomainValidatedFieldSpecified;
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool enableGmailButtons {
            get {
                return this.enableGmailButtonsField;
            }
            set {
                this.enableGmailButtonsField = value;
                this.RaisePropertyChanged("enableGmailButtons");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGmailButtonsSpecified {
            get {
                return this.enableGmailButtonsFieldSpecified;
            }
            set {
                this.enableGmailButtonsFieldSpecified = value;
                this.RaisePropertyChanged("enableGmailButtonsSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool enableGmailButtonsAndLinks {
            get {
                return this.enableGmailButtonsAndLinksField;
            }
            set {
                this.enableGmailButtonsAndLinksField = value;
                this.RaisePropertyChanged("enableGmailButtonsAndLinks");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGmailButtonsAndLinksSpecified {
            get {
                return this.enableGmailButtonsAndLinksFieldSpecified;
            }
            set {
                this.enableGmailButtonsAndLinksFieldSpecified = value;
                this.RaisePropertyChanged("enableGmailButtonsAndLinksSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool enableGmailLinks {
            get {
                return this.enableGmailLinksField;
            }
            set {
                this.enableGmailLinksField = value;
                this.RaisePropertyChanged("enableGmailLinks");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGmailLinksSpecified {
            get {
                return this.enableGmailLinksFieldSpecified;
            }
            set {
                this.enableGmailLinksFieldSpecified = value;
                this.RaisePropertyChanged("enableGmailLinksSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool enableGoogleDocs {
            get {
                return this.enableGoogleDocsField;
            }
            set {
                this.enableGoogleDocsField = value;
                this.RaisePropertyChanged("enableGoogleDocs");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGoogleDocsSpecified {
            get {
                return this.enableGoogleDocsFieldSpecified;
            }
            set {
                this.enableGoogleDocsFieldSpecified = value;
                this.RaisePropertyChanged("enableGoogleDocsSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool enableGoogleDocsTab {
            get {
                return this.enableGoogleDocsTabField;
            }
            set {
                this.enableGoogleDocsTabField = value;
                this.RaisePropertyChanged("enableGoogleDocsTab");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGoogleDocsTabSpecified {
            get {
                return this.enableGoogleDocsTabFieldSpecified;
            }
            set {
                this.enableGoogleDocsTabFieldSpecified = value;
                this.RaisePropertyChanged("enableGoogleDocsTabSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool enableGoogleTalk {
            get {
                return this.enableGoogleTalkField;
            }
            set {
                this.enableGoogleTalkField = value;
                this.RaisePropertyChanged("enableGoogleTalk");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGoogleTalkSpecified {
            get {
                return this.enableGoogleTalkFieldSpecified;
            }
            set {
                this.enableGoogleTalkFieldSpecified = value;
                this.RaisePropertyChanged("enableGoogleTalkSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string googleAppsDomain {
            get {
                return this.googleAppsDomainField;
            }
            set {
                this.googleAppsDomainField = value;
                this.RaisePropertyChanged("googleAppsDomain");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool googleAppsDomainLinked {
            get {
                return this.googleAppsDomainLinkedField;
            }
            set {
                this.googleAppsDomainLinkedField = value;
                this.RaisePropertyChanged("googleAppsDomainLinked");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool googleAppsDomainLinkedSpecified {
            get {
                return this.googleAppsDomainLinkedFieldSpecified;
            }
            set {
                this.googleAppsDomainLinkedFieldSpecified = value;
                this.RaisePropertyChanged("googleAppsDomainLinkedSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool googleAppsDomainValidated {
            get {
                return this.googleAppsDomainValidatedField;
            }
            set {
                this.googleAppsDomainValidatedField = value;
                this.RaisePropertyChanged("googleAppsDomainValidated");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool googleAppsDomainValidatedSpecified {
            get {
                return this.googleAppsDomainValidatedFieldSpecified;
            }
            set {
                this.googleAppsDomainValidatedFieldSpecified = value;
                this.RaisePropertyChanged("googleAppsDomainValidatedSpecified");
            }
        }
    }
}
