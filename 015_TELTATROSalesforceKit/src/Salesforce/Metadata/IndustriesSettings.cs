namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class IndustriesSettings : Metadata
    {

        private bool allowMultipleProducersToWorkOnSamePolicyField;

        private bool allowMultipleProducersToWorkOnSamePolicyFieldSpecified;

        private bool enableAccessToMasterListOfCoverageTypesField;

        private bool enableAccessToMasterListOfCoverageTypesFieldSpecified;

        private bool enableBlockResourceAvailabilityOrgPrefField;

        private bool enableBlockResourceAvailabilityOrgPrefFieldSpecified;

        private bool enableEinsteinVisitsField;

        private bool enableEinsteinVisitsFieldSpecified;

        private bool enableEventManagementOrgPrefField;

        private bool enableEventManagementOrgPrefFieldSpecified;

        private bool enableFSCInsuranceReportField;

        private bool enableFSCInsuranceReportFieldSpecified;

        private bool enableHCReferralScoringField;

        private bool enableHCReferralScoringFieldSpecified;

        private bool enableIndLoyaltyEnabledField;

        private bool enableIndLoyaltyEnabledFieldSpecified;

        private bool enableManyToManyRelationshipsField;

        private bool enableManyToManyRelationshipsFieldSpecified;

        private bool enableMedicalDeviceEnabledField;

        private bool enableMedicalDeviceEnabledFieldSpecified;

        private bool enableMortgageRlaTotalsOrgPrefField;

        private bool enableMortgageRlaTotalsOrgPrefFieldSpecified;

        private bool enableMultiResourceOrgPrefField;

        private bool enableMultiResourceOrgPrefFieldSpecified;

        private bool enableMultipleCareProgramEnrolleeOrgPrefField;

        private bool enableMultipleCareProgramEnrolleeOrgPrefFieldSpecified;

        private bool enableObjectDetectionField;

        private bool enableObjectDetectionFieldSpecified;

        private bool enableOverbookingOrgPrefField;

        private bool enableOverbookingOrgPrefFieldSpecified;

        private bool enableProviderSearchSyncOrgPrefField;

        private bool enableProviderSearchSyncOrgPrefFieldSpecified;

        private bool enableReferralScoringField;

        private bool enableReferralScoringFieldSpecified;

        private bool enableSentimentAnalysisField;

        private bool enableSentimentAnalysisFieldSpecified;

        private bool enableVisitInventoryEnabledField;

        private bool enableVisitInventoryEnabledFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool allowMultipleProducersToWorkOnSamePolicy
        {
            get
            {
                return this.allowMultipleProducersToWorkOnSamePolicyField;
            }
            set
            {
                this.allowMultipleProducersToWorkOnSamePolicyField = value;
                this.RaisePropertyChanged("allowMultipleProducersToWorkOnSamePolicy");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowMultipleProducersToWorkOnSamePolicySpecified
        {
            get
            {
                return this.allowMultipleProducersToWorkOnSamePolicyFieldSpecified;
            }
            set
            {
                this.allowMultipleProducersToWorkOnSamePolicyFieldSpecified = value;
                this.RaisePropertyChanged("allowMultipleProducersToWorkOnSamePolicySpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public bool enableAccessToMasterListOfCoverageTypes
        {
            get
            {
                return this.enableAccessToMasterListOfCoverageTypesField;
            }
            set
            {
                this.enableAccessToMasterListOfCoverageTypesField = value;
                this.RaisePropertyChanged("enableAccessToMasterListOfCoverageTypes");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableAccessToMasterListOfCoverageTypesSpecified
        {
            get
            {
                return this.enableAccessToMasterListOfCoverageTypesFieldSpecified;
            }
            set
            {
                this.enableAccessToMasterListOfCoverageTypesFieldSpecified = value;
                this.RaisePropertyChanged("enableAccessToMasterListOfCoverageTypesSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public bool enableBlockResourceAvailabilityOrgPref
        {
            get
            {
                return this.enableBlockResourceAvailabilityOrgPrefField;
            }
            set
            {
                this.enableBlockResourceAvailabilityOrgPrefField = value;
                this.RaisePropertyChanged("enableBlockResourceAvailabilityOrgPref");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableBlockResourceAvailabilityOrgPrefSpecified
        {
            get
            {
                return this.enableBlockResourceAvailabilityOrgPrefFieldSpecified;
            }
            set
            {
                this.enableBlockResourceAvailabilityOrgPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableBlockResourceAvailabilityOrgPrefSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public bool enableEinsteinVisits
        {
            get
            {
                return this.enableEinsteinVisitsField;
            }
            set
            {
                this.enableEinsteinVisitsField = value;
                this.RaisePropertyChanged("enableEinsteinVisits");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableEinsteinVisitsSpecified
        {
            get
            {
                return this.enableEinsteinVisitsFieldSpecified;
            }
            set
            {
                this.enableEinsteinVisitsFieldSpecified = value;
                this.RaisePropertyChanged("enableEinsteinVisitsSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public bool enableEventManagementOrgPref
        {
            get
            {
                return this.enableEventManagementOrgPrefField;
            }
            set
            {
                this.enableEventManagementOrgPrefField = value;
                this.RaisePropertyChanged("enableEventManagementOrgPref");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableEventManagementOrgPrefSpecified
        {
            get
            {
                return this.enableEventManagementOrgPrefFieldSpecified;
            }
            set
            {
                this.enableEventManagementOrgPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableEventManagementOrgPrefSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public bool enableFSCInsuranceReport
        {
            get
            {
                return this.enableFSCInsuranceReportField;
            }
            set
            {
                this.enableFSCInsuranceReportField = value;
                this.RaisePropertyChanged("enableFSCInsuranceReport");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableFSCInsuranceReportSpecified
        {
            get
            {
                return this.enableFSCInsuranceReportFieldSpecified;
            }
            set
            {
                this.enableFSCInsuranceReportFieldSpecified = value;
                this.RaisePropertyChanged("enableFSCInsuranceReportSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public bool enableHCReferralScoring
        {
            get
            {
                return this.enableHCReferralScoringField;
            }
            set
            {
                this.enableHCReferralScoringField = value;
                this.RaisePropertyChanged("enableHCReferralScoring");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableHCReferralScoringSpecified
        {
            get
            {
                return this.enableHCReferralScoringFieldSpecified;
            }
            set
            {
                this.enableHCReferralScoringFieldSpecified = value;
                this.RaisePropertyChanged("enableHCReferralScoringSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public bool enableIndLoyaltyEnabled
        {
            get
            {
                return this.enableIndLoyaltyEnabledField;
            }
            set
            {
                this.enableIndLoyaltyEnabledField = value;
                this.RaisePropertyChanged("enableIndLoyaltyEnabled");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIndLoyaltyEnabledSpecified
        {
            get
            {
                return this.enableIndLoyaltyEnabledFieldSpecified;
            }
            set
            {
                this.enableIndLoyaltyEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableIndLoyaltyEnabledSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public bool enableManyToManyRelationships
        {
            get
            {
                return this.enableManyToManyRelationshipsField;
            }
            set
            {
                this.enableManyToManyRelationshipsField = value;
                this.RaisePropertyChanged("enableManyToManyRelationships");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableManyToManyRelationshipsSpecified
        {
            get
            {
                return this.enableManyToManyRelationshipsFieldSpecified;
            }
            set
            {
                this.enableManyToManyRelationshipsFieldSpecified = value;
                this.RaisePropertyChanged("enableManyToManyRelationshipsSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public bool enableMedicalDeviceEnabled
        {
            get
            {
                return this.enableMedicalDeviceEnabledField;
            }
            set
            {
                this.enableMedicalDeviceEnabledField = value;
                this.RaisePropertyChanged("enableMedicalDeviceEnabled");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableMedicalDeviceEnabledSpecified
        {
            get
            {
                return this.enableMedicalDeviceEnabledFieldSpecified;
            }
            set
            {
                this.enableMedicalDeviceEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableMedicalDeviceEnabledSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public bool enableMortgageRlaTotalsOrgPref
        {
            get
            {
                return this.enableMortgageRlaTotalsOrgPrefField;
            }
            set
            {
                this.enableMortgageRlaTotalsOrgPrefField = value;
                this.RaisePropertyChanged("enableMortgageRlaTotalsOrgPref");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableMortgageRlaTotalsOrgPrefSpecified
        {
            get
            {
                return this.enableMortgageRlaTotalsOrgPrefFieldSpecified;
            }
            set
            {
                this.enableMortgageRlaTotalsOrgPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableMortgageRlaTotalsOrgPrefSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public bool enableMultiResourceOrgPref
        {
            get
            {
                return this.enableMultiResourceOrgPrefField;
            }
            set
            {
                this.enableMultiResourceOrgPrefField = value;
                this.RaisePropertyChanged("enableMultiResourceOrgPref");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableMultiResourceOrgPrefSpecified
        {
            get
            {
                return this.enableMultiResourceOrgPrefFieldSpecified;
            }
            set
            {
                this.enableMultiResourceOrgPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableMultiResourceOrgPrefSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public bool enableMultipleCareProgramEnrolleeOrgPref
        {
            get
            {
                return this.enableMultipleCareProgramEnrolleeOrgPrefField;
            }
            set
            {
                this.enableMultipleCareProgramEnrolleeOrgPrefField = value;
                this.RaisePropertyChanged("enableMultipleCareProgramEnrolleeOrgPref");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableMultipleCareProgramEnrolleeOrgPrefSpecified
        {
            get
            {
                return this.enableMultipleCareProgramEnrolleeOrgPrefFieldSpecified;
            }
            set
            {
                this.enableMultipleCareProgramEnrolleeOrgPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableMultipleCareProgramEnrolleeOrgPrefSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public bool enableObjectDetection
        {
            get
            {
                return this.enableObjectDetectionField;
            }
            set
            {
                this.enableObjectDetectionField = value;
                this.RaisePropertyChanged("enableObjectDetection");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableObjectDetectionSpecified
        {
            get
            {
                return this.enableObjectDetectionFieldSpecified;
            }
            set
            {
                this.enableObjectDetectionFieldSpecified = value;
                this.RaisePropertyChanged("enableObjectDetectionSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        public bool enableOverbookingOrgPref
        {
            get
            {
                return this.enableOverbookingOrgPrefField;
            }
            set
            {
                this.enableOverbookingOrgPrefField = value;
                this.RaisePropertyChanged("enableOverbookingOrgPref");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableOverbookingOrgPrefSpecified
        {
            get
            {
                return this.enableOverbookingOrgPrefFieldSpecified;
            }
            set
            {
                this.enableOverbookingOrgPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableOverbookingOrgPrefSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
        public bool enableProviderSearchSyncOrgPref
        {
            get
            {
                return this.enableProviderSearchSyncOrgPrefField;
            }
            set
            {
                this.enableProviderSearchSyncOrgPrefField = value;
                this.RaisePropertyChanged("enableProviderSearchSyncOrgPref");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableProviderSearchSyncOrgPrefSpecified
        {
            get
            {
                return this.enableProviderSearchSyncOrgPrefFieldSpecified;
            }
            set
            {
                this.enableProviderSearchSyncOrgPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableProviderSearchSyncOrgPrefSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 16)]
        public bool enableReferralScoring
        {
            get
            {
                return this.enableReferralScoringField;
            }
            set
            {
                this.enableReferralScoringField = value;
                this.RaisePropertyChanged("enableReferralScoring");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableReferralScoringSpecified
        {
            get
            {
                return this.enableReferralScoringFieldSpecified;
            }
            set
            {
                this.enableReferralScoringFieldSpecified = value;
                this.RaisePropertyChanged("enableReferralScoringSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 17)]
        public bool enableSentimentAnalysis
        {
            get
            {
                return this.enableSentimentAnalysisField;
            }
            set
            {
                this.enableSentimentAnalysisField = value;
                this.RaisePropertyChanged("enableSentimentAnalysis");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSentimentAnalysisSpecified
        {
            get
            {
                return this.enableSentimentAnalysisFieldSpecified;
            }
            set
            {
                this.enableSentimentAnalysisFieldSpecified = value;
                this.RaisePropertyChanged("enableSentimentAnalysisSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 18)]
        public bool enableVisitInventoryEnabled
        {
            get
            {
                return this.enableVisitInventoryEnabledField;
            }
            set
            {
                this.enableVisitInventoryEnabledField = value;
                this.RaisePropertyChanged("enableVisitInventoryEnabled");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableVisitInventoryEnabledSpecified
        {
            get
            {
                return this.enableVisitInventoryEnabledFieldSpecified;
            }
            set
            {
                this.enableVisitInventoryEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableVisitInventoryEnabledSpecified");
            }
        }
    }
}
