namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SocialCustomerServiceSettings : Metadata {
        
        private CaseSubjectOption caseSubjectOptionField;
        
        private bool enableSocialApprovalsField;
        
        private bool enableSocialApprovalsFieldSpecified;
        
        private bool enableSocialCaseAssignmentRulesField;
        
        private bool enableSocialCaseAssignmentRulesFieldSpecified;
        
        private bool enableSocialCustomerServiceField;
        
        private bool enableSocialCustomerServiceFieldSpecified;
        
        private bool enableSocialPersonaHistoryTrackingField;
        
        private bool enableSocialPersonaHistoryTrackingFieldSpecified;
        
        private bool enableSocialPostHistoryTrackingField;
        
        private bool enableSocialPostHistoryTrackingFieldSpecified;
        
        private bool enableSocialReceiveParentPostField;
        
        private bool enableSocialReceiveParentPostFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CaseSubjectOption caseSubjectOption {
            get {
                return this.caseSubjectOptionField;
            }
            set {
                this.caseSubjectOptionField = value;
                RaisePropertyChanged("caseSubjectOption");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool enableSocialApprovals {
            get {
                return this.enableSocialApprovalsField;
            }
            set {
                this.enableSocialApprovalsField = value;
                RaisePropertyChanged("enableSocialApprovals");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSocialApprovalsSpecified {
            get {
                return this.enableSocialApprovalsFieldSpecified;
            }
            set {
                this.enableSocialApprovalsFieldSpecified = value;
                RaisePropertyChanged("enableSocialApprovalsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool enableSocialCaseAssignmentRules {
            get {
                return this.enableSocialCaseAssignmentRulesField;
            }
            set {
                this.enableSocialCaseAssignmentRulesField = value;
                RaisePropertyChanged("enableSocialCaseAssignmentRules");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSocialCaseAssignmentRulesSpecified {
            get {
                return this.enableSocialCaseAssignmentRulesFieldSpecified;
            }
            set {
                this.enableSocialCaseAssignmentRulesFieldSpecified = value;
                RaisePropertyChanged("enableSocialCaseAssignmentRulesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool enableSocialCustomerService {
            get {
                return this.enableSocialCustomerServiceField;
            }
            set {
                this.enableSocialCustomerServiceField = value;
                RaisePropertyChanged("enableSocialCustomerService");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSocialCustomerServiceSpecified {
            get {
                return this.enableSocialCustomerServiceFieldSpecified;
            }
            set {
                this.enableSocialCustomerServiceFieldSpecified = value;
                RaisePropertyChanged("enableSocialCustomerServiceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool enableSocialPersonaHistoryTracking {
            get {
                return this.enableSocialPersonaHistoryTrackingField;
            }
            set {
                this.enableSocialPersonaHistoryTrackingField = value;
                RaisePropertyChanged("enableSocialPersonaHistoryTracking");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSocialPersonaHistoryTrackingSpecified {
            get {
                return this.enableSocialPersonaHistoryTrackingFieldSpecified;
            }
            set {
                this.enableSocialPersonaHistoryTrackingFieldSpecified = value;
                RaisePropertyChanged("enableSocialPersonaHistoryTrackingSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool enableSocialPostHistoryTracking {
            get {
                return this.enableSocialPostHistoryTrackingField;
            }
            set {
                this.enableSocialPostHistoryTrackingField = value;
                RaisePropertyChanged("enableSocialPostHistoryTracking");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSocialPostHistoryTrackingSpecified {
            get {
                return this.enableSocialPostHistoryTrackingFieldSpecified;
            }
            set {
                this.enableSocialPostHistoryTrackingFieldSpecified = value;
                RaisePropertyChanged("enableSocialPostHistoryTrackingSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool enableSocialReceiveParentPost {
            get {
                return this.enableSocialReceiveParentPostField;
            }
            set {
                this.enableSocialReceiveParentPostField = value;
                RaisePropertyChanged("enableSocialReceiveParentPost");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSocialReceiveParentPostSpecified {
            get {
                return this.enableSocialReceiveParentPostFieldSpecified;
            }
            set {
                this.enableSocialReceiveParentPostFieldSpecified = value;
                RaisePropertyChanged("enableSocialReceiveParentPostSpecified");
            }
        }
    }
}
