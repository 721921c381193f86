namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class CleanDataService : Metadata {
        
        private CleanRule[] cleanRulesField;
        
        private string descriptionField;
        
        private string masterLabelField;
        
        private string matchEngineField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cleanRules", Order=0)]
        public CleanRule[] cleanRules {
            get {
                return this.cleanRulesField;
            }
            set {
                this.cleanRulesField = value;
                this.RaisePropertyChanged("cleanRules");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string matchEngine {
            get {
                return this.matchEngineField;
            }
            set {
                this.matchEngineField = value;
                this.RaisePropertyChanged("matchEngine");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class CleanRule : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool bulkEnabledField;
        
        private bool bypassTriggersField;
        
        private bool bypassWorkflowField;
        
        private string descriptionField;
        
        private string developerNameField;
        
        private FieldMapping[] fieldMappingsField;
        
        private string masterLabelField;
        
        private string matchRuleField;
        
        private string sourceSobjectTypeField;
        
        private CleanRuleStatus statusField;
        
        private string targetSobjectTypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool bulkEnabled {
            get {
                return this.bulkEnabledField;
            }
            set {
                this.bulkEnabledField = value;
                this.RaisePropertyChanged("bulkEnabled");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool bypassTriggers {
            get {
                return this.bypassTriggersField;
            }
            set {
                this.bypassTriggersField = value;
                this.RaisePropertyChanged("bypassTriggers");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool bypassWorkflow {
            get {
                return this.bypassWorkflowField;
            }
            set {
                this.bypassWorkflowField = value;
                this.RaisePropertyChanged("bypassWorkflow");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string developerName {
            get {
                return this.developerNameField;
            }
            set {
                this.developerNameField = value;
                this.RaisePropertyChanged("developerName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fieldMappings", Order=5)]
        public FieldMapping[] fieldMappings {
            get {
                return this.fieldMappingsField;
            }
            set {
                this.fieldMappingsField = value;
                this.RaisePropertyChanged("fieldMappings");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string matchRule {
            get {
                return this.matchRuleField;
            }
            set {
                this.matchRuleField = value;
                this.RaisePropertyChanged("matchRule");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string sourceSobjectType {
            get {
                return this.sourceSobjectTypeField;
            }
            set {
                this.sourceSobjectTypeField = value;
                this.RaisePropertyChanged("sourceSobjectType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public CleanRuleStatus status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("status");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string targetSobjectType {
            get {
                return this.targetSobjectTypeField;
            }
            set {
                this.targetSobjectTypeField = value;
                this.RaisePropertyChanged("targetSobjectType");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FieldMapping : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string sObjectTypeField;
        
        private string developerNameField;
        
        private FieldMappingRow[] fieldMappingRowsField;
        
        private string masterLabelField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string SObjectType {
            get {
                return this.sObjectTypeField;
            }
            set {
                this.sObjectTypeField = value;
                this.RaisePropertyChanged("SObjectType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string developerName {
            get {
                return this.developerNameField;
            }
            set {
                this.developerNameField = value;
                this.RaisePropertyChanged("developerName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fieldMappingRows", Order=2)]
        public FieldMappingRow[] fieldMappingRows {
            get {
                return this.fieldMappingRowsField;
            }
            set {
                this.fieldMappingRowsField = value;
                this.RaisePropertyChanged("fieldMappingRows");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string masterLabel {
            get {
                return this.masterLabelField;
            }
            set {
                this.masterLabelField = value;
                this.RaisePropertyChanged("masterLabel");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
