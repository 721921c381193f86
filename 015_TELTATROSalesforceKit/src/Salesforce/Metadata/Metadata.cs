namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class Metadata : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string fullNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string fullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
                this.RaisePropertyChanged("fullName");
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
    public partial class DataCategoryGroup : Metadata {
        
        private DataCategory dataCategoryField;
        
        private string labelField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DataCategory dataCategory {
            get {
                return this.dataCategoryField;
            }
            set {
                this.dataCategoryField = value;
                this.RaisePropertyChanged("dataCategory");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class DataCategory : object, System.ComponentModel.INotifyPropertyChanged {
        
        private DataCategory[] dataCategoryField;
        
        private string labelField;
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute("dataCategory", Order=0)]
        public DataCategory[] dataCategory {
            get {
                return this.dataCategoryField;
            }
            set {
                this.dataCategoryField = value;
                this.RaisePropertyChanged("dataCategory");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("label");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
}
