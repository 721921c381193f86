namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class WaveXmdDimension : System.ComponentModel.INotifyPropertyChanged {
        
        private WaveXmdFormattingProperty[] conditionalFormattingField;
        
        private WaveXmdDimensionCustomAction[] customActionsField;
        
        private bool customActionsEnabledField;
        
        private bool customActionsEnabledFieldSpecified;
        
        private string dateFormatField;
        
        private string descriptionField;
        
        private string fieldField;
        
        private string fullyQualifiedNameField;
        
        private string imageTemplateField;
        
        private bool isDerivedField;
        
        private bool isMultiValueField;
        
        private bool isMultiValueFieldSpecified;
        
        private string labelField;
        
        private string linkTemplateField;
        
        private bool linkTemplateEnabledField;
        
        private bool linkTemplateEnabledFieldSpecified;
        
        private string linkTooltipField;
        
        private WaveXmdDimensionMember[] membersField;
        
        private string originField;
        
        private WaveXmdRecordDisplayLookup[] recordDisplayFieldsField;
        
        private string recordIdFieldField;
        
        private string recordOrganizationIdFieldField;
        
        private WaveXmdDimensionSalesforceAction[] salesforceActionsField;
        
        private bool salesforceActionsEnabledField;
        
        private bool salesforceActionsEnabledFieldSpecified;
        
        private int showDetailsDefaultFieldIndexField;
        
        private bool showDetailsDefaultFieldIndexFieldSpecified;
        
        private bool showInExplorerField;
        
        private bool showInExplorerFieldSpecified;
        
        private int sortIndexField;
        
        [System.Xml.Serialization.XmlElementAttribute("conditionalFormatting", Order=0)]
        public WaveXmdFormattingProperty[] conditionalFormatting {
            get {
                return this.conditionalFormattingField;
            }
            set {
                this.conditionalFormattingField = value;
                this.RaisePropertyChanged("conditionalFormatting");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("customActions", Order=1)]
        public WaveXmdDimensionCustomAction[] customActions {
            get {
                return this.customActionsField;
            }
            set {
                this.customActionsField = value;
                this.RaisePropertyChanged("customActions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool customActionsEnabled {
            get {
                return this.customActionsEnabledField;
            }
            set {
                this.customActionsEnabledField = value;
                this.RaisePropertyChanged("customActionsEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool customActionsEnabledSpecified {
            get {
                return this.customActionsEnabledFieldSpecified;
            }
            set {
                this.customActionsEnabledFieldSpecified = value;
                this.RaisePropertyChanged("customActionsEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string dateFormat {
            get {
                return this.dateFormatField;
            }
            set {
                this.dateFormatField = value;
                this.RaisePropertyChanged("dateFormat");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string field {
            get {
                return this.fieldField;
            }
            set {
                this.fieldField = value;
                this.RaisePropertyChanged("field");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string fullyQualifiedName {
            get {
                return this.fullyQualifiedNameField;
            }
            set {
                this.fullyQualifiedNameField = value;
                this.RaisePropertyChanged("fullyQualifiedName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string imageTemplate {
            get {
                return this.imageTemplateField;
            }
            set {
                this.imageTemplateField = value;
                this.RaisePropertyChanged("imageTemplate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool isDerived {
            get {
                return this.isDerivedField;
            }
            set {
                this.isDerivedField = value;
                this.RaisePropertyChanged("isDerived");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool isMultiValue {
            get {
                return this.isMultiValueField;
            }
            set {
                this.isMultiValueField = value;
                this.RaisePropertyChanged("isMultiValue");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isMultiValueSpecified {
            get {
                return this.isMultiValueFieldSpecified;
            }
            set {
                this.isMultiValueFieldSpecified = value;
                this.RaisePropertyChanged("isMultiValueSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("label");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string linkTemplate {
            get {
                return this.linkTemplateField;
            }
            set {
                this.linkTemplateField = value;
                this.RaisePropertyChanged("linkTemplate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool linkTemplateEnabled {
            get {
                return this.linkTemplateEnabledField;
            }
            set {
                this.linkTemplateEnabledField = value;
                this.RaisePropertyChanged("linkTemplateEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool linkTemplateEnabledSpecified {
            get {
                return this.linkTemplateEnabledFieldSpecified;
            }
            set {
                this.linkTemplateEnabledFieldSpecified = value;
                this.RaisePropertyChanged("linkTemplateEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string linkTooltip {
            get {
                return this.linkTooltipField;
            }
            set {
                this.linkTooltipField = value;
                this.RaisePropertyChanged("linkTooltip");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("members", Order=14)]
        public WaveXmdDimensionMember[] members {
            get {
                return this.membersField;
            }
            set {
                this.membersField = value;
                this.RaisePropertyChanged("members");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string origin {
            get {
                return this.originField;
            }
            set {
                this.originField = value;
                this.RaisePropertyChanged("origin");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recordDisplayFields", Order=16)]
        public WaveXmdRecordDisplayLookup[] recordDisplayFields {
            get {
                return this.recordDisplayFieldsField;
            }
            set {
                this.recordDisplayFieldsField = value;
                this.RaisePropertyChanged("recordDisplayFields");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string recordIdField {
            get {
                return this.recordIdFieldField;
            }
            set {
                this.recordIdFieldField = value;
                this.RaisePropertyChanged("recordIdField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string recordOrganizationIdField {
            get {
                return this.recordOrganizationIdFieldField;
            }
            set {
                this.recordOrganizationIdFieldField = value;
                this.RaisePropertyChanged("recordOrganizationIdField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("salesforceActions", Order=19)]
        public WaveXmdDimensionSalesforceAction[] salesforceActions {
            get {
                return this.salesforceActionsField;
            }
            set {
                this.salesforceActionsField = value;
                this.RaisePropertyChanged("salesforceActions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public bool salesforceActionsEnabled {
            get {
                return this.salesforceActionsEnabledField;
            }
            set {
                this.salesforceActionsEnabledField = value;
                this.RaisePropertyChanged("salesforceActionsEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool salesforceActionsEnabledSpecified {
            get {
                return this.salesforceActionsEnabledFieldSpecified;
            }
            set {
                this.salesforceActionsEnabledFieldSpecified = value;
                this.RaisePropertyChanged("salesforceActionsEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public int showDetailsDefaultFieldIndex {
            get {
                return this.showDetailsDefaultFieldIndexField;
            }
            set {
                this.showDetailsDefaultFieldIndexField = value;
                this.RaisePropertyChanged("showDetailsDefaultFieldIndex");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showDetailsDefaultFieldIndexSpecified {
            get {
                return this.showDetailsDefaultFieldIndexFieldSpecified;
            }
            set {
                this.showDetailsDefaultFieldIndexFieldSpecified = value;
                this.RaisePropertyChanged("showDetailsDefaultFieldIndexSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public bool showInExplorer {
            get {
                return this.showInExplorerField;
            }
            set {
                this.showInExplorerField = value;
                this.RaisePropertyChanged("showInExplorer");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showInExplorerSpecified {
            get {
                return this.showInExplorerFieldSpecified;
            }
            set {
                this.showInExplorerFieldSpecified = value;
                this.RaisePropertyChanged("showInExplorerSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public int sortIndex {
            get {
                return this.sortIndexField;
            }
            set {
                this.sortIndexField = value;
                this.RaisePropertyChanged("sortIndex");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
    }
}
