namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class SharedTo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string allCustomerPortalUsersField;
        
        private string allInternalUsersField;
        
        private string allPartnerUsersField;
        
        private string[] channelProgramGroupField;
        
        private string[] channelProgramGroupsField;
        
        private string[] groupField;
        
        private string[] groupsField;
        
        private string[] guestUserField;
        
        private string[] managerSubordinatesField;
        
        private string[] managersField;
        
        private string[] portalRoleField;
        
        private string[] portalRoleAndSubordinatesField;
        
        private string[] queueField;
        
        private string[] roleField;
        
        private string[] roleAndSubordinatesField;
        
        private string[] roleAndSubordinatesInternalField;

        private string[] rolesField;

        private string[] rolesAndSubordinatesField;

        private string[] territoriesField;

        private string[] territoriesAndSubordinatesField;

        private string[] territoryField;

        private string[] territoryAndSubordinatesField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string allCustomerPortalUsers {
            get {
                return this.allCustomerPortalUsersField;
            }
            set {
                this.allCustomerPortalUsersField = value;
                this.RaisePropertyChanged("allCustomerPortalUsers");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string allInternalUsers {
            get {
                return this.allInternalUsersField;
            }
            set {
                this.allInternalUsersField = value;
                this.RaisePropertyChanged("allInternalUsers");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string allPartnerUsers {
            get {
                return this.allPartnerUsersField;
            }
            set {
                this.allPartnerUsersField = value;
                this.RaisePropertyChanged("allPartnerUsers");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("channelProgramGroup", Order=3)]
        public string[] channelProgramGroup {
            get {
                return this.channelProgramGroupField;
            }
            set {
                this.channelProgramGroupField = value;
                this.RaisePropertyChanged("channelProgramGroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("channelProgramGroups", Order=4)]
        public string[] channelProgramGroups {
            get {
                return this.channelProgramGroupsField;
            }
            set {
                this.channelProgramGroupsField = value;
                this.RaisePropertyChanged("channelProgramGroups");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("group", Order=5)]
        public string[] group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
                this.RaisePropertyChanged("group");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("groups", Order=6)]
        public string[] groups {
            get {
                return this.groupsField;
            }
            set {
                this.groupsField = value;
                this.RaisePropertyChanged("groups");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("guestUser", Order=7)]
        public string[] guestUser {
            get {
                return this.guestUserField;
            }
            set {
                this.guestUserField = value;
                this.RaisePropertyChanged("guestUser");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("managerSubordinates", Order=8)]
        public string[] managerSubordinates {
            get {
                return this.managerSubordinatesField;
            }
            set {
                this.managerSubordinatesField = value;
                this.RaisePropertyChanged("managerSubordinates");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("managers", Order=9)]
        public string[] managers {
            get {
                return this.managersField;
            }
            set {
                this.managersField = value;
                this.RaisePropertyChanged("managers");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("portalRole", Order=10)]
        public string[] portalRole {
            get {
                return this.portalRoleField;
            }
            set {
                this.portalRoleField = value;
                this.RaisePropertyChanged("portalRole");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("portalRoleAndSubordinates", Order=11)]
        public string[] portalRoleAndSubordinates {
            get {
                return this.portalRoleAndSubordinatesField;
            }
            set {
                this.portalRoleAndSubordinatesField = value;
                this.RaisePropertyChanged("portalRoleAndSubordinates");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("queue", Order=12)]
        public string[] queue {
            get {
                return this.queueField;
            }
            set {
                this.queueField = value;
                this.RaisePropertyChanged("queue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("role", Order=13)]
        public string[] role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
                this.RaisePropertyChanged("role");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("roleAndSubordinates", Order=14)]
        public string[] roleAndSubordinates {
            get {
                return this.roleAndSubordinatesField;
            }
            set {
                this.roleAndSubordinatesField = value;
                this.RaisePropertyChanged("roleAndSubordinates");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("roleAndSubordinatesInternal", Order=15)]
        public string[] roleAndSubordinatesInternal {
            get {
                return this.roleAndSubordinatesInternalField;
            }
            set {
                this.roleAndSubordinatesInternalField = value;
                this.RaisePropertyChanged("roleAndSubordinatesInternal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("roles", Order=16)]
        public string[] roles {
            get {
                return this.rolesField;
            }
            set {
                this.rolesField = value;
                this.RaisePropertyChanged("roles");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("rolesAndSubordinates", Order=17)]
        public string[] rolesAndSubordinates {
            get {
                return this.rolesAndSubordinatesField;
            }
            set {
                this.rolesAndSubordinatesField = value;
                this.RaisePropertyChanged("rolesAndSubordinates");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("territories", Order=18)]
        public string[] territories {
            get {
                return this.territoriesField;
            }
            set {
                this.territoriesField = value;
                this.RaisePropertyChanged("territories");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("territoriesAndSubordinates", Order=19)]
        public string[] territoriesAndSubordinates {
            get {
                return this.territoriesAndSubordinatesField;
            }
            set {
                this.territoriesAndSubordinatesField = value;
                this.RaisePropertyChanged("territoriesAndSubordinates");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("territory", Order=20)]
        public string[] territory {
            get {
                return this.territoryField;
            }
            set {
                this.territoryField = value;
                this.RaisePropertyChanged("territory");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("territoryAndSubordinates", Order=21)]
        public string[] territoryAndSubordinates {
            get {
                return this.territoryAndSubordinatesField;
            }
            set {
                this.territoryAndSubordinatesField = value;
                this.RaisePropertyChanged("territoryAndSubordinates");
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
