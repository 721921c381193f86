namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SharingRules : Metadata {
        
        private SharingCriteriaRule[] sharingCriteriaRulesField;
        
        private SharingGuestRule[] sharingGuestRulesField;
        
        private SharingOwnerRule[] sharingOwnerRulesField;
        
        private SharingTerritoryRule[] sharingTerritoryRulesField;
        
        [System.Xml.Serialization.XmlElementAttribute("sharingCriteriaRules", Order=0)]
        public SharingCriteriaRule[] sharingCriteriaRules {
            get {
                return this.sharingCriteriaRulesField;
            }
            set {
                this.sharingCriteriaRulesField = value;
                RaisePropertyChanged("sharingCriteriaRules");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("sharingGuestRules", Order=1)]
        public SharingGuestRule[] sharingGuestRules {
            get {
                return this.sharingGuestRulesField;
            }
            set {
                this.sharingGuestRulesField = value;
                RaisePropertyChanged("sharingGuestRules");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("sharingOwnerRules", Order=2)]
        public SharingOwnerRule[] sharingOwnerRules {
            get {
                return this.sharingOwnerRulesField;
            }
            set {
                this.sharingOwnerRulesField = value;
                RaisePropertyChanged("sharingOwnerRules");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("sharingTerritoryRules", Order=3)]
        public SharingTerritoryRule[] sharingTerritoryRules {
            get {
                return this.sharingTerritoryRulesField;
            }
            set {
                this.sharingTerritoryRulesField = value;
                RaisePropertyChanged("sharingTerritoryRules");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SharingCriteriaRule : SharingBaseRule {
        
        private string booleanFilterField;
        
        private FilterItem[] criteriaItemsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string booleanFilter {
            get {
                return this.booleanFilterField;
            }
            set {
                this.booleanFilterField = value;
                RaisePropertyChanged("booleanFilter");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("criteriaItems", Order=1)]
        public FilterItem[] criteriaItems {
            get {
                return this.criteriaItemsField;
            }
            set {
                this.criteriaItemsField = value;
                RaisePropertyChanged("criteriaItems");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SharingOwnerRule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SharingTerritoryRule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SharingGuestRule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SharingCriteriaRule))]
    public partial class SharingBaseRule : Metadata {
        
        private string accessLevelField;
        
        private AccountSharingRuleSettings accountSettingsField;
        
        private string descriptionField;
        
        private string labelField;
        
        private SharedTo sharedToField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string accessLevel {
            get {
                return this.accessLevelField;
            }
            set {
                this.accessLevelField = value;
                RaisePropertyChanged("accessLevel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AccountSharingRuleSettings accountSettings {
            get {
                return this.accountSettingsField;
            }
            set {
                this.accountSettingsField = value;
                RaisePropertyChanged("accountSettings");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                RaisePropertyChanged("description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                RaisePropertyChanged("label");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public SharedTo sharedTo {
            get {
                return this.sharedToField;
            }
            set {
                this.sharedToField = value;
                RaisePropertyChanged("sharedTo");
            }
        }
    }
}
