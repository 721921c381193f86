#pragma warning disable 1591

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class Queue : Metadata {
        
        private bool doesSendEmailToMembersField;
        
        private bool doesSendEmailToMembersFieldSpecified;
        
        private string emailField;
        
        private string nameField;
        
        private QueueMembers queueMembersField;
        
        private string queueRoutingConfigField;
        
        private QueueSobject[] queueSobjectField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool doesSendEmailToMembers {
            get {
                return this.doesSendEmailToMembersField;
            }
            set {
                this.doesSendEmailToMembersField = value;
                this.RaisePropertyChanged("doesSendEmailToMembers");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool doesSendEmailToMembersSpecified {
            get {
                return this.doesSendEmailToMembersFieldSpecified;
            }
            set {
                this.doesSendEmailToMembersFieldSpecified = value;
                this.RaisePropertyChanged("doesSendEmailToMembersSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
                this.RaisePropertyChanged("email");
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public QueueMembers queueMembers {
            get {
                return this.queueMembersField;
            }
            set {
                this.queueMembersField = value;
                this.RaisePropertyChanged("queueMembers");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string queueRoutingConfig {
            get {
                return this.queueRoutingConfigField;
            }
            set {
                this.queueRoutingConfigField = value;
                this.RaisePropertyChanged("queueRoutingConfig");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("queueSobject", Order=5)]
        public QueueSobject[] queueSobject {
            get {
                return this.queueSobjectField;
            }
            set {
                this.queueSobjectField = value;
                this.RaisePropertyChanged("queueSobject");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class QueueMembers : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] publicGroupsField;

        private string[] roleAndSubordinatesField;
        
        private string[] roleAndSubordinatesInternalField;
        
        private string[] rolesField;

        private string[] usersField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("publicGroup", IsNullable=false)]
        public string[] publicGroups {
            get {
                return this.publicGroupsField;
            }
            set {
                this.publicGroupsField = value;
                this.RaisePropertyChanged("publicGroups");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("roleAndSubordinate", IsNullable=false)]
        public string[] roleAndSubordinates {
            get {
                return this.roleAndSubordinatesField;
            }
            set {
                this.roleAndSubordinatesField = value;
                this.RaisePropertyChanged("roleAndSubordinates");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("roleAndSubordinateInternal", IsNullable=false)]
        public string[] roleAndSubordinatesInternal {
            get {
                return this.roleAndSubordinatesInternalField;
            }
            set {
                this.roleAndSubordinatesInternalField = value;
                this.RaisePropertyChanged("roleAndSubordinatesInternal");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("role", IsNullable=false)]
        public string[] roles {
            get {
                return this.rolesField;
            }
            set {
                this.rolesField = value;
                this.RaisePropertyChanged("roles");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("user", IsNullable=false)]
        public string[] users {
            get {
                return this.usersField;
            }
            set {
                this.usersField = value;
                this.RaisePropertyChanged("users");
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
    public class QueueSobject : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string sobjectTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string sobjectType {
            get {
                return this.sobjectTypeField;
            }
            set {
                this.sobjectTypeField = value;
                this.RaisePropertyChanged("sobjectType");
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
