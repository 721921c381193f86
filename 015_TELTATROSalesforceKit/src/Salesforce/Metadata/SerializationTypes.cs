namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FlowRule : FlowElement {
        
        private string conditionLogicField;
        
        private FlowCondition[] conditionsField;
        
        private FlowConnector connectorField;
        
        private string labelField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string conditionLogic {
            get {
                return this.conditionLogicField;
            }
            set {
                this.conditionLogicField = value;
                this.RaisePropertyChanged("conditionLogic");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("conditions", Order=1)]
        public FlowCondition[] conditions {
            get {
                return this.conditionsField;
            }
            set {
                this.conditionsField = value;
                this.RaisePropertyChanged("conditions");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FlowConnector connector {
            get {
                return this.connectorField;
            }
            set {
                this.connectorField = value;
                this.RaisePropertyChanged("connector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("label");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowWait))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowSubflow))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowStep))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowStart))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowScreen))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowRecordUpdate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowRecordLookup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowRecordDelete))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowRecordCreate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowLoop))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowDecision))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowAssignment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowApexPluginCall))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowActionCall))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FlowNode : FlowElement {
        
        private string labelField;
        
        private int locationXField;
        
        private int locationYField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("label");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int locationX {
            get {
                return this.locationXField;
            }
            set {
                this.locationXField = value;
                this.RaisePropertyChanged("locationX");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int locationY {
            get {
                return this.locationYField;
            }
            set {
                this.locationYField = value;
                this.RaisePropertyChanged("locationY");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FlowWait : FlowNode {
        
        private FlowConnector defaultConnectorField;
        
        private string defaultConnectorLabelField;
        
        private FlowConnector faultConnectorField;
        
        private FlowWaitEvent[] waitEventsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FlowConnector defaultConnector {
            get {
                return this.defaultConnectorField;
            }
            set {
                this.defaultConnectorField = value;
                this.RaisePropertyChanged("defaultConnector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string defaultConnectorLabel {
            get {
                return this.defaultConnectorLabelField;
            }
            set {
                this.defaultConnectorLabelField = value;
                this.RaisePropertyChanged("defaultConnectorLabel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FlowConnector faultConnector {
            get {
                return this.faultConnectorField;
            }
            set {
                this.faultConnectorField = value;
                this.RaisePropertyChanged("faultConnector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("waitEvents", Order=3)]
        public FlowWaitEvent[] waitEvents {
            get {
                return this.waitEventsField;
            }
            set {
                this.waitEventsField = value;
                this.RaisePropertyChanged("waitEvents");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FlowSubflow : FlowNode {
        
        private FlowConnector connectorField;
        
        private string flowNameField;
        
        private FlowSubflowInputAssignment[] inputAssignmentsField;
        
        private FlowSubflowOutputAssignment[] outputAssignmentsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FlowConnector connector {
            get {
                return this.connectorField;
            }
            set {
                this.connectorField = value;
                this.RaisePropertyChanged("connector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string flowName {
            get {
                return this.flowNameField;
            }
            set {
                this.flowNameField = value;
                this.RaisePropertyChanged("flowName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("inputAssignments", Order=2)]
        public FlowSubflowInputAssignment[] inputAssignments {
            get {
                return this.inputAssignmentsField;
            }
            set {
                this.inputAssignmentsField = value;
                this.RaisePropertyChanged("inputAssignments");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("outputAssignments", Order=3)]
        public FlowSubflowOutputAssignment[] outputAssignments {
            get {
                return this.outputAssignmentsField;
            }
            set {
                this.outputAssignmentsField = value;
                this.RaisePropertyChanged("outputAssignments");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FlowStep : FlowNode {
        
        private FlowConnector[] connectorsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("connectors", Order=0)]
        public FlowConnector[] connectors {
            get {
                return this.connectorsField;
            }
            set {
                this.connectorsField = value;
                this.RaisePropertyChanged("connectors");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FlowStart : FlowNode {
        
        private FlowConnector connectorField;
        
        private FlowRecordFilter[] filtersField;
        
        private string objectField;
        
        private RecordTriggerType recordTriggerTypeField;
        
        private bool recordTriggerTypeFieldSpecified;
        
        private FlowSchedule scheduleField;
        
        private FlowTriggerType triggerTypeField;
        
        private bool triggerTypeFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FlowConnector connector {
            get {
                return this.connectorField;
            }
            set {
                this.connectorField = value;
                this.RaisePropertyChanged("connector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("filters", Order=1)]
        public FlowRecordFilter[] filters {
            get {
                return this.filtersField;
            }
            set {
                this.filtersField = value;
                this.RaisePropertyChanged("filters");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string @object {
            get {
                return this.objectField;
            }
            set {
                this.objectField = value;
                this.RaisePropertyChanged("object");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public RecordTriggerType recordTriggerType {
            get {
                return this.recordTriggerTypeField;
            }
            set {
                this.recordTriggerTypeField = value;
                this.RaisePropertyChanged("recordTriggerType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recordTriggerTypeSpecified {
            get {
                return this.recordTriggerTypeFieldSpecified;
            }
            set {
                this.recordTriggerTypeFieldSpecified = value;
                this.RaisePropertyChanged("recordTriggerTypeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public FlowSchedule schedule {
            get {
                return this.scheduleField;
            }
            set {
                this.scheduleField = value;
                this.RaisePropertyChanged("schedule");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public FlowTriggerType triggerType {
            get {
                return this.triggerTypeField;
            }
            set {
                this.triggerTypeField = value;
                this.RaisePropertyChanged("triggerType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool triggerTypeSpecified {
            get {
                return this.triggerTypeFieldSpecified;
            }
            set {
                this.triggerTypeFieldSpecified = value;
                this.RaisePropertyChanged("triggerTypeSpecified");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FlowSchedule : object, System.ComponentModel.INotifyPropertyChanged {
        
        private FlowStartFrequency frequencyField;
        
        private bool frequencyFieldSpecified;
        
        private System.DateTime startDateField;
        
        private bool startDateFieldSpecified;
        
        private System.DateTime startTimeField;
        
        private bool startTimeFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FlowStartFrequency frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
                this.RaisePropertyChanged("frequency");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool frequencySpecified {
            get {
                return this.frequencyFieldSpecified;
            }
            set {
                this.frequencyFieldSpecified = value;
                this.RaisePropertyChanged("frequencySpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime startDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
                this.RaisePropertyChanged("startDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startDateSpecified {
            get {
                return this.startDateFieldSpecified;
            }
            set {
                this.startDateFieldSpecified = value;
                this.RaisePropertyChanged("startDateSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="time", Order=2)]
        public System.DateTime startTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
                this.RaisePropertyChanged("startTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startTimeSpecified {
            get {
                return this.startTimeFieldSpecified;
            }
            set {
                this.startTimeFieldSpecified = value;
                this.RaisePropertyChanged("startTimeSpecified");
            }
        }

        /// <remarks/>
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
    public partial class FlowScreen : FlowNode {
        
        private bool allowBackField;
        
        private bool allowBackFieldSpecified;
        
        private bool allowFinishField;
        
        private bool allowFinishFieldSpecified;
        
        private bool allowPauseField;
        
        private bool allowPauseFieldSpecified;
        
        private FlowConnector connectorField;
        
        private FlowScreenField[] fieldsField;
        
        private string helpTextField;
        
        private string pausedTextField;
        
        private FlowScreenRule[] rulesField;
        
        private bool showFooterField;
        
        private bool showFooterFieldSpecified;
        
        private bool showHeaderField;
        
        private bool showHeaderFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool allowBack {
            get {
                return this.allowBackField;
            }
            set {
                this.allowBackField = value;
                this.RaisePropertyChanged("allowBack");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowBackSpecified {
            get {
                return this.allowBackFieldSpecified;
            }
            set {
                this.allowBackFieldSpecified = value;
                this.RaisePropertyChanged("allowBackSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool allowFinish {
            get {
                return this.allowFinishField;
            }
            set {
                this.allowFinishField = value;
                this.RaisePropertyChanged("allowFinish");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowFinishSpecified {
            get {
                return this.allowFinishFieldSpecified;
            }
            set {
                this.allowFinishFieldSpecified = value;
                this.RaisePropertyChanged("allowFinishSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool allowPause {
            get {
                return this.allowPauseField;
            }
            set {
                this.allowPauseField = value;
                this.RaisePropertyChanged("allowPause");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowPauseSpecified {
            get {
                return this.allowPauseFieldSpecified;
            }
            set {
                this.allowPauseFieldSpecified = value;
                this.RaisePropertyChanged("allowPauseSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public FlowConnector connector {
            get {
                return this.connectorField;
            }
            set {
                this.connectorField = value;
                this.RaisePropertyChanged("connector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fields", Order=4)]
        public FlowScreenField[] fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
                this.RaisePropertyChanged("fields");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string helpText {
            get {
                return this.helpTextField;
            }
            set {
                this.helpTextField = value;
                this.RaisePropertyChanged("helpText");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string pausedText {
            get {
                return this.pausedTextField;
            }
            set {
                this.pausedTextField = value;
                this.RaisePropertyChanged("pausedText");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rules", Order=7)]
        public FlowScreenRule[] rules {
            get {
                return this.rulesField;
            }
            set {
                this.rulesField = value;
                this.RaisePropertyChanged("rules");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool showFooter {
            get {
                return this.showFooterField;
            }
            set {
                this.showFooterField = value;
                this.RaisePropertyChanged("showFooter");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showFooterSpecified {
            get {
                return this.showFooterFieldSpecified;
            }
            set {
                this.showFooterFieldSpecified = value;
                this.RaisePropertyChanged("showFooterSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool showHeader {
            get {
                return this.showHeaderField;
            }
            set {
                this.showHeaderField = value;
                this.RaisePropertyChanged("showHeader");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showHeaderSpecified {
            get {
                return this.showHeaderFieldSpecified;
            }
            set {
                this.showHeaderFieldSpecified = value;
                this.RaisePropertyChanged("showHeaderSpecified");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FlowRecordUpdate : FlowNode {
        
        private FlowConnector connectorField;
        
        private FlowConnector faultConnectorField;
        
        private FlowRecordFilter[] filtersField;
        
        private FlowInputFieldAssignment[] inputAssignmentsField;
        
        private string inputReferenceField;
        
        private string objectField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FlowConnector connector {
            get {
                return this.connectorField;
            }
            set {
                this.connectorField = value;
                this.RaisePropertyChanged("connector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FlowConnector faultConnector {
            get {
                return this.faultConnectorField;
            }
            set {
                this.faultConnectorField = value;
                this.RaisePropertyChanged("faultConnector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("filters", Order=2)]
        public FlowRecordFilter[] filters {
            get {
                return this.filtersField;
            }
            set {
                this.filtersField = value;
                this.RaisePropertyChanged("filters");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("inputAssignments", Order=3)]
        public FlowInputFieldAssignment[] inputAssignments {
            get {
                return this.inputAssignmentsField;
            }
            set {
                this.inputAssignmentsField = value;
                this.RaisePropertyChanged("inputAssignments");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string inputReference {
            get {
                return this.inputReferenceField;
            }
            set {
                this.inputReferenceField = value;
                this.RaisePropertyChanged("inputReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string @object {
            get {
                return this.objectField;
            }
            set {
                this.objectField = value;
                this.RaisePropertyChanged("object");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FlowRecordLookup : FlowNode {
        
        private bool assignNullValuesIfNoRecordsFoundField;
        
        private bool assignNullValuesIfNoRecordsFoundFieldSpecified;
        
        private FlowConnector connectorField;
        
        private FlowConnector faultConnectorField;
        
        private FlowRecordFilter[] filtersField;
        
        private bool getFirstRecordOnlyField;
        
        private bool getFirstRecordOnlyFieldSpecified;
        
        private string objectField;
        
        private FlowOutputFieldAssignment[] outputAssignmentsField;
        
        private string outputReferenceField;
        
        private string[] queriedFieldsField;
        
        private string sortFieldField;
        
        private SortOrder sortOrderField;
        
        private bool sortOrderFieldSpecified;
        
        private bool storeOutputAutomaticallyField;
        
        private bool storeOutputAutomaticallyFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool assignNullValuesIfNoRecordsFound {
            get {
                return this.assignNullValuesIfNoRecordsFoundField;
            }
            set {
                this.assignNullValuesIfNoRecordsFoundField = value;
                this.RaisePropertyChanged("assignNullValuesIfNoRecordsFound");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool assignNullValuesIfNoRecordsFoundSpecified {
            get {
                return this.assignNullValuesIfNoRecordsFoundFieldSpecified;
            }
            set {
                this.assignNullValuesIfNoRecordsFoundFieldSpecified = value;
                this.RaisePropertyChanged("assignNullValuesIfNoRecordsFoundSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FlowConnector connector {
            get {
                return this.connectorField;
            }
            set {
                this.connectorField = value;
                this.RaisePropertyChanged("connector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FlowConnector faultConnector {
            get {
                return this.faultConnectorField;
            }
            set {
                this.faultConnectorField = value;
                this.RaisePropertyChanged("faultConnector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("filters", Order=3)]
        public FlowRecordFilter[] filters {
            get {
                return this.filtersField;
            }
            set {
                this.filtersField = value;
                this.RaisePropertyChanged("filters");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool getFirstRecordOnly {
            get {
                return this.getFirstRecordOnlyField;
            }
            set {
                this.getFirstRecordOnlyField = value;
                this.RaisePropertyChanged("getFirstRecordOnly");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool getFirstRecordOnlySpecified {
            get {
                return this.getFirstRecordOnlyFieldSpecified;
            }
            set {
                this.getFirstRecordOnlyFieldSpecified = value;
                this.RaisePropertyChanged("getFirstRecordOnlySpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string @object {
            get {
                return this.objectField;
            }
            set {
                this.objectField = value;
                this.RaisePropertyChanged("object");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("outputAssignments", Order=6)]
        public FlowOutputFieldAssignment[] outputAssignments {
            get {
                return this.outputAssignmentsField;
            }
            set {
                this.outputAssignmentsField = value;
                this.RaisePropertyChanged("outputAssignments");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string outputReference {
            get {
                return this.outputReferenceField;
            }
            set {
                this.outputReferenceField = value;
                this.RaisePropertyChanged("outputReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("queriedFields", Order=8)]
        public string[] queriedFields {
            get {
                return this.queriedFieldsField;
            }
            set {
                this.queriedFieldsField = value;
                this.RaisePropertyChanged("queriedFields");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string sortField {
            get {
                return this.sortFieldField;
            }
            set {
                this.sortFieldField = value;
                this.RaisePropertyChanged("sortField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public SortOrder sortOrder {
            get {
                return this.sortOrderField;
            }
            set {
                this.sortOrderField = value;
                this.RaisePropertyChanged("sortOrder");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sortOrderSpecified {
            get {
                return this.sortOrderFieldSpecified;
            }
            set {
                this.sortOrderFieldSpecified = value;
                this.RaisePropertyChanged("sortOrderSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public bool storeOutputAutomatically {
            get {
                return this.storeOutputAutomaticallyField;
            }
            set {
                this.storeOutputAutomaticallyField = value;
                this.RaisePropertyChanged("storeOutputAutomatically");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool storeOutputAutomaticallySpecified {
            get {
                return this.storeOutputAutomaticallyFieldSpecified;
            }
            set {
                this.storeOutputAutomaticallyFieldSpecified = value;
                this.RaisePropertyChanged("storeOutputAutomaticallySpecified");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FlowRecordDelete : FlowNode {
        
        private FlowConnector connectorField;
        
        private FlowConnector faultConnectorField;
        
        private FlowRecordFilter[] filtersField;
        
        private string inputReferenceField;
        
        private string objectField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FlowConnector connector {
            get {
                return this.connectorField;
            }
            set {
                this.connectorField = value;
                this.RaisePropertyChanged("connector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FlowConnector faultConnector {
            get {
                return this.faultConnectorField;
            }
            set {
                this.faultConnectorField = value;
                this.RaisePropertyChanged("faultConnector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("filters", Order=2)]
        public FlowRecordFilter[] filters {
            get {
                return this.filtersField;
            }
            set {
                this.filtersField = value;
                this.RaisePropertyChanged("filters");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string inputReference {
            get {
                return this.inputReferenceField;
            }
            set {
                this.inputReferenceField = value;
                this.RaisePropertyChanged("inputReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string @object {
            get {
                return this.objectField;
            }
            set {
                this.objectField = value;
                this.RaisePropertyChanged("object");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FlowRecordCreate : FlowNode {
        
        private string assignRecordIdToReferenceField;
        
        private FlowConnector connectorField;
        
        private FlowConnector faultConnectorField;
        
        private FlowInputFieldAssignment[] inputAssignmentsField;
        
        private string inputReferenceField;
        
        private string objectField;
        
        private bool storeOutputAutomaticallyField;
        
        private bool storeOutputAutomaticallyFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string assignRecordIdToReference {
            get {
                return this.assignRecordIdToReferenceField;
            }
            set {
                this.assignRecordIdToReferenceField = value;
                this.RaisePropertyChanged("assignRecordIdToReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FlowConnector connector {
            get {
                return this.connectorField;
            }
            set {
                this.connectorField = value;
                this.RaisePropertyChanged("connector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FlowConnector faultConnector {
            get {
                return this.faultConnectorField;
            }
            set {
                this.faultConnectorField = value;
                this.RaisePropertyChanged("faultConnector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("inputAssignments", Order=3)]
        public FlowInputFieldAssignment[] inputAssignments {
            get {
                return this.inputAssignmentsField;
            }
            set {
                this.inputAssignmentsField = value;
                this.RaisePropertyChanged("inputAssignments");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string inputReference {
            get {
                return this.inputReferenceField;
            }
            set {
                this.inputReferenceField = value;
                this.RaisePropertyChanged("inputReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string @object {
            get {
                return this.objectField;
            }
            set {
                this.objectField = value;
                this.RaisePropertyChanged("object");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool storeOutputAutomatically {
            get {
                return this.storeOutputAutomaticallyField;
            }
            set {
                this.storeOutputAutomaticallyField = value;
                this.RaisePropertyChanged("storeOutputAutomatically");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool storeOutputAutomaticallySpecified {
            get {
                return this.storeOutputAutomaticallyFieldSpecified;
            }
            set {
                this.storeOutputAutomaticallyFieldSpecified = value;
                this.RaisePropertyChanged("storeOutputAutomaticallySpecified");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FlowLoop : FlowNode {
        
        private string assignNextValueToReferenceField;
        
        private string collectionReferenceField;
        
        private IterationOrder iterationOrderField;
        
        private bool iterationOrderFieldSpecified;
        
        private FlowConnector nextValueConnectorField;
        
        private FlowConnector noMoreValuesConnectorField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string assignNextValueToReference {
            get {
                return this.assignNextValueToReferenceField;
            }
            set {
                this.assignNextValueToReferenceField = value;
                this.RaisePropertyChanged("assignNextValueToReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string collectionReference {
            get {
                return this.collectionReferenceField;
            }
            set {
                this.collectionReferenceField = value;
                this.RaisePropertyChanged("collectionReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public IterationOrder iterationOrder {
            get {
                return this.iterationOrderField;
            }
            set {
                this.iterationOrderField = value;
                this.RaisePropertyChanged("iterationOrder");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool iterationOrderSpecified {
            get {
                return this.iterationOrderFieldSpecified;
            }
            set {
                this.iterationOrderFieldSpecified = value;
                this.RaisePropertyChanged("iterationOrderSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public FlowConnector nextValueConnector {
            get {
                return this.nextValueConnectorField;
            }
            set {
                this.nextValueConnectorField = value;
                this.RaisePropertyChanged("nextValueConnector");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public FlowConnector noMoreValuesConnector {
            get {
                return this.noMoreValuesConnectorField;
            }
            set {
                this.noMoreValuesConnectorField = value;
                this.RaisePropertyChanged("noMoreValuesConnector");
            }
        }
    }
}
