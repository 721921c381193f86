namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class SecuritySettings : Metadata {
        
        private bool canUsersGrantLoginAccessField;
        
        private bool canUsersGrantLoginAccessFieldSpecified;
        
        private bool enableAdminLoginAsAnyUserField;
        
        private bool enableAdminLoginAsAnyUserFieldSpecified;
        
        private bool enableAuditFieldsInactiveOwnerField;
        
        private bool enableAuditFieldsInactiveOwnerFieldSpecified;
        
        private bool enableAuraSecureEvalPrefField;
        
        private bool enableAuraSecureEvalPrefFieldSpecified;
        
        private bool enableRequireHttpsConnectionField;
        
        private bool enableRequireHttpsConnectionFieldSpecified;
        
        private bool isTLSv12RequiredField;
        
        private bool isTLSv12RequiredFieldSpecified;

        private bool isTLSv12RequiredCommunitiesField;

        private bool isTLSv12RequiredCommunitiesFieldSpecified;

        private IpRange[] networkAccessField;
        
        private PasswordPolicies passwordPoliciesField;
        
        private SessionSettings sessionSettingsField;
        
        private SingleSignOnSettings singleSignOnSettingsField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool canUsersGrantLoginAccess {
            get {
                return this.canUsersGrantLoginAccessField;
            }
            set {
                this.canUsersGrantLoginAccessField = value;
                this.RaisePropertyChanged("canUsersGrantLoginAccess");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canUsersGrantLoginAccessSpecified {
            get {
                return this.canUsersGrantLoginAccessFieldSpecified;
            }
            set {
                this.canUsersGrantLoginAccessFieldSpecified = value;
                this.RaisePropertyChanged("canUsersGrantLoginAccessSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool enableAdminLoginAsAnyUser {
            get {
                return this.enableAdminLoginAsAnyUserField;
            }
            set {
                this.enableAdminLoginAsAnyUserField = value;
                this.RaisePropertyChanged("enableAdminLoginAsAnyUser");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableAdminLoginAsAnyUserSpecified {
            get {
                return this.enableAdminLoginAsAnyUserFieldSpecified;
            }
            set {
                this.enableAdminLoginAsAnyUserFieldSpecified = value;
                this.RaisePropertyChanged("enableAdminLoginAsAnyUserSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool enableAuditFieldsInactiveOwner {
            get {
                return this.enableAuditFieldsInactiveOwnerField;
            }
            set {
                this.enableAuditFieldsInactiveOwnerField = value;
                this.RaisePropertyChanged("enableAuditFieldsInactiveOwner");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableAuditFieldsInactiveOwnerSpecified {
            get {
                return this.enableAuditFieldsInactiveOwnerFieldSpecified;
            }
            set {
                this.enableAuditFieldsInactiveOwnerFieldSpecified = value;
                this.RaisePropertyChanged("enableAuditFieldsInactiveOwnerSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool enableAuraSecureEvalPref {
            get {
                return this.enableAuraSecureEvalPrefField;
            }
            set {
                this.enableAuraSecureEvalPrefField = value;
                this.RaisePropertyChanged("enableAuraSecureEvalPref");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableAuraSecureEvalPrefSpecified {
            get {
                return this.enableAuraSecureEvalPrefFieldSpecified;
            }
            set {
                this.enableAuraSecureEvalPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableAuraSecureEvalPrefSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool enableRequireHttpsConnection {
            get {
                return this.enableRequireHttpsConnectionField;
            }
            set {
                this.enableRequireHttpsConnectionField = value;
                this.RaisePropertyChanged("enableRequireHttpsConnection");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableRequireHttpsConnectionSpecified {
            get {
                return this.enableRequireHttpsConnectionFieldSpecified;
            }
            set {
                this.enableRequireHttpsConnectionFieldSpecified = value;
                this.RaisePropertyChanged("enableRequireHttpsConnectionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool isTLSv12Required {
            get {
                return this.isTLSv12RequiredField;
            }
            set {
                this.isTLSv12RequiredField = value;
                this.RaisePropertyChanged("isTLSv12Required");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isTLSv12RequiredSpecified {
            get {
                return this.isTLSv12RequiredFieldSpecified;
            }
            set {
                this.isTLSv12RequiredFieldSpecified = value;
                this.RaisePropertyChanged("isTLSv12RequiredSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool isTLSv12RequiredCommunities {
            get {
                return this.isTLSv12RequiredCommunitiesField;
            }
            set {
                this.isTLSv12RequiredCommunitiesField = value;
                this.RaisePropertyChanged("isTLSv12RequiredCommunities");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isTLSv12RequiredCommunitiesSpecified {
            get {
                return this.isTLSv12RequiredCommunitiesFieldSpecified;
            }
            set {
                this.isTLSv12RequiredCommunitiesFieldSpecified = value;
                this.RaisePropertyChanged("isTLSv12RequiredCommunitiesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=7)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ipRanges", IsNullable=false)]
        public IpRange[] networkAccess {
            get {
                return this.networkAccessField;
            }
            set {
                this.networkAccessField = value;
                this.RaisePropertyChanged("networkAccess");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public PasswordPolicies passwordPolicies {
            get {
                return this.passwordPoliciesField;
            }
            set {
                this.passwordPoliciesField = value;
                this.RaisePropertyChanged("passwordPolicies");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public SessionSettings sessionSettings {
            get {
                return this.sessionSettingsField;
            }
            set {
                this.sessionSettingsField = value;
                this.RaisePropertyChanged("sessionSettings");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public SingleSignOnSettings singleSignOnSettings {
            get {
                return this.singleSignOnSettingsField;
            }
            set {
                this.singleSignOnSettingsField = value;
                this.RaisePropertyChanged("singleSignOnSettings");
            }
        }
    }
}
