namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class CommunitiesSettings : Metadata {
        
        private bool canModerateAllFeedPostsField;
        
        private bool canModerateAllFeedPostsFieldSpecified;
        
        private bool canModerateInternalFeedPostsField;
        
        private bool canModerateInternalFeedPostsFieldSpecified;
        
        private bool embeddedVisualforcePagesField;
        
        private bool embeddedVisualforcePagesFieldSpecified;
        
        private bool enableCommunityWorkspacesField;
        
        private bool enableCommunityWorkspacesFieldSpecified;
        
        private bool enableCspContactVisibilityPrefField;
        
        private bool enableCspContactVisibilityPrefFieldSpecified;
        
        private bool enableCspNotesOnAccConPrefField;
        
        private bool enableCspNotesOnAccConPrefFieldSpecified;
        
        private bool enableEnablePRMField;
        
        private bool enableEnablePRMFieldSpecified;
        
        private bool enableExternalAccHierPrefField;
        
        private bool enableExternalAccHierPrefFieldSpecified;
        
        private bool enableGuestRecordReassignOrgPrefField;
        
        private bool enableGuestRecordReassignOrgPrefFieldSpecified;
        
        private bool enableGuestSecurityOptOutCrucField;
        
        private bool enableGuestSecurityOptOutCrucFieldSpecified;
        
        private bool enableGuvSecurityOptOutPrefField;
        
        private bool enableGuvSecurityOptOutPrefFieldSpecified;
        
        private bool enableInviteChatterGuestEnabledField;
        
        private bool enableInviteChatterGuestEnabledFieldSpecified;
        
        private bool enableNetPortalUserReportOptsField;
        
        private bool enableNetPortalUserReportOptsFieldSpecified;
        
        private bool enableNetworksEnabledField;
        
        private bool enableNetworksEnabledFieldSpecified;
        
        private bool enableOotbProfExtUserOpsEnableField;
        
        private bool enableOotbProfExtUserOpsEnableFieldSpecified;
        
        private bool enablePRMAccRelPrefField;
        
        private bool enablePRMAccRelPrefFieldSpecified;
        
        private bool enablePowerCustomerCaseStatusField;
        
        private bool enablePowerCustomerCaseStatusFieldSpecified;
        
        private bool enableRelaxPartnerAccountFieldPrefField;
        
        private bool enableRelaxPartnerAccountFieldPrefFieldSpecified;
        
        private bool enableUnsupportedBrowserModalPrefField;
        
        private bool enableUnsupportedBrowserModalPrefFieldSpecified;
        
        private bool enableUsernameUniqForOrgPrefField;
        
        private bool enableUsernameUniqForOrgPrefFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool canModerateAllFeedPosts {
            get {
                return this.canModerateAllFeedPostsField;
            }
            set {
                this.canModerateAllFeedPostsField = value;
                this.RaisePropertyChanged("canModerateAllFeedPosts");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canModerateAllFeedPostsSpecified {
            get {
                return this.canModerateAllFeedPostsFieldSpecified;
            }
            set {
                this.canModerateAllFeedPostsFieldSpecified = value;
                this.RaisePropertyChanged("canModerateAllFeedPostsSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool canModerateInternalFeedPosts {
            get {
                return this.canModerateInternalFeedPostsField;
            }
            set {
                this.canModerateInternalFeedPostsField = value;
                this.RaisePropertyChanged("canModerateInternalFeedPosts");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canModerateInternalFeedPostsSpecified {
            get {
                return this.canModerateInternalFeedPostsFieldSpecified;
            }
            set {
                this.canModerateInternalFeedPostsFieldSpecified = value;
                this.RaisePropertyChanged("canModerateInternalFeedPostsSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool embeddedVisualforcePages {
            get {
                return this.embeddedVisualforcePagesField;
            }
            set {
                this.embeddedVisualforcePagesField = value;
                this.RaisePropertyChanged("embeddedVisualforcePages");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool embeddedVisualforcePagesSpecified {
            get {
                return this.embeddedVisualforcePagesFieldSpecified;
            }
            set {
                this.embeddedVisualforcePagesFieldSpecified = value;
                this.RaisePropertyChanged("embeddedVisualforcePagesSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool enableCommunityWorkspaces {
            get {
                return this.enableCommunityWorkspacesField;
            }
            set {
                this.enableCommunityWorkspacesField = value;
                this.RaisePropertyChanged("enableCommunityWorkspaces");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableCommunityWorkspacesSpecified {
            get {
                return this.enableCommunityWorkspacesFieldSpecified;
            }
            set {
                this.enableCommunityWorkspacesFieldSpecified = value;
                this.RaisePropertyChanged("enableCommunityWorkspacesSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool enableCspContactVisibilityPref {
            get {
                return this.enableCspContactVisibilityPrefField;
            }
            set {
                this.enableCspContactVisibilityPrefField = value;
                this.RaisePropertyChanged("enableCspContactVisibilityPref");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableCspContactVisibilityPrefSpecified {
            get {
                return this.enableCspContactVisibilityPrefFieldSpecified;
            }
            set {
                this.enableCspContactVisibilityPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableCspContactVisibilityPrefSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool enableCspNotesOnAccConPref {
            get {
                return this.enableCspNotesOnAccConPrefField;
            }
            set {
                this.enableCspNotesOnAccConPrefField = value;
                this.RaisePropertyChanged("enableCspNotesOnAccConPref");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableCspNotesOnAccConPrefSpecified {
            get {
                return this.enableCspNotesOnAccConPrefFieldSpecified;
            }
            set {
                this.enableCspNotesOnAccConPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableCspNotesOnAccConPrefSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool enableEnablePRM {
            get {
                return this.enableEnablePRMField;
            }
            set {
                this.enableEnablePRMField = value;
                this.RaisePropertyChanged("enableEnablePRM");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableEnablePRMSpecified {
            get {
                return this.enableEnablePRMFieldSpecified;
            }
            set {
                this.enableEnablePRMFieldSpecified = value;
                this.RaisePropertyChanged("enableEnablePRMSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool enableExternalAccHierPref {
            get {
                return this.enableExternalAccHierPrefField;
            }
            set {
                this.enableExternalAccHierPrefField = value;
                this.RaisePropertyChanged("enableExternalAccHierPref");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableExternalAccHierPrefSpecified {
            get {
                return this.enableExternalAccHierPrefFieldSpecified;
            }
            set {
                this.enableExternalAccHierPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableExternalAccHierPrefSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool enableGuestRecordReassignOrgPref {
            get {
                return this.enableGuestRecordReassignOrgPrefField;
            }
            set {
                this.enableGuestRecordReassignOrgPrefField = value;
                this.RaisePropertyChanged("enableGuestRecordReassignOrgPref");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGuestRecordReassignOrgPrefSpecified {
            get {
                return this.enableGuestRecordReassignOrgPrefFieldSpecified;
            }
            set {
                this.enableGuestRecordReassignOrgPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableGuestRecordReassignOrgPrefSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool enableGuestSecurityOptOutCruc {
            get {
                return this.enableGuestSecurityOptOutCrucField;
            }
            set {
                this.enableGuestSecurityOptOutCrucField = value;
                this.RaisePropertyChanged("enableGuestSecurityOptOutCruc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGuestSecurityOptOutCrucSpecified {
            get {
                return this.enableGuestSecurityOptOutCrucFieldSpecified;
            }
            set {
                this.enableGuestSecurityOptOutCrucFieldSpecified = value;
                this.RaisePropertyChanged("enableGuestSecurityOptOutCrucSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool enableGuvSecurityOptOutPref {
            get {
                return this.enableGuvSecurityOptOutPrefField;
            }
            set {
                this.enableGuvSecurityOptOutPrefField = value;
                this.RaisePropertyChanged("enableGuvSecurityOptOutPref");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGuvSecurityOptOutPrefSpecified {
            get {
                return this.enableGuvSecurityOptOutPrefFieldSpecified;
            }
            set {
                this.enableGuvSecurityOptOutPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableGuvSecurityOptOutPrefSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public bool enableInviteChatterGuestEnabled {
            get {
                return this.enableInviteChatterGuestEnabledField;
            }
            set {
                this.enableInviteChatterGuestEnabledField = value;
                this.RaisePropertyChanged("enableInviteChatterGuestEnabled");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableInviteChatterGuestEnabledSpecified {
            get {
                return this.enableInviteChatterGuestEnabledFieldSpecified;
            }
            set {
                this.enableInviteChatterGuestEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableInviteChatterGuestEnabledSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool enableNetPortalUserReportOpts {
            get {
                return this.enableNetPortalUserReportOptsField;
            }
            set {
                this.enableNetPortalUserReportOptsField = value;
                this.RaisePropertyChanged("enableNetPortalUserReportOpts");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableNetPortalUserReportOptsSpecified {
            get {
                return this.enableNetPortalUserReportOptsFieldSpecified;
            }
            set {
                this.enableNetPortalUserReportOptsFieldSpecified = value;
                this.RaisePropertyChanged("enableNetPortalUserReportOptsSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool enableNetworksEnabled {
            get {
                return this.enableNetworksEnabledField;
            }
            set {
                this.enableNetworksEnabledField = value;
                this.RaisePropertyChanged("enableNetworksEnabled");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableNetworksEnabledSpecified {
            get {
                return this.enableNetworksEnabledFieldSpecified;
            }
            set {
                this.enableNetworksEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableNetworksEnabledSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public bool enableOotbProfExtUserOpsEnable {
            get {
                return this.enableOotbProfExtUserOpsEnableField;
            }
            set {
                this.enableOotbProfExtUserOpsEnableField = value;
                this.RaisePropertyChanged("enableOotbProfExtUserOpsEnable");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableOotbProfExtUserOpsEnableSpecified {
            get {
                return this.enableOotbProfExtUserOpsEnableFieldSpecified;
            }
            set {
                this.enableOotbProfExtUserOpsEnableFieldSpecified = value;
                this.RaisePropertyChanged("enableOotbProfExtUserOpsEnableSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool enablePRMAccRelPref {
            get {
                return this.enablePRMAccRelPrefField;
            }
            set {
                this.enablePRMAccRelPrefField = value;
                this.RaisePropertyChanged("enablePRMAccRelPref");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enablePRMAccRelPrefSpecified {
            get {
                return this.enablePRMAccRelPrefFieldSpecified;
            }
            set {
                this.enablePRMAccRelPrefFieldSpecified = value;
                this.RaisePropertyChanged("enablePRMAccRelPrefSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public bool enablePowerCustomerCaseStatus {
            get {
                return this.enablePowerCustomerCaseStatusField;
            }
            set {
                this.enablePowerCustomerCaseStatusField = value;
                this.RaisePropertyChanged("enablePowerCustomerCaseStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enablePowerCustomerCaseStatusSpecified {
            get {
                return this.enablePowerCustomerCaseStatusFieldSpecified;
            }
            set {
                this.enablePowerCustomerCaseStatusFieldSpecified = value;
                this.RaisePropertyChanged("enablePowerCustomerCaseStatusSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool enableRelaxPartnerAccountFieldPref {
            get {
                return this.enableRelaxPartnerAccountFieldPrefField;
            }
            set {
                this.enableRelaxPartnerAccountFieldPrefField = value;
                this.RaisePropertyChanged("enableRelaxPartnerAccountFieldPref");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableRelaxPartnerAccountFieldPrefSpecified {
            get {
                return this.enableRelaxPartnerAccountFieldPrefFieldSpecified;
            }
            set {
                this.enableRelaxPartnerAccountFieldPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableRelaxPartnerAccountFieldPrefSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool enableUnsupportedBrowserModalPref {
            get {
                return this.enableUnsupportedBrowserModalPrefField;
            }
            set {
                this.enableUnsupportedBrowserModalPrefField = value;
                this.RaisePropertyChanged("enableUnsupportedBrowserModalPref");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableUnsupportedBrowserModalPrefSpecified {
            get {
                return this.enableUnsupportedBrowserModalPrefFieldSpecified;
            }
            set {
                this.enableUnsupportedBrowserModalPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableUnsupportedBrowserModalPrefSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool enableUsernameUniqForOrgPref {
            get {
                return this.enableUsernameUniqForOrgPrefField;
            }
            set {
                this.enableUsernameUniqForOrgPrefField = value;
                this.RaisePropertyChanged("enableUsernameUniqForOrgPref");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableUsernameUniqForOrgPrefSpecified {
            get {
                return this.enableUsernameUniqForOrgPrefFieldSpecified;
            }
            set {
                this.enableUsernameUniqForOrgPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableUsernameUniqForOrgPrefSpecified");
            }
        }
    }
}
