namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SharingSet : Metadata {
        
        private AccessMapping[] accessMappingsField;
        
        private string descriptionField;
        
        private string nameField;
        
        private string[] profilesField;
        
        [System.Xml.Serialization.XmlElementAttribute("accessMappings", Order=0)]
        public AccessMapping[] accessMappings {
            get {
                return this.accessMappingsField;
            }
            set {
                this.accessMappingsField = value;
                RaisePropertyChanged("accessMappings");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                RaisePropertyChanged("description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                RaisePropertyChanged("name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("profiles", Order=3)]
        public string[] profiles {
            get {
                return this.profilesField;
            }
            set {
                this.profilesField = value;
                RaisePropertyChanged("profiles");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class AccessMapping : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string accessLevelField;
        
        private string objectField1;
        
        private string objectFieldField;
        
        private string userFieldField;
        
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
        public string @object {
            get {
                return this.objectField1;
            }
            set {
                this.objectField1 = value;
                RaisePropertyChanged("object");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string objectField {
            get {
                return this.objectFieldField;
            }
            set {
                this.objectFieldField = value;
                RaisePropertyChanged("objectField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string userField {
            get {
                return this.userFieldField;
            }
            set {
                this.userFieldField = value;
                RaisePropertyChanged("userField");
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
