namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class FieldSetItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string fieldField;

        private bool isFieldManagedField;

        private bool isFieldManagedFieldSpecified;

        private bool isRequiredField;

        private bool isRequiredFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string field {
            get {
                return this.fieldField;
            }
            set {
                this.fieldField = value;
                this.RaisePropertyChanged("field");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool isFieldManaged {
            get {
                return this.isFieldManagedField;
            }
            set {
                this.isFieldManagedField = value;
                this.RaisePropertyChanged("isFieldManaged");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isFieldManagedSpecified {
            get {
                return this.isFieldManagedFieldSpecified;
            }
            set {
                this.isFieldManagedFieldSpecified = value;
                this.RaisePropertyChanged("isFieldManagedSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool isRequired {
            get {
                return this.isRequiredField;
            }
            set {
                this.isRequiredField = value;
                this.RaisePropertyChanged("isRequired");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isRequiredSpecified {
            get {
                return this.isRequiredFieldSpecified;
            }
            set {
                this.isRequiredFieldSpecified = value;
                this.RaisePropertyChanged("isRequiredSpecified");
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
