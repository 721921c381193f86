namespace TELTATRO.SalesforceKit.Salesforce.Partner {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="describeKnowledgeSettings", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    public partial class describeKnowledgeSettingsRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public CallOptions CallOptions;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public LocaleOptions LocaleOptions;
        
        public describeKnowledgeSettingsRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="describeKnowledgeSettingsResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    public partial class describeKnowledgeSettingsResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        [System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
        public LimitInfo[] LimitInfoHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
        public KnowledgeSettings result;
        
        public describeKnowledgeSettingsResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public partial class KnowledgeSettings : object, System.ComponentModel.INotifyPropertyChanged {
        
        private KnowledgeLanguageItem[] languagesField;
        
        [System.Xml.Serialization.XmlElementAttribute("languages")]
        public KnowledgeLanguageItem[] languages {
            get {
                return this.languagesField;
            }
            set {
                this.languagesField = value;
                this.RaisePropertyChanged("languages");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public partial class KnowledgeLanguageItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool activeField;
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public bool active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
                this.RaisePropertyChanged("active");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getUserInfo", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    public partial class getUserInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public CallOptions CallOptions;
        
        public getUserInfoRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getUserInfoResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    public partial class getUserInfoResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        [System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
        public LimitInfo[] LimitInfoHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
        public GetUserInfoResult result;
        
        public getUserInfoResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public partial class GetUserInfoResult : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string userIdField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
                this.RaisePropertyChanged("userId");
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
