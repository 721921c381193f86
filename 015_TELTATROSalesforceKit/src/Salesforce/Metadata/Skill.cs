namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class Skill : Metadata {
        
        private SkillAssignments assignmentsField;
        
        private string descriptionField;
        
        private string labelField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SkillAssignments assignments {
            get {
                return this.assignmentsField;
            }
            set {
                this.assignmentsField = value;
                RaisePropertyChanged("assignments");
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
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                RaisePropertyChanged("label");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SkillAssignments : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] profilesField;
        
        private string[] usersField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("profile", IsNullable=false)]
        public string[] profiles {
            get {
                return this.profilesField;
            }
            set {
                this.profilesField = value;
                RaisePropertyChanged("profiles");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("user", IsNullable=false)]
        public string[] users {
            get {
                return this.usersField;
            }
            set {
                this.usersField = value;
                RaisePropertyChanged("users");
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
