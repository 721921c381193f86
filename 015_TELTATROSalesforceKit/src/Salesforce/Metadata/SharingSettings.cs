namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SharingSettings : Metadata {
        
        private bool enableAccountRoleOptimizationField;
        
        private bool enableAccountRoleOptimizationFieldSpecified;
        
        private bool enableAssetSharingField;
        
        private bool enableAssetSharingFieldSpecified;
        
        private bool enableCommunityUserVisibilityField;
        
        private bool enableCommunityUserVisibilityFieldSpecified;
        
        private bool enableExternalSharingModelField;
        
        private bool enableExternalSharingModelFieldSpecified;
        
        private bool enableManagerGroupsField;
        
        private bool enableManagerGroupsFieldSpecified;
        
        private bool enableManualUserRecordSharingField;
        
        private bool enableManualUserRecordSharingFieldSpecified;
        
        private bool enablePartnerSuperUserAccessField;
        
        private bool enablePartnerSuperUserAccessFieldSpecified;
        
        private bool enablePortalUserCaseSharingField;
        
        private bool enablePortalUserCaseSharingFieldSpecified;
        
        private bool enablePortalUserVisibilityField;
        
        private bool enablePortalUserVisibilityFieldSpecified;
        
        private bool enableRemoveTMGroupMembershipField;
        
        private bool enableRemoveTMGroupMembershipFieldSpecified;
        
        private bool enableRestrictAccessLookupRecordsField;
        
        private bool enableRestrictAccessLookupRecordsFieldSpecified;
        
        private bool enableSecureGuestAccessField;
        
        private bool enableSecureGuestAccessFieldSpecified;
        
        private bool enableStandardReportVisibilityField;
        
        private bool enableStandardReportVisibilityFieldSpecified;
        
        private bool enableTerritoryForecastManagerField;
        
        private bool enableTerritoryForecastManagerFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool enableAccountRoleOptimization {
            get {
                return this.enableAccountRoleOptimizationField;
            }
            set {
                this.enableAccountRoleOptimizationField = value;
                RaisePropertyChanged("enableAccountRoleOptimization");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableAccountRoleOptimizationSpecified {
            get {
                return this.enableAccountRoleOptimizationFieldSpecified;
            }
            set {
                this.enableAccountRoleOptimizationFieldSpecified = value;
                RaisePropertyChanged("enableAccountRoleOptimizationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool enableAssetSharing {
            get {
                return this.enableAssetSharingField;
            }
            set {
                this.enableAssetSharingField = value;
                RaisePropertyChanged("enableAssetSharing");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableAssetSharingSpecified {
            get {
                return this.enableAssetSharingFieldSpecified;
            }
            set {
                this.enableAssetSharingFieldSpecified = value;
                RaisePropertyChanged("enableAssetSharingSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool enableCommunityUserVisibility {
            get {
                return this.enableCommunityUserVisibilityField;
            }
            set {
                this.enableCommunityUserVisibilityField = value;
                RaisePropertyChanged("enableCommunityUserVisibility");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableCommunityUserVisibilitySpecified {
            get {
                return this.enableCommunityUserVisibilityFieldSpecified;
            }
            set {
                this.enableCommunityUserVisibilityFieldSpecified = value;
                RaisePropertyChanged("enableCommunityUserVisibilitySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool enableExternalSharingModel {
            get {
                return this.enableExternalSharingModelField;
            }
            set {
                this.enableExternalSharingModelField = value;
                RaisePropertyChanged("enableExternalSharingModel");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableExternalSharingModelSpecified {
            get {
                return this.enableExternalSharingModelFieldSpecified;
            }
            set {
                this.enableExternalSharingModelFieldSpecified = value;
                RaisePropertyChanged("enableExternalSharingModelSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool enableManagerGroups {
            get {
                return this.enableManagerGroupsField;
            }
            set {
                this.enableManagerGroupsField = value;
                RaisePropertyChanged("enableManagerGroups");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableManagerGroupsSpecified {
            get {
                return this.enableManagerGroupsFieldSpecified;
            }
            set {
                this.enableManagerGroupsFieldSpecified = value;
                RaisePropertyChanged("enableManagerGroupsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool enableManualUserRecordSharing {
            get {
                return this.enableManualUserRecordSharingField;
            }
            set {
                this.enableManualUserRecordSharingField = value;
                RaisePropertyChanged("enableManualUserRecordSharing");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableManualUserRecordSharingSpecified {
            get {
                return this.enableManualUserRecordSharingFieldSpecified;
            }
            set {
                this.enableManualUserRecordSharingFieldSpecified = value;
                RaisePropertyChanged("enableManualUserRecordSharingSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool enablePartnerSuperUserAccess {
            get {
                return this.enablePartnerSuperUserAccessField;
            }
            set {
                this.enablePartnerSuperUserAccessField = value;
                RaisePropertyChanged("enablePartnerSuperUserAccess");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enablePartnerSuperUserAccessSpecified {
            get {
                return this.enablePartnerSuperUserAccessFieldSpecified;
            }
            set {
                this.enablePartnerSuperUserAccessFieldSpecified = value;
                RaisePropertyChanged("enablePartnerSuperUserAccessSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool enablePortalUserCaseSharing {
            get {
                return this.enablePortalUserCaseSharingField;
            }
            set {
                this.enablePortalUserCaseSharingField = value;
                RaisePropertyChanged("enablePortalUserCaseSharing");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enablePortalUserCaseSharingSpecified {
            get {
                return this.enablePortalUserCaseSharingFieldSpecified;
            }
            set {
                this.enablePortalUserCaseSharingFieldSpecified = value;
                RaisePropertyChanged("enablePortalUserCaseSharingSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool enablePortalUserVisibility {
            get {
                return this.enablePortalUserVisibilityField;
            }
            set {
                this.enablePortalUserVisibilityField = value;
                RaisePropertyChanged("enablePortalUserVisibility");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enablePortalUserVisibilitySpecified {
            get {
                return this.enablePortalUserVisibilityFieldSpecified;
            }
            set {
                this.enablePortalUserVisibilityFieldSpecified = value;
                RaisePropertyChanged("enablePortalUserVisibilitySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool enableRemoveTMGroupMembership {
            get {
                return this.enableRemoveTMGroupMembershipField;
            }
            set {
                this.enableRemoveTMGroupMembershipField = value;
                RaisePropertyChanged("enableRemoveTMGroupMembership");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableRemoveTMGroupMembershipSpecified {
            get {
                return this.enableRemoveTMGroupMembershipFieldSpecified;
            }
            set {
                this.enableRemoveTMGroupMembershipFieldSpecified = value;
                RaisePropertyChanged("enableRemoveTMGroupMembershipSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool enableRestrictAccessLookupRecords {
            get {
                return this.enableRestrictAccessLookupRecordsField;
            }
            set {
                this.enableRestrictAccessLookupRecordsField = value;
                RaisePropertyChanged("enableRestrictAccessLookupRecords");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableRestrictAccessLookupRecordsSpecified {
            get {
                return this.enableRestrictAccessLookupRecordsFieldSpecified;
            }
            set {
                this.enableRestrictAccessLookupRecordsFieldSpecified = value;
                RaisePropertyChanged("enableRestrictAccessLookupRecordsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public bool enableSecureGuestAccess {
            get {
                return this.enableSecureGuestAccessField;
            }
            set {
                this.enableSecureGuestAccessField = value;
                RaisePropertyChanged("enableSecureGuestAccess");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSecureGuestAccessSpecified {
            get {
                return this.enableSecureGuestAccessFieldSpecified;
            }
            set {
                this.enableSecureGuestAccessFieldSpecified = value;
                RaisePropertyChanged("enableSecureGuestAccessSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool enableStandardReportVisibility {
            get {
                return this.enableStandardReportVisibilityField;
            }
            set {
                this.enableStandardReportVisibilityField = value;
                RaisePropertyChanged("enableStandardReportVisibility");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableStandardReportVisibilitySpecified {
            get {
                return this.enableStandardReportVisibilityFieldSpecified;
            }
            set {
                this.enableStandardReportVisibilityFieldSpecified = value;
                RaisePropertyChanged("enableStandardReportVisibilitySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool enableTerritoryForecastManager {
            get {
                return this.enableTerritoryForecastManagerField;
            }
            set {
                this.enableTerritoryForecastManagerField = value;
                RaisePropertyChanged("enableTerritoryForecastManager");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableTerritoryForecastManagerSpecified {
            get {
                return this.enableTerritoryForecastManagerFieldSpecified;
            }
            set {
                this.enableTerritoryForecastManagerFieldSpecified = value;
                RaisePropertyChanged("enableTerritoryForecastManagerSpecified");
            }
        }
    }
}
