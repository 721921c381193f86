namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmbeddedServiceConfig : Metadata {
        
        private bool areGuestUsersAllowedField;
        
        private bool areGuestUsersAllowedFieldSpecified;
        
        private EmbeddedServiceAuthMethod authMethodField;
        
        private bool authMethodFieldSpecified;
        
        private EmbeddedServiceAppointmentSettings embeddedServiceAppointmentSettingsField;
        
        private EmbeddedServiceCustomComponent[] embeddedServiceCustomComponentsField;
        
        private EmbeddedServiceCustomLabel[] embeddedServiceCustomLabelsField;
        
        private EmbeddedServiceFlowConfig embeddedServiceFlowConfigField;
        
        private EmbeddedServiceFlow[] embeddedServiceFlowsField;
        
        private EmbeddedServiceLayout[] embeddedServiceLayoutsField;
        
        private string masterLabelField;
        
        private bool shouldHideAuthDialogField;
        
        private bool shouldHideAuthDialogFieldSpecified;
        
        private string siteField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool areGuestUsersAllowed {
            get {
                return this.areGuestUsersAllowedField;
            }
            set {
                this.areGuestUsersAllowedField = value;
                this.RaisePropertyChanged("areGuestUsersAllowed");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool areGuestUsersAllowedSpecified {
            get {
                return this.areGuestUsersAllowedFieldSpecified;
            }
            set {
                this.areGuestUsersAllowedFieldSpecified = value;
                this.RaisePropertyChanged("areGuestUsersAllowedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EmbeddedServiceAuthMethod authMethod {
            get {
                return this.authMethodField;
            }
            set {
                this.authMethodField = value;
                this.RaisePropertyChanged("authMethod");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool authMethodSpecified {
            get {
                return this.authMethodFieldSpecified;
            }
            set {
                this.authMethodFieldSpecified = value;
                this.RaisePropertyChanged("authMethodSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EmbeddedServiceAppointmentSettings embeddedServiceAppointmentSettings {
            get {
                return this.embeddedServiceAppointmentSettingsField;
            }
            set {
                this.embeddedServiceAppointmentSettingsField = value;
                this.RaisePropertyChanged("embeddedServiceAppointmentSettings");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("embeddedServiceCustomComponents", Order=3)]
        public EmbeddedServiceCustomComponent[] embeddedServiceCustomComponents {
            get {
                return this.embeddedServiceCustomComponentsField;
            }
            set {
                this.embeddedServiceCustomComponentsField = value;
                this.RaisePropertyChanged("embeddedServiceCustomComponents");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("embeddedServiceCustomLabels", Order=4)]
        public EmbeddedServiceCustomLabel[] embeddedServiceCustomLabels {
            get {
                return this.embeddedServiceCustomLabelsField;
            }
            set {
                this.embeddedServiceCustomLabelsField = value;
                this.RaisePropertyChanged("embeddedServiceCustomLabels");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public EmbeddedServiceFlowConfig embeddedServiceFlowConfig {
            get {
                return this.embeddedServiceFlowConfigField;
            }
            set {
                this.embeddedServiceFlowConfigField = value;
                this.RaisePropertyChanged("embeddedServiceFlowConfig");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("embeddedServiceFlows", Order=6)]
        public EmbeddedServiceFlow[] embeddedServiceFlows {
            get {
                return this.embeddedServiceFlowsField;
            }
            set {
                this.embeddedServiceFlowsField = value;
                this.RaisePropertyChanged("embeddedServiceFlows");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("embeddedServiceLayouts", Order=7)]
        public EmbeddedServiceLayout[] embeddedServiceLayouts {
            get {
                return this.embeddedServiceLayoutsField;
            }
            set {
                this.embeddedServiceLayoutsField = value;
                this.RaisePropertyChanged("embeddedServiceLayouts");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string masterLabel {
            get {
                return this.masterLabelField;
            }
            set {
                this.masterLabelField = value;
                this.RaisePropertyChanged("masterLabel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool shouldHideAuthDialog {
            get {
                return this.shouldHideAuthDialogField;
            }
            set {
                this.shouldHideAuthDialogField = value;
                this.RaisePropertyChanged("shouldHideAuthDialog");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shouldHideAuthDialogSpecified {
            get {
                return this.shouldHideAuthDialogFieldSpecified;
            }
            set {
                this.shouldHideAuthDialogFieldSpecified = value;
                this.RaisePropertyChanged("shouldHideAuthDialogSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmbeddedServiceAppointmentSettings : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string appointmentConfirmImgField;
        
        private bool enabledField;
        
        private string homeImgField;
        
        private string logoImgField;
        
        private bool shouldShowExistingAppointmentField;
        
        private bool shouldShowExistingAppointmentFieldSpecified;
        
        private bool shouldShowNewAppointmentField;
        
        private bool shouldShowNewAppointmentFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string appointmentConfirmImg {
            get {
                return this.appointmentConfirmImgField;
            }
            set {
                this.appointmentConfirmImgField = value;
                this.RaisePropertyChanged("appointmentConfirmImg");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
                this.RaisePropertyChanged("enabled");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string homeImg {
            get {
                return this.homeImgField;
            }
            set {
                this.homeImgField = value;
                this.RaisePropertyChanged("homeImg");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string logoImg {
            get {
                return this.logoImgField;
            }
            set {
                this.logoImgField = value;
                this.RaisePropertyChanged("logoImg");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool shouldShowExistingAppointment {
            get {
                return this.shouldShowExistingAppointmentField;
            }
            set {
                this.shouldShowExistingAppointmentField = value;
                this.RaisePropertyChanged("shouldShowExistingAppointment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shouldShowExistingAppointmentSpecified {
            get {
                return this.shouldShowExistingAppointmentFieldSpecified;
            }
            set {
                this.shouldShowExistingAppointmentFieldSpecified = value;
                this.RaisePropertyChanged("shouldShowExistingAppointmentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool shouldShowNewAppointment {
            get {
                return this.shouldShowNewAppointmentField;
            }
            set {
                this.shouldShowNewAppointmentField = value;
                this.RaisePropertyChanged("shouldShowNewAppointment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shouldShowNewAppointmentSpecified {
            get {
                return this.shouldShowNewAppointmentFieldSpecified;
            }
            set {
                this.shouldShowNewAppointmentFieldSpecified = value;
                this.RaisePropertyChanged("shouldShowNewAppointmentSpecified");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmbeddedServiceCustomComponent : object, System.ComponentModel.INotifyPropertyChanged {
        
        private EmbeddedServiceComponentBundleType componentBundleTypeField;
        
        private bool componentBundleTypeFieldSpecified;
        
        private string customComponentField;
        
        private EmbeddedServiceCustomComponentType customComponentTypeField;
        
        private bool customComponentTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EmbeddedServiceComponentBundleType componentBundleType {
            get {
                return this.componentBundleTypeField;
            }
            set {
                this.componentBundleTypeField = value;
                this.RaisePropertyChanged("componentBundleType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool componentBundleTypeSpecified {
            get {
                return this.componentBundleTypeFieldSpecified;
            }
            set {
                this.componentBundleTypeFieldSpecified = value;
                this.RaisePropertyChanged("componentBundleTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string customComponent {
            get {
                return this.customComponentField;
            }
            set {
                this.customComponentField = value;
                this.RaisePropertyChanged("customComponent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EmbeddedServiceCustomComponentType customComponentType {
            get {
                return this.customComponentTypeField;
            }
            set {
                this.customComponentTypeField = value;
                this.RaisePropertyChanged("customComponentType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool customComponentTypeSpecified {
            get {
                return this.customComponentTypeFieldSpecified;
            }
            set {
                this.customComponentTypeFieldSpecified = value;
                this.RaisePropertyChanged("customComponentTypeSpecified");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmbeddedServiceFlow : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string flowField;
        
        private EmbeddedServiceFlowType flowTypeField;
        
        private bool isAuthenticationRequiredField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string flow {
            get {
                return this.flowField;
            }
            set {
                this.flowField = value;
                this.RaisePropertyChanged("flow");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EmbeddedServiceFlowType flowType {
            get {
                return this.flowTypeField;
            }
            set {
                this.flowTypeField = value;
                this.RaisePropertyChanged("flowType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool isAuthenticationRequired {
            get {
                return this.isAuthenticationRequiredField;
            }
            set {
                this.isAuthenticationRequiredField = value;
                this.RaisePropertyChanged("isAuthenticationRequired");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmbeddedServiceLayout : object, System.ComponentModel.INotifyPropertyChanged {
        
        private EmbeddedServiceLayoutRule[] embeddedServiceLayoutRulesField;
        
        private string layoutField;
        
        private EmbeddedServiceLayoutType layoutTypeField;
        
        private bool layoutTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("embeddedServiceLayoutRules", Order=0)]
        public EmbeddedServiceLayoutRule[] embeddedServiceLayoutRules {
            get {
                return this.embeddedServiceLayoutRulesField;
            }
            set {
                this.embeddedServiceLayoutRulesField = value;
                this.RaisePropertyChanged("embeddedServiceLayoutRules");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string layout {
            get {
                return this.layoutField;
            }
            set {
                this.layoutField = value;
                this.RaisePropertyChanged("layout");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EmbeddedServiceLayoutType layoutType {
            get {
                return this.layoutTypeField;
            }
            set {
                this.layoutTypeField = value;
                this.RaisePropertyChanged("layoutType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool layoutTypeSpecified {
            get {
                return this.layoutTypeFieldSpecified;
            }
            set {
                this.layoutTypeFieldSpecified = value;
                this.RaisePropertyChanged("layoutTypeSpecified");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmbeddedServiceLayoutRule : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string appointmentStatusField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string appointmentStatus {
            get {
                return this.appointmentStatusField;
            }
            set {
                this.appointmentStatusField = value;
                this.RaisePropertyChanged("appointmentStatus");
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
