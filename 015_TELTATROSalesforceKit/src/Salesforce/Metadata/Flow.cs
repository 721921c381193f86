namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowAssignmentItem : FlowBaseElement {
        
        private string assignToReferenceField;
        
        private FlowAssignmentOperator operatorField;
        
        private FlowElementReferenceOrValue valueField;
        
        [XmlElementAttribute(Order=0)]
        public string assignToReference {
            get {
                return this.assignToReferenceField;
            }
            set {
                this.assignToReferenceField = value;
                this.RaisePropertyChanged("assignToReference");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public FlowAssignmentOperator @operator {
            get {
                return this.operatorField;
            }
            set {
                this.operatorField = value;
                this.RaisePropertyChanged("operator");
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public FlowElementReferenceOrValue value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("value");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowApexPluginCallOutputParameter : FlowBaseElement {
        
        private string assignToReferenceField;
        
        private string nameField;
        
        [XmlElementAttribute(Order=0)]
        public string assignToReference {
            get {
                return this.assignToReferenceField;
            }
            set {
                this.assignToReferenceField = value;
                this.RaisePropertyChanged("assignToReference");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowApexPluginCallInputParameter : FlowBaseElement {
        
        private string nameField;
        
        private FlowElementReferenceOrValue valueField;
        
        [XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public FlowElementReferenceOrValue value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("value");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowActionCallOutputParameter : FlowBaseElement {
        
        private string assignToReferenceField;
        
        private string nameField;
        
        [XmlElementAttribute(Order=0)]
        public string assignToReference {
            get {
                return this.assignToReferenceField;
            }
            set {
                this.assignToReferenceField = value;
                this.RaisePropertyChanged("assignToReference");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowActionCallInputParameter : FlowBaseElement {
        
        private string nameField;
        
        private FlowElementReferenceOrValue valueField;
        
        [XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public FlowElementReferenceOrValue value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("value");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowDataTypeMapping : FlowBaseElement {
        
        private string typeNameField;
        
        private string typeValueField;
        
        [XmlElementAttribute(Order=0)]
        public string typeName {
            get {
                return this.typeNameField;
            }
            set {
                this.typeNameField = value;
                this.RaisePropertyChanged("typeName");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public string typeValue {
            get {
                return this.typeValueField;
            }
            set {
                this.typeValueField = value;
                this.RaisePropertyChanged("typeValue");
            }
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowVariable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowTextTemplate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowStage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowFormula))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowDynamicChoiceSet))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowConstant))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowChoice))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowWaitEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowScreenField))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowRule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowNode))]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowElement : FlowBaseElement {
        
        private string descriptionField;
        
        private string nameField;
        
        [XmlElementAttribute(Order=0)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowVariable : FlowElement {
        
        private string apexClassField;
        
        private FlowDataType dataTypeField;
        
        private bool isCollectionField;
        
        private bool isCollectionFieldSpecified;
        
        private bool isInputField;
        
        private bool isInputFieldSpecified;
        
        private bool isOutputField;
        
        private bool isOutputFieldSpecified;
        
        private string objectTypeField;
        
        private int scaleField;
        
        private bool scaleFieldSpecified;
        
        private FlowElementReferenceOrValue valueField;
        
        [XmlElementAttribute(Order=0)]
        public string apexClass {
            get {
                return this.apexClassField;
            }
            set {
                this.apexClassField = value;
                this.RaisePropertyChanged("apexClass");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public FlowDataType dataType {
            get {
                return this.dataTypeField;
            }
            set {
                this.dataTypeField = value;
                this.RaisePropertyChanged("dataType");
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public bool isCollection {
            get {
                return this.isCollectionField;
            }
            set {
                this.isCollectionField = value;
                this.RaisePropertyChanged("isCollection");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool isCollectionSpecified {
            get {
                return this.isCollectionFieldSpecified;
            }
            set {
                this.isCollectionFieldSpecified = value;
                this.RaisePropertyChanged("isCollectionSpecified");
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public bool isInput {
            get {
                return this.isInputField;
            }
            set {
                this.isInputField = value;
                this.RaisePropertyChanged("isInput");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool isInputSpecified {
            get {
                return this.isInputFieldSpecified;
            }
            set {
                this.isInputFieldSpecified = value;
                this.RaisePropertyChanged("isInputSpecified");
            }
        }
        
        [XmlElementAttribute(Order=4)]
        public bool isOutput {
            get {
                return this.isOutputField;
            }
            set {
                this.isOutputField = value;
                this.RaisePropertyChanged("isOutput");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool isOutputSpecified {
            get {
                return this.isOutputFieldSpecified;
            }
            set {
                this.isOutputFieldSpecified = value;
                this.RaisePropertyChanged("isOutputSpecified");
            }
        }
        
        [XmlElementAttribute(Order=5)]
        public string objectType {
            get {
                return this.objectTypeField;
            }
            set {
                this.objectTypeField = value;
                this.RaisePropertyChanged("objectType");
            }
        }
        
        [XmlElementAttribute(Order=6)]
        public int scale {
            get {
                return this.scaleField;
            }
            set {
                this.scaleField = value;
                this.RaisePropertyChanged("scale");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool scaleSpecified {
            get {
                return this.scaleFieldSpecified;
            }
            set {
                this.scaleFieldSpecified = value;
                this.RaisePropertyChanged("scaleSpecified");
            }
        }
        
        [XmlElementAttribute(Order=7)]
        public FlowElementReferenceOrValue value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("value");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowTextTemplate : FlowElement {
        
        private string textField;
        
        [XmlElementAttribute(Order=0)]
        public string text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
                this.RaisePropertyChanged("text");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowStage : FlowElement {
        
        private bool isActiveField;
        
        private string labelField;
        
        private int stageOrderField;
        
        [XmlElementAttribute(Order=0)]
        public bool isActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
                this.RaisePropertyChanged("isActive");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("label");
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public int stageOrder {
            get {
                return this.stageOrderField;
            }
            set {
                this.stageOrderField = value;
                this.RaisePropertyChanged("stageOrder");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowFormula : FlowElement {
        
        private FlowDataType dataTypeField;
        
        private bool dataTypeFieldSpecified;
        
        private string expressionField;
        
        private int scaleField;
        
        private bool scaleFieldSpecified;
        
        [XmlElementAttribute(Order=0)]
        public FlowDataType dataType {
            get {
                return this.dataTypeField;
            }
            set {
                this.dataTypeField = value;
                this.RaisePropertyChanged("dataType");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool dataTypeSpecified {
            get {
                return this.dataTypeFieldSpecified;
            }
            set {
                this.dataTypeFieldSpecified = value;
                this.RaisePropertyChanged("dataTypeSpecified");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public string expression {
            get {
                return this.expressionField;
            }
            set {
                this.expressionField = value;
                this.RaisePropertyChanged("expression");
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public int scale {
            get {
                return this.scaleField;
            }
            set {
                this.scaleField = value;
                this.RaisePropertyChanged("scale");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool scaleSpecified {
            get {
                return this.scaleFieldSpecified;
            }
            set {
                this.scaleFieldSpecified = value;
                this.RaisePropertyChanged("scaleSpecified");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowDynamicChoiceSet : FlowElement {
        
        private FlowDataType dataTypeField;
        
        private string displayFieldField;
        
        private FlowRecordFilter[] filtersField;
        
        private int? limitField;
        
        private bool limitFieldSpecified;
        
        private string objectField;
        
        private FlowOutputFieldAssignment[] outputAssignmentsField;
        
        private string picklistFieldField;
        
        private string picklistObjectField;
        
        private string sortFieldField;
        
        private SortOrder sortOrderField;
        
        private bool sortOrderFieldSpecified;
        
        private string valueFieldField;
        
        [XmlElementAttribute(Order=0)]
        public FlowDataType dataType {
            get {
                return this.dataTypeField;
            }
            set {
                this.dataTypeField = value;
                this.RaisePropertyChanged("dataType");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public string displayField {
            get {
                return this.displayFieldField;
            }
            set {
                this.displayFieldField = value;
                this.RaisePropertyChanged("displayField");
            }
        }
        
        [XmlElementAttribute("filters", Order=2)]
        public FlowRecordFilter[] filters {
            get {
                return this.filtersField;
            }
            set {
                this.filtersField = value;
                this.RaisePropertyChanged("filters");
            }
        }
        
        [XmlElementAttribute(IsNullable=true, Order=3)]
        public int? limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
                this.RaisePropertyChanged("limit");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool limitSpecified {
            get {
                return this.limitFieldSpecified;
            }
            set {
                this.limitFieldSpecified = value;
                this.RaisePropertyChanged("limitSpecified");
            }
        }
        
        [XmlElementAttribute(Order=4)]
        public string @object {
            get {
                return this.objectField;
            }
            set {
                this.objectField = value;
                this.RaisePropertyChanged("object");
            }
        }
        
        [XmlElementAttribute("outputAssignments", Order=5)]
        public FlowOutputFieldAssignment[] outputAssignments {
            get {
                return this.outputAssignmentsField;
            }
            set {
                this.outputAssignmentsField = value;
                this.RaisePropertyChanged("outputAssignments");
            }
        }
        
        [XmlElementAttribute(Order=6)]
        public string picklistField {
            get {
                return this.picklistFieldField;
            }
            set {
                this.picklistFieldField = value;
                this.RaisePropertyChanged("picklistField");
            }
        }
        
        [XmlElementAttribute(Order=7)]
        public string picklistObject {
            get {
                return this.picklistObjectField;
            }
            set {
                this.picklistObjectField = value;
                this.RaisePropertyChanged("picklistObject");
            }
        }
        
        [XmlElementAttribute(Order=8)]
        public string sortField {
            get {
                return this.sortFieldField;
            }
            set {
                this.sortFieldField = value;
                this.RaisePropertyChanged("sortField");
            }
        }
        
        [XmlElementAttribute(Order=9)]
        public SortOrder sortOrder {
            get {
                return this.sortOrderField;
            }
            set {
                this.sortOrderField = value;
                this.RaisePropertyChanged("sortOrder");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool sortOrderSpecified {
            get {
                return this.sortOrderFieldSpecified;
            }
            set {
                this.sortOrderFieldSpecified = value;
                this.RaisePropertyChanged("sortOrderSpecified");
            }
        }
        
        [XmlElementAttribute(Order=10)]
        public string valueField {
            get {
                return this.valueFieldField;
            }
            set {
                this.valueFieldField = value;
                this.RaisePropertyChanged("valueField");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowConstant : FlowElement {
        
        private FlowDataType dataTypeField;
        
        private FlowElementReferenceOrValue valueField;
        
        [XmlElementAttribute(Order=0)]
        public FlowDataType dataType {
            get {
                return this.dataTypeField;
            }
            set {
                this.dataTypeField = value;
                this.RaisePropertyChanged("dataType");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public FlowElementReferenceOrValue value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("value");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowChoice : FlowElement {
        
        private string choiceTextField;
        
        private FlowDataType dataTypeField;
        
        private FlowChoiceUserInput userInputField;
        
        private FlowElementReferenceOrValue valueField;
        
        [XmlElementAttribute(Order=0)]
        public string choiceText {
            get {
                return this.choiceTextField;
            }
            set {
                this.choiceTextField = value;
                this.RaisePropertyChanged("choiceText");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public FlowDataType dataType {
            get {
                return this.dataTypeField;
            }
            set {
                this.dataTypeField = value;
                this.RaisePropertyChanged("dataType");
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public FlowChoiceUserInput userInput {
            get {
                return this.userInputField;
            }
            set {
                this.userInputField = value;
                this.RaisePropertyChanged("userInput");
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public FlowElementReferenceOrValue value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("value");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowWaitEvent : FlowElement {
        
        private string conditionLogicField;
        
        private FlowCondition[] conditionsField;
        
        private FlowConnector connectorField;
        
        private string eventTypeField;
        
        private FlowWaitEventInputParameter[] inputParametersField;
        
        private string labelField;
        
        private FlowWaitEventOutputParameter[] outputParametersField;
        
        [XmlElementAttribute(Order=0)]
        public string conditionLogic {
            get {
                return this.conditionLogicField;
            }
            set {
                this.conditionLogicField = value;
                this.RaisePropertyChanged("conditionLogic");
            }
        }
        
        [XmlElementAttribute("conditions", Order=1)]
        public FlowCondition[] conditions {
            get {
                return this.conditionsField;
            }
            set {
                this.conditionsField = value;
                this.RaisePropertyChanged("conditions");
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public FlowConnector connector {
            get {
                return this.connectorField;
            }
            set {
                this.connectorField = value;
                this.RaisePropertyChanged("connector");
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public string eventType {
            get {
                return this.eventTypeField;
            }
            set {
                this.eventTypeField = value;
                this.RaisePropertyChanged("eventType");
            }
        }
        
        [XmlElementAttribute("inputParameters", Order=4)]
        public FlowWaitEventInputParameter[] inputParameters {
            get {
                return this.inputParametersField;
            }
            set {
                this.inputParametersField = value;
                this.RaisePropertyChanged("inputParameters");
            }
        }
        
        [XmlElementAttribute(Order=5)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("label");
            }
        }
        
        [XmlElementAttribute("outputParameters", Order=6)]
        public FlowWaitEventOutputParameter[] outputParameters {
            get {
                return this.outputParametersField;
            }
            set {
                this.outputParametersField = value;
                this.RaisePropertyChanged("outputParameters");
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [Serializable()]
    public class FlowScreenField : FlowElement {
        
        private string[] choiceReferencesField;
        
        private FlowDataType dataTypeField;
        
        private bool dataTypeFieldSpecified;
        
        private FlowDataTypeMapping[] dataTypeMappingsField;
        
        private string defaultSelectedChoiceReferenceField;
        
        private FlowElementReferenceOrValue defaultValueField;
        
        private string extensionNameField;
        
        private string fieldTextField;
        
        private FlowScreenFieldType fieldTypeField;
        
        private string helpTextField;
        
        private FlowScreenFieldInputParameter[] inputParametersField;
        
        private bool isRequiredField;
        
        private bool isRequiredFieldSpecified;
        
        private bool? isVisibleField;
        
        private bool isVisibleFieldSpecified;
        
        private FlowScreenFieldOutputParameter[] outputParametersField;
        
        private int scaleField;
        
        private bool scaleFieldSpecified;
        
        private bool storeOutputAutomaticallyField;
        
        private bool storeOutputAutomaticallyFieldSpecified;
        
        private FlowInputValidationRule validationRuleField;
        
        private FlowVisibilityRule visibilityRuleField;
        
        [XmlElementAttribute("choiceReferences", Order=0)]
        public string[] choiceReferences {
            get {
                return this.choiceReferencesField;
            }
            set {
                this.choiceReferencesField = value;
                this.RaisePropertyChanged("choiceReferences");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public FlowDataType dataType {
            get {
                return this.dataTypeField;
            }
            set {
                this.dataTypeField = value;
                this.RaisePropertyChanged("dataType");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool dataTypeSpecified {
            get {
                return this.dataTypeFieldSpecified;
            }
            set {
                this.dataTypeFieldSpecified = value;
                this.RaisePropertyChanged("dataTypeSpecified");
            }
        }
        
        [XmlElementAttribute("dataTypeMappings", Order=2)]
        public FlowDataTypeMapping[] dataTypeMappings {
            get {
                return this.dataTypeMappingsField;
            }
            set {
                this.dataTypeMappingsField = value;
                this.RaisePropertyChanged("dataTypeMappings");
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public string defaultSelectedChoiceReference {
            get {
                return this.defaultSelectedChoiceReferenceField;
            }
            set {
                this.defaultSelectedChoiceReferenceField = value;
                this.RaisePropertyChanged("defaultSelectedChoiceReference");
            }
        }
        
        [XmlElementAttribute(Order=4)]
        public FlowElementReferenceOrValue defaultValue {
            get {
                return this.defaultValueField;
            }
            set {
                this.defaultValueField = value;
                this.RaisePropertyChanged("defaultValue");
            }
        }
        
        [XmlElementAttribute(Order=5)]
        public string extensionName {
            get {
                return this.extensionNameField;
            }
            set {
                this.extensionNameField = value;
                this.RaisePropertyChanged("extensionName");
            }
        }
        
        [XmlElementAttribute(Order=6)]
        public string fieldText {
            get {
                return this.fieldTextField;
            }
            set {
                this.fieldTextField = value;
                this.RaisePropertyChanged("fieldText");
            }
        }
        
        [XmlElementAttribute(Order=7)]
        public FlowScreenFieldType fieldType {
            get {
                return this.fieldTypeField;
            }
            set {
                this.fieldTypeField = value;
                this.RaisePropertyChanged("fieldType");
            }
        }
        
        [XmlElementAttribute(Order=8)]
        public string helpText {
            get {
                return this.helpTextField;
            }
            set {
                this.helpTextField = value;
                this.RaisePropertyChanged("helpText");
            }
        }
        
        [XmlElementAttribute("inputParameters", Order=9)]
        public FlowScreenFieldInputParameter[] inputParameters {
            get {
                return this.inputParametersField;
            }
            set {
                this.inputParametersField = value;
                this.RaisePropertyChanged("inputParameters");
            }
        }
        
        [XmlElementAttribute(Order=10)]
        public bool isRequired {
            get {
                return this.isRequiredField;
            }
            set {
                this.isRequiredField = value;
                this.RaisePropertyChanged("isRequired");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool isRequiredSpecified {
            get {
                return this.isRequiredFieldSpecified;
            }
            set {
                this.isRequiredFieldSpecified = value;
                this.RaisePropertyChanged("isRequiredSpecified");
            }
        }
        
        [XmlElementAttribute(IsNullable=true, Order=11)]
        public bool? isVisible {
            get {
                return this.isVisibleField;
            }
            set {
                this.isVisibleField = value;
                this.RaisePropertyChanged("isVisible");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool isVisibleSpecified {
            get {
                return this.isVisibleFieldSpecified;
            }
            set {
                this.isVisibleFieldSpecified = value;
                this.RaisePropertyChanged("isVisibleSpecified");
            }
        }
        
        [XmlElementAttribute("outputParameters", Order=12)]
        public FlowScreenFieldOutputParameter[] outputParameters {
            get {
                return this.outputParametersField;
            }
            set {
                this.outputParametersField = value;
                this.RaisePropertyChanged("outputParameters");
            }
        }
        
        [XmlElementAttribute(Order=13)]
        public int scale {
            get {
                return this.scaleField;
            }
            set {
                this.scaleField = value;
                this.RaisePropertyChanged("scale");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool scaleSpecified {
            get {
                return this.scaleFieldSpecified;
            }
            set {
                this.scaleFieldSpecified = value;
                this.RaisePropertyChanged("scaleSpecified");
            }
        }
        
        [XmlElementAttribute(Order=14)]
        public bool storeOutputAutomatically {
            get {
                return this.storeOutputAutomaticallyField;
            }
            set {
                this.storeOutputAutomaticallyField = value;
                this.RaisePropertyChanged("storeOutputAutomatically");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool storeOutputAutomaticallySpecified {
            get {
                return this.storeOutputAutomaticallyFieldSpecified;
            }
            set {
                this.storeOutputAutomaticallyFieldSpecified = value;
                this.RaisePropertyChanged("storeOutputAutomaticallySpecified");
            }
        }
        
        [XmlElementAttribute(Order=15)]
        public FlowInputValidationRule validationRule {
            get {
                return this.validationRuleField;
            }
            set {
                this.validationRuleField = value;
                this.RaisePropertyChanged("validationRule");
            }
        }
        
        [XmlElementAttribute(Order=16)]
        public FlowVisibilityRule visibilityRule {
            get {
                return this.visibilityRuleField;
            }
            set {
                this.visibilityRuleField = value;
                this.RaisePropertyChanged("visibilityRule");
            }
        }
    }
}
