namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmailServicesFunction : Metadata {
        
        private string apexClassField;
        
        private EmailServicesAttOptions attachmentOptionField;
        
        private EmailServicesErrorAction authenticationFailureActionField;
        
        private EmailServicesErrorAction authorizationFailureActionField;
        
        private string authorizedSendersField;
        
        private EmailServicesAddress[] emailServicesAddressesField;
        
        private string errorRoutingAddressField;
        
        private EmailServicesErrorAction functionInactiveActionField;
        
        private string functionNameField;
        
        private bool isActiveField;
        
        private bool isActiveFieldSpecified;
        
        private bool isAuthenticationRequiredField;
        
        private bool isAuthenticationRequiredFieldSpecified;
        
        private bool isErrorRoutingEnabledField;
        
        private bool isErrorRoutingEnabledFieldSpecified;
        
        private bool isTextAttachmentsAsBinaryField;
        
        private bool isTextAttachmentsAsBinaryFieldSpecified;
        
        private bool isTlsRequiredField;
        
        private bool isTlsRequiredFieldSpecified;
        
        private EmailServicesErrorAction overLimitActionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string apexClass {
            get {
                return this.apexClassField;
            }
            set {
                this.apexClassField = value;
                this.RaisePropertyChanged("apexClass");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EmailServicesAttOptions attachmentOption {
            get {
                return this.attachmentOptionField;
            }
            set {
                this.attachmentOptionField = value;
                this.RaisePropertyChanged("attachmentOption");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EmailServicesErrorAction authenticationFailureAction {
            get {
                return this.authenticationFailureActionField;
            }
            set {
                this.authenticationFailureActionField = value;
                this.RaisePropertyChanged("authenticationFailureAction");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public EmailServicesErrorAction authorizationFailureAction {
            get {
                return this.authorizationFailureActionField;
            }
            set {
                this.authorizationFailureActionField = value;
                this.RaisePropertyChanged("authorizationFailureAction");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string authorizedSenders {
            get {
                return this.authorizedSendersField;
            }
            set {
                this.authorizedSendersField = value;
                this.RaisePropertyChanged("authorizedSenders");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("emailServicesAddresses", Order=5)]
        public EmailServicesAddress[] emailServicesAddresses {
            get {
                return this.emailServicesAddressesField;
            }
            set {
                this.emailServicesAddressesField = value;
                this.RaisePropertyChanged("emailServicesAddresses");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string errorRoutingAddress {
            get {
                return this.errorRoutingAddressField;
            }
            set {
                this.errorRoutingAddressField = value;
                this.RaisePropertyChanged("errorRoutingAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public EmailServicesErrorAction functionInactiveAction {
            get {
                return this.functionInactiveActionField;
            }
            set {
                this.functionInactiveActionField = value;
                this.RaisePropertyChanged("functionInactiveAction");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string functionName {
            get {
                return this.functionNameField;
            }
            set {
                this.functionNameField = value;
                this.RaisePropertyChanged("functionName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool isActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
                this.RaisePropertyChanged("isActive");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isActiveSpecified {
            get {
                return this.isActiveFieldSpecified;
            }
            set {
                this.isActiveFieldSpecified = value;
                this.RaisePropertyChanged("isActiveSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool isAuthenticationRequired {
            get {
                return this.isAuthenticationRequiredField;
            }
            set {
                this.isAuthenticationRequiredField = value;
                this.RaisePropertyChanged("isAuthenticationRequired");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isAuthenticationRequiredSpecified {
            get {
                return this.isAuthenticationRequiredFieldSpecified;
            }
            set {
                this.isAuthenticationRequiredFieldSpecified = value;
                this.RaisePropertyChanged("isAuthenticationRequiredSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public bool isErrorRoutingEnabled {
            get {
                return this.isErrorRoutingEnabledField;
            }
            set {
                this.isErrorRoutingEnabledField = value;
                this.RaisePropertyChanged("isErrorRoutingEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isErrorRoutingEnabledSpecified {
            get {
                return this.isErrorRoutingEnabledFieldSpecified;
            }
            set {
                this.isErrorRoutingEnabledFieldSpecified = value;
                this.RaisePropertyChanged("isErrorRoutingEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool isTextAttachmentsAsBinary {
            get {
                return this.isTextAttachmentsAsBinaryField;
            }
            set {
                this.isTextAttachmentsAsBinaryField = value;
                this.RaisePropertyChanged("isTextAttachmentsAsBinary");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isTextAttachmentsAsBinarySpecified {
            get {
                return this.isTextAttachmentsAsBinaryFieldSpecified;
            }
            set {
                this.isTextAttachmentsAsBinaryFieldSpecified = value;
                this.RaisePropertyChanged("isTextAttachmentsAsBinarySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool isTlsRequired {
            get {
                return this.isTlsRequiredField;
            }
            set {
                this.isTlsRequiredField = value;
                this.RaisePropertyChanged("isTlsRequired");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isTlsRequiredSpecified {
            get {
                return this.isTlsRequiredFieldSpecified;
            }
            set {
                this.isTlsRequiredFieldSpecified = value;
                this.RaisePropertyChanged("isTlsRequiredSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public EmailServicesErrorAction overLimitAction {
            get {
                return this.overLimitActionField;
            }
            set {
                this.overLimitActionField = value;
                this.RaisePropertyChanged("overLimitAction");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmailServicesAddress : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string authorizedSendersField;
        
        private string developerNameField;
        
        private bool isActiveField;
        
        private bool isActiveFieldSpecified;
        
        private string localPartField;
        
        private string runAsUserField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string authorizedSenders {
            get {
                return this.authorizedSendersField;
            }
            set {
                this.authorizedSendersField = value;
                this.RaisePropertyChanged("authorizedSenders");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool isActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
                this.RaisePropertyChanged("isActive");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isActiveSpecified {
            get {
                return this.isActiveFieldSpecified;
            }
            set {
                this.isActiveFieldSpecified = value;
                this.RaisePropertyChanged("isActiveSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string localPart {
            get {
                return this.localPartField;
            }
            set {
                this.localPartField = value;
                this.RaisePropertyChanged("localPart");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string runAsUser {
            get {
                return this.runAsUserField;
            }
            set {
                this.runAsUserField = value;
                this.RaisePropertyChanged("runAsUser");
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
