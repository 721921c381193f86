namespace TELTATRO.SalesforceKit.Salesforce.Partner {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="query", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    public partial class queryRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public CallOptions CallOptions;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
        public string queryString;
        
        public queryRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="queryResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    public partial class queryResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        [System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
        public LimitInfo[] LimitInfoHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
        public QueryResult result;
        
        public queryResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="queryMore", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    public partial class queryMoreRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public CallOptions CallOptions;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
        public string queryLocator;
        
        public queryMoreRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="queryMoreResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    public partial class queryMoreResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        [System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
        public LimitInfo[] LimitInfoHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
        public QueryResult result;
        
        public queryMoreResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public partial class QueryResult : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool doneField;
        
        private string queryLocatorField;
        
        private sObject[] recordsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool done {
            get {
                return this.doneField;
            }
            set {
                this.doneField = value;
                this.RaisePropertyChanged("done");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string queryLocator {
            get {
                return this.queryLocatorField;
            }
            set {
                this.queryLocatorField = value;
                this.RaisePropertyChanged("queryLocator");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("records", IsNullable=true, Order=2)]
        public sObject[] records {
            get {
                return this.recordsField;
            }
            set {
                this.recordsField = value;
                this.RaisePropertyChanged("records");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sobject.partner.soap.sforce.com")]
    public partial class sObject : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string typeField;
        
        private string[] fieldsToNullField;
        
        private string IdField;
        
        private System.Xml.XmlElement[] AnyField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:sobject.partner.soap.sforce.com", Order=0)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("type");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("fieldsToNull", IsNullable=true, Namespace="urn:sobject.partner.soap.sforce.com", Order=1)]
        public string[] fieldsToNull {
            get {
                return this.fieldsToNullField;
            }
            set {
                this.fieldsToNullField = value;
                this.RaisePropertyChanged("fieldsToNull");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Namespace="urn:sobject.partner.soap.sforce.com", Order=2)]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
                this.RaisePropertyChanged("Id");
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.AnyField;
            }
            set {
                this.AnyField = value;
                this.RaisePropertyChanged("Any");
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
