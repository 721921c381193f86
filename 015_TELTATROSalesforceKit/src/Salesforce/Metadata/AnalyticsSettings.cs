namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class AnalyticsSettings : Metadata {
        
        private bool alwaysGenPreviewsField;
        
        private bool alwaysGenPreviewsFieldSpecified;
        
        private bool analyticsAdoptionMetadataField;
        
        private bool analyticsAdoptionMetadataFieldSpecified;
        
        private bool canAccessAnalyticsViaAPIField;
        
        private bool canAccessAnalyticsViaAPIFieldSpecified;
        
        private bool canAnnotateDashboardsField;
        
        private bool canAnnotateDashboardsFieldSpecified;
        
        private bool canEnableLiveMetricsField;
        
        private bool canEnableLiveMetricsFieldSpecified;
        
        private bool canEnableSavedViewField;
        
        private bool canEnableSavedViewFieldSpecified;
        
        private bool canExploreDataConversationallyField;
        
        private bool canExploreDataConversationallyFieldSpecified;
        
        private bool canShareAppsWithCommunitiesField;
        
        private bool canShareAppsWithCommunitiesFieldSpecified;
        
        private bool canSubscribeDashboardWidgetsField;
        
        private bool canSubscribeDashboardWidgetsFieldSpecified;
        
        private bool canViewThumbnailAssetsField;
        
        private bool canViewThumbnailAssetsFieldSpecified;
        
        private bool enableAnalyticsEncryptionField;
        
        private bool enableAnalyticsEncryptionFieldSpecified;
        
        private bool enableAnalyticsSharingEnableField;
        
        private bool enableAnalyticsSharingEnableFieldSpecified;
        
        private bool enableAutoCompleteComboField;
        
        private bool enableAutoCompleteComboFieldSpecified;
        
        private bool enableC360GlobalProfileDataField;
        
        private bool enableC360GlobalProfileDataFieldSpecified;
        
        private bool enableDashboardComponentSnapshotField;
        
        private bool enableDashboardComponentSnapshotFieldSpecified;
        
        private bool enableDashboardFlexiTableField;
        
        private bool enableDashboardFlexiTableFieldSpecified;
        
        private bool enableDashboardToPDFEnableField;
        
        private bool enableDashboardToPDFEnableFieldSpecified;
        
        private bool enableDataBlendingField;
        
        private bool enableDataBlendingFieldSpecified;
        
        private bool enableEmailReportsToPortalUsersField;
        
        private bool enableEmailReportsToPortalUsersFieldSpecified;
        
        private bool enableFirebirdEditorField;
        
        private bool enableFirebirdEditorFieldSpecified;
        
        private bool enableFloatingReportHeadersField;
        
        private bool enableFloatingReportHeadersFieldSpecified;
        
        private bool enableInsightsField;
        
        private bool enableInsightsFieldSpecified;
        
        private bool enableLightningReportBuilderField;
        
        private bool enableLightningReportBuilderFieldSpecified;
        
        private bool enableLotusNotesImagesField;
        
        private bool enableLotusNotesImagesFieldSpecified;
        
        private bool enableMassEnableReportBuilderField;
        
        private bool enableMassEnableReportBuilderFieldSpecified;
        
        private bool enableNewChartsEngineField;
        
        private bool enableNewChartsEngineFieldSpecified;
        
        private bool enableNullDimensionField;
        
        private bool enableNullDimensionFieldSpecified;
        
        private bool enablePowerInsightsField;
        
        private bool enablePowerInsightsFieldSpecified;
        
        private bool enableQueryLiveConnectorsField;
        
        private bool enableQueryLiveConnectorsFieldSpecified;
        
        private bool enableRemoveFooterForRepDisplayField;
        
        private bool enableRemoveFooterForRepDisplayFieldSpecified;
        
        private bool enableRemoveFooterFromRepExpField;
        
        private bool enableRemoveFooterFromRepExpFieldSpecified;
        
        private bool enableReportNotificationsEnableField;
        
        private bool enableReportNotificationsEnableFieldSpecified;
        
        private bool enableS1AnalyticsEclairEnableField;
        
        private bool enableS1AnalyticsEclairEnableFieldSpecified;
        
        private bool enableSFXJoinedReportsEnableField;
        
        private bool enableSFXJoinedReportsEnableFieldSpecified;
        
        private bool enableSmartDataDiscoveryField;
        
        private bool enableSmartDataDiscoveryFieldSpecified;
        
        private bool enableUseOldChartsLookAndFeelField;
        
        private bool enableUseOldChartsLookAndFeelFieldSpecified;
        
        private bool enableWaveRecordNavigationField;
        
        private bool enableWaveRecordNavigationFieldSpecified;
        
        private bool enableWaveReplicationField;
        
        private bool enableWaveReplicationFieldSpecified;
        
        private bool enableWaveSharingInheritanceField;
        
        private bool enableWaveSharingInheritanceFieldSpecified;
        
        private bool enableWaveTemplateField;
        
        private bool enableWaveTemplateFieldSpecified;
        
        private bool enableWaveTrendedDatasetCleanupField;
        
        private bool enableWaveTrendedDatasetCleanupFieldSpecified;
        
        private bool inheritSharingForNonOpptyObjectsField;
        
        private bool inheritSharingForNonOpptyObjectsFieldSpecified;
        
        private bool inheritSharingForOpptyObjectField;
        
        private bool inheritSharingForOpptyObjectFieldSpecified;
        
        private bool replaceBlankMeasuresWithNullsField;
        
        private bool replaceBlankMeasuresWithNullsFieldSpecified;
        
        private bool turnOnTimeZonesField;
        
        private bool turnOnTimeZonesFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool alwaysGenPreviews {
            get {
                return this.alwaysGenPreviewsField;
            }
            set {
                this.alwaysGenPreviewsField = value;
                this.RaisePropertyChanged("alwaysGenPreviews");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alwaysGenPreviewsSpecified {
            get {
                return this.alwaysGenPreviewsFieldSpecified;
            }
            set {
                this.alwaysGenPreviewsFieldSpecified = value;
                this.RaisePropertyChanged("alwaysGenPreviewsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool analyticsAdoptionMetadata {
            get {
                return this.analyticsAdoptionMetadataField;
            }
            set {
                this.analyticsAdoptionMetadataField = value;
                this.RaisePropertyChanged("analyticsAdoptionMetadata");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool analyticsAdoptionMetadataSpecified {
            get {
                return this.analyticsAdoptionMetadataFieldSpecified;
            }
            set {
                this.analyticsAdoptionMetadataFieldSpecified = value;
                this.RaisePropertyChanged("analyticsAdoptionMetadataSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool canAccessAnalyticsViaAPI {
            get {
                return this.canAccessAnalyticsViaAPIField;
            }
            set {
                this.canAccessAnalyticsViaAPIField = value;
                this.RaisePropertyChanged("canAccessAnalyticsViaAPI");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canAccessAnalyticsViaAPISpecified {
            get {
                return this.canAccessAnalyticsViaAPIFieldSpecified;
            }
            set {
                this.canAccessAnalyticsViaAPIFieldSpecified = value;
                this.RaisePropertyChanged("canAccessAnalyticsViaAPISpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool canAnnotateDashboards {
            get {
                return this.canAnnotateDashboardsField;
            }
            set {
                this.canAnnotateDashboardsField = value;
                this.RaisePropertyChanged("canAnnotateDashboards");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canAnnotateDashboardsSpecified {
            get {
                return this.canAnnotateDashboardsFieldSpecified;
            }
            set {
                this.canAnnotateDashboardsFieldSpecified = value;
                this.RaisePropertyChanged("canAnnotateDashboardsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool canEnableLiveMetrics {
            get {
                return this.canEnableLiveMetricsField;
            }
            set {
                this.canEnableLiveMetricsField = value;
                this.RaisePropertyChanged("canEnableLiveMetrics");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canEnableLiveMetricsSpecified {
            get {
                return this.canEnableLiveMetricsFieldSpecified;
            }
            set {
                this.canEnableLiveMetricsFieldSpecified = value;
                this.RaisePropertyChanged("canEnableLiveMetricsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool canEnableSavedView {
            get {
                return this.canEnableSavedViewField;
            }
            set {
                this.canEnableSavedViewField = value;
                this.RaisePropertyChanged("canEnableSavedView");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canEnableSavedViewSpecified {
            get {
                return this.canEnableSavedViewFieldSpecified;
            }
            set {
                this.canEnableSavedViewFieldSpecified = value;
                this.RaisePropertyChanged("canEnableSavedViewSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool canExploreDataConversationally {
            get {
                return this.canExploreDataConversationallyField;
            }
            set {
                this.canExploreDataConversationallyField = value;
                this.RaisePropertyChanged("canExploreDataConversationally");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canExploreDataConversationallySpecified {
            get {
                return this.canExploreDataConversationallyFieldSpecified;
            }
            set {
                this.canExploreDataConversationallyFieldSpecified = value;
                this.RaisePropertyChanged("canExploreDataConversationallySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool canShareAppsWithCommunities {
            get {
                return this.canShareAppsWithCommunitiesField;
            }
            set {
                this.canShareAppsWithCommunitiesField = value;
                this.RaisePropertyChanged("canShareAppsWithCommunities");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canShareAppsWithCommunitiesSpecified {
            get {
                return this.canShareAppsWithCommunitiesFieldSpecified;
            }
            set {
                this.canShareAppsWithCommunitiesFieldSpecified = value;
                this.RaisePropertyChanged("canShareAppsWithCommunitiesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool canSubscribeDashboardWidgets {
            get {
                return this.canSubscribeDashboardWidgetsField;
            }
            set {
                this.canSubscribeDashboardWidgetsField = value;
                this.RaisePropertyChanged("canSubscribeDashboardWidgets");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canSubscribeDashboardWidgetsSpecified {
            get {
                return this.canSubscribeDashboardWidgetsFieldSpecified;
            }
            set {
                this.canSubscribeDashboardWidgetsFieldSpecified = value;
                this.RaisePropertyChanged("canSubscribeDashboardWidgetsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool canViewThumbnailAssets {
            get {
                return this.canViewThumbnailAssetsField;
            }
            set {
                this.canViewThumbnailAssetsField = value;
                this.RaisePropertyChanged("canViewThumbnailAssets");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canViewThumbnailAssetsSpecified {
            get {
                return this.canViewThumbnailAssetsFieldSpecified;
            }
            set {
                this.canViewThumbnailAssetsFieldSpecified = value;
                this.RaisePropertyChanged("canViewThumbnailAssetsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool enableAnalyticsEncryption {
            get {
                return this.enableAnalyticsEncryptionField;
            }
            set {
                this.enableAnalyticsEncryptionField = value;
                this.RaisePropertyChanged("enableAnalyticsEncryption");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableAnalyticsEncryptionSpecified {
            get {
                return this.enableAnalyticsEncryptionFieldSpecified;
            }
            set {
                this.enableAnalyticsEncryptionFieldSpecified = value;
                this.RaisePropertyChanged("enableAnalyticsEncryptionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public bool enableAnalyticsSharingEnable {
            get {
                return this.enableAnalyticsSharingEnableField;
            }
            set {
                this.enableAnalyticsSharingEnableField = value;
                this.RaisePropertyChanged("enableAnalyticsSharingEnable");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableAnalyticsSharingEnableSpecified {
            get {
                return this.enableAnalyticsSharingEnableFieldSpecified;
            }
            set {
                this.enableAnalyticsSharingEnableFieldSpecified = value;
                this.RaisePropertyChanged("enableAnalyticsSharingEnableSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool enableAutoCompleteCombo {
            get {
                return this.enableAutoCompleteComboField;
            }
            set {
                this.enableAutoCompleteComboField = value;
                this.RaisePropertyChanged("enableAutoCompleteCombo");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableAutoCompleteComboSpecified {
            get {
                return this.enableAutoCompleteComboFieldSpecified;
            }
            set {
                this.enableAutoCompleteComboFieldSpecified = value;
                this.RaisePropertyChanged("enableAutoCompleteComboSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool enableC360GlobalProfileData {
            get {
                return this.enableC360GlobalProfileDataField;
            }
            set {
                this.enableC360GlobalProfileDataField = value;
                this.RaisePropertyChanged("enableC360GlobalProfileData");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableC360GlobalProfileDataSpecified {
            get {
                return this.enableC360GlobalProfileDataFieldSpecified;
            }
            set {
                this.enableC360GlobalProfileDataFieldSpecified = value;
                this.RaisePropertyChanged("enableC360GlobalProfileDataSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public bool enableDashboardComponentSnapshot {
            get {
                return this.enableDashboardComponentSnapshotField;
            }
            set {
                this.enableDashboardComponentSnapshotField = value;
                this.RaisePropertyChanged("enableDashboardComponentSnapshot");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableDashboardComponentSnapshotSpecified {
            get {
                return this.enableDashboardComponentSnapshotFieldSpecified;
            }
            set {
                this.enableDashboardComponentSnapshotFieldSpecified = value;
                this.RaisePropertyChanged("enableDashboardComponentSnapshotSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool enableDashboardFlexiTable {
            get {
                return this.enableDashboardFlexiTableField;
            }
            set {
                this.enableDashboardFlexiTableField = value;
                this.RaisePropertyChanged("enableDashboardFlexiTable");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableDashboardFlexiTableSpecified {
            get {
                return this.enableDashboardFlexiTableFieldSpecified;
            }
            set {
                this.enableDashboardFlexiTableFieldSpecified = value;
                this.RaisePropertyChanged("enableDashboardFlexiTableSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public bool enableDashboardToPDFEnable {
            get {
                return this.enableDashboardToPDFEnableField;
            }
            set {
                this.enableDashboardToPDFEnableField = value;
                this.RaisePropertyChanged("enableDashboardToPDFEnable");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableDashboardToPDFEnableSpecified {
            get {
                return this.enableDashboardToPDFEnableFieldSpecified;
            }
            set {
                this.enableDashboardToPDFEnableFieldSpecified = value;
                this.RaisePropertyChanged("enableDashboardToPDFEnableSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool enableDataBlending {
            get {
                return this.enableDataBlendingField;
            }
            set {
                this.enableDataBlendingField = value;
                this.RaisePropertyChanged("enableDataBlending");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableDataBlendingSpecified {
            get {
                return this.enableDataBlendingFieldSpecified;
            }
            set {
                this.enableDataBlendingFieldSpecified = value;
                this.RaisePropertyChanged("enableDataBlendingSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool enableEmailReportsToPortalUsers {
            get {
                return this.enableEmailReportsToPortalUsersField;
            }
            set {
                this.enableEmailReportsToPortalUsersField = value;
                this.RaisePropertyChanged("enableEmailReportsToPortalUsers");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableEmailReportsToPortalUsersSpecified {
            get {
                return this.enableEmailReportsToPortalUsersFieldSpecified;
            }
            set {
                this.enableEmailReportsToPortalUsersFieldSpecified = value;
                this.RaisePropertyChanged("enableEmailReportsToPortalUsersSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool enableFirebirdEditor {
            get {
                return this.enableFirebirdEditorField;
            }
            set {
                this.enableFirebirdEditorField = value;
                this.RaisePropertyChanged("enableFirebirdEditor");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableFirebirdEditorSpecified {
            get {
                return this.enableFirebirdEditorFieldSpecified;
            }
            set {
                this.enableFirebirdEditorFieldSpecified = value;
                this.RaisePropertyChanged("enableFirebirdEditorSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public bool enableFloatingReportHeaders {
            get {
                return this.enableFloatingReportHeadersField;
            }
            set {
                this.enableFloatingReportHeadersField = value;
                this.RaisePropertyChanged("enableFloatingReportHeaders");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableFloatingReportHeadersSpecified {
            get {
                return this.enableFloatingReportHeadersFieldSpecified;
            }
            set {
                this.enableFloatingReportHeadersFieldSpecified = value;
                this.RaisePropertyChanged("enableFloatingReportHeadersSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public bool enableInsights {
            get {
                return this.enableInsightsField;
            }
            set {
                this.enableInsightsField = value;
                this.RaisePropertyChanged("enableInsights");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableInsightsSpecified {
            get {
                return this.enableInsightsFieldSpecified;
            }
            set {
                this.enableInsightsFieldSpecified = value;
                this.RaisePropertyChanged("enableInsightsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public bool enableLightningReportBuilder {
            get {
                return this.enableLightningReportBuilderField;
            }
            set {
                this.enableLightningReportBuilderField = value;
                this.RaisePropertyChanged("enableLightningReportBuilder");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLightningReportBuilderSpecified {
            get {
                return this.enableLightningReportBuilderFieldSpecified;
            }
            set {
                this.enableLightningReportBuilderFieldSpecified = value;
                this.RaisePropertyChanged("enableLightningReportBuilderSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public bool enableLotusNotesImages {
            get {
                return this.enableLotusNotesImagesField;
            }
            set {
                this.enableLotusNotesImagesField = value;
                this.RaisePropertyChanged("enableLotusNotesImages");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLotusNotesImagesSpecified {
            get {
                return this.enableLotusNotesImagesFieldSpecified;
            }
            set {
                this.enableLotusNotesImagesFieldSpecified = value;
                this.RaisePropertyChanged("enableLotusNotesImagesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public bool enableMassEnableReportBuilder {
            get {
                return this.enableMassEnableReportBuilderField;
            }
            set {
                this.enableMassEnableReportBuilderField = value;
                this.RaisePropertyChanged("enableMassEnableReportBuilder");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableMassEnableReportBuilderSpecified {
            get {
                return this.enableMassEnableReportBuilderFieldSpecified;
            }
            set {
                this.enableMassEnableReportBuilderFieldSpecified = value;
                this.RaisePropertyChanged("enableMassEnableReportBuilderSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public bool enableNewChartsEngine {
            get {
                return this.enableNewChartsEngineField;
            }
            set {
                this.enableNewChartsEngineField = value;
                this.RaisePropertyChanged("enableNewChartsEngine");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableNewChartsEngineSpecified {
            get {
                return this.enableNewChartsEngineFieldSpecified;
            }
            set {
                this.enableNewChartsEngineFieldSpecified = value;
                this.RaisePropertyChanged("enableNewChartsEngineSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public bool enableNullDimension {
            get {
                return this.enableNullDimensionField;
            }
            set {
                this.enableNullDimensionField = value;
                this.RaisePropertyChanged("enableNullDimension");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableNullDimensionSpecified {
            get {
                return this.enableNullDimensionFieldSpecified;
            }
            set {
                this.enableNullDimensionFieldSpecified = value;
                this.RaisePropertyChanged("enableNullDimensionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public bool enablePowerInsights {
            get {
                return this.enablePowerInsightsField;
            }
            set {
                this.enablePowerInsightsField = value;
                this.RaisePropertyChanged("enablePowerInsights");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enablePowerInsightsSpecified {
            get {
                return this.enablePowerInsightsFieldSpecified;
            }
            set {
                this.enablePowerInsightsFieldSpecified = value;
                this.RaisePropertyChanged("enablePowerInsightsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public bool enableQueryLiveConnectors {
            get {
                return this.enableQueryLiveConnectorsField;
            }
            set {
                this.enableQueryLiveConnectorsField = value;
                this.RaisePropertyChanged("enableQueryLiveConnectors");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableQueryLiveConnectorsSpecified {
            get {
                return this.enableQueryLiveConnectorsFieldSpecified;
            }
            set {
                this.enableQueryLiveConnectorsFieldSpecified = value;
                this.RaisePropertyChanged("enableQueryLiveConnectorsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public bool enableRemoveFooterForRepDisplay {
            get {
                return this.enableRemoveFooterForRepDisplayField;
            }
            set {
                this.enableRemoveFooterForRepDisplayField = value;
                this.RaisePropertyChanged("enableRemoveFooterForRepDisplay");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableRemoveFooterForRepDisplaySpecified {
            get {
                return this.enableRemoveFooterForRepDisplayFieldSpecified;
            }
            set {
                this.enableRemoveFooterForRepDisplayFieldSpecified = value;
                this.RaisePropertyChanged("enableRemoveFooterForRepDisplaySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public bool enableRemoveFooterFromRepExp {
            get {
                return this.enableRemoveFooterFromRepExpField;
            }
            set {
                this.enableRemoveFooterFromRepExpField = value;
                this.RaisePropertyChanged("enableRemoveFooterFromRepExp");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableRemoveFooterFromRepExpSpecified {
            get {
                return this.enableRemoveFooterFromRepExpFieldSpecified;
            }
            set {
                this.enableRemoveFooterFromRepExpFieldSpecified = value;
                this.RaisePropertyChanged("enableRemoveFooterFromRepExpSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public bool enableReportNotificationsEnable {
            get {
                return this.enableReportNotificationsEnableField;
            }
            set {
                this.enableReportNotificationsEnableField = value;
                this.RaisePropertyChanged("enableReportNotificationsEnable");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableReportNotificationsEnableSpecified {
            get {
                return this.enableReportNotificationsEnableFieldSpecified;
            }
            set {
                this.enableReportNotificationsEnableFieldSpecified = value;
                this.RaisePropertyChanged("enableReportNotificationsEnableSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public bool enableS1AnalyticsEclairEnable {
            get {
                return this.enableS1AnalyticsEclairEnableField;
            }
            set {
                this.enableS1AnalyticsEclairEnableField = value;
                this.RaisePropertyChanged("enableS1AnalyticsEclairEnable");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableS1AnalyticsEclairEnableSpecified {
            get {
                return this.enableS1AnalyticsEclairEnableFieldSpecified;
            }
            set {
                this.enableS1AnalyticsEclairEnableFieldSpecified = value;
                this.RaisePropertyChanged("enableS1AnalyticsEclairEnableSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public bool enableSFXJoinedReportsEnable {
            get {
                return this.enableSFXJoinedReportsEnableField;
            }
            set {
                this.enableSFXJoinedReportsEnableField = value;
                this.RaisePropertyChanged("enableSFXJoinedReportsEnable");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSFXJoinedReportsEnableSpecified {
            get {
                return this.enableSFXJoinedReportsEnableFieldSpecified;
            }
            set {
                this.enableSFXJoinedReportsEnableFieldSpecified = value;
                this.RaisePropertyChanged("enableSFXJoinedReportsEnableSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public bool enableSmartDataDiscovery {
            get {
                return this.enableSmartDataDiscoveryField;
            }
            set {
                this.enableSmartDataDiscoveryField = value;
                this.RaisePropertyChanged("enableSmartDataDiscovery");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSmartDataDiscoverySpecified {
            get {
                return this.enableSmartDataDiscoveryFieldSpecified;
            }
            set {
                this.enableSmartDataDiscoveryFieldSpecified = value;
                this.RaisePropertyChanged("enableSmartDataDiscoverySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public bool enableUseOldChartsLookAndFeel {
            get {
                return this.enableUseOldChartsLookAndFeelField;
            }
            set {
                this.enableUseOldChartsLookAndFeelField = value;
                this.RaisePropertyChanged("enableUseOldChartsLookAndFeel");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableUseOldChartsLookAndFeelSpecified {
            get {
                return this.enableUseOldChartsLookAndFeelFieldSpecified;
            }
            set {
                this.enableUseOldChartsLookAndFeelFieldSpecified = value;
                this.RaisePropertyChanged("enableUseOldChartsLookAndFeelSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public bool enableWaveRecordNavigation {
            get {
                return this.enableWaveRecordNavigationField;
            }
            set {
                this.enableWaveRecordNavigationField = value;
                this.RaisePropertyChanged("enableWaveRecordNavigation");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableWaveRecordNavigationSpecified {
            get {
                return this.enableWaveRecordNavigationFieldSpecified;
            }
            set {
                this.enableWaveRecordNavigationFieldSpecified = value;
                this.RaisePropertyChanged("enableWaveRecordNavigationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public bool enableWaveReplication {
            get {
                return this.enableWaveReplicationField;
            }
            set {
                this.enableWaveReplicationField = value;
                this.RaisePropertyChanged("enableWaveReplication");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableWaveReplicationSpecified {
            get {
                return this.enableWaveReplicationFieldSpecified;
            }
            set {
                this.enableWaveReplicationFieldSpecified = value;
                this.RaisePropertyChanged("enableWaveReplicationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public bool enableWaveSharingInheritance {
            get {
                return this.enableWaveSharingInheritanceField;
            }
            set {
                this.enableWaveSharingInheritanceField = value;
                this.RaisePropertyChanged("enableWaveSharingInheritance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableWaveSharingInheritanceSpecified {
            get {
                return this.enableWaveSharingInheritanceFieldSpecified;
            }
            set {
                this.enableWaveSharingInheritanceFieldSpecified = value;
                this.RaisePropertyChanged("enableWaveSharingInheritanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public bool enableWaveTemplate {
            get {
                return this.enableWaveTemplateField;
            }
            set {
                this.enableWaveTemplateField = value;
                this.RaisePropertyChanged("enableWaveTemplate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableWaveTemplateSpecified {
            get {
                return this.enableWaveTemplateFieldSpecified;
            }
            set {
                this.enableWaveTemplateFieldSpecified = value;
                this.RaisePropertyChanged("enableWaveTemplateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public bool enableWaveTrendedDatasetCleanup {
            get {
                return this.enableWaveTrendedDatasetCleanupField;
            }
            set {
                this.enableWaveTrendedDatasetCleanupField = value;
                this.RaisePropertyChanged("enableWaveTrendedDatasetCleanup");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableWaveTrendedDatasetCleanupSpecified {
            get {
                return this.enableWaveTrendedDatasetCleanupFieldSpecified;
            }
            set {
                this.enableWaveTrendedDatasetCleanupFieldSpecified = value;
                this.RaisePropertyChanged("enableWaveTrendedDatasetCleanupSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public bool inheritSharingForNonOpptyObjects {
            get {
                return this.inheritSharingForNonOpptyObjectsField;
            }
            set {
                this.inheritSharingForNonOpptyObjectsField = value;
                this.RaisePropertyChanged("inheritSharingForNonOpptyObjects");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool inheritSharingForNonOpptyObjectsSpecified {
            get {
                return this.inheritSharingForNonOpptyObjectsFieldSpecified;
            }
            set {
                this.inheritSharingForNonOpptyObjectsFieldSpecified = value;
                this.RaisePropertyChanged("inheritSharingForNonOpptyObjectsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public bool inheritSharingForOpptyObject {
            get {
                return this.inheritSharingForOpptyObjectField;
            }
            set {
                this.inheritSharingForOpptyObjectField = value;
                this.RaisePropertyChanged("inheritSharingForOpptyObject");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool inheritSharingForOpptyObjectSpecified {
            get {
                return this.inheritSharingForOpptyObjectFieldSpecified;
            }
            set {
                this.inheritSharingForOpptyObjectFieldSpecified = value;
                this.RaisePropertyChanged("inheritSharingForOpptyObjectSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public bool replaceBlankMeasuresWithNulls {
            get {
                return this.replaceBlankMeasuresWithNullsField;
            }
            set {
                this.replaceBlankMeasuresWithNullsField = value;
                this.RaisePropertyChanged("replaceBlankMeasuresWithNulls");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool replaceBlankMeasuresWithNullsSpecified {
            get {
                return this.replaceBlankMeasuresWithNullsFieldSpecified;
            }
            set {
                this.replaceBlankMeasuresWithNullsFieldSpecified = value;
                this.RaisePropertyChanged("replaceBlankMeasuresWithNullsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public bool turnOnTimeZones {
            get {
                return this.turnOnTimeZonesField;
            }
            set {
                this.turnOnTimeZonesField = value;
                this.RaisePropertyChanged("turnOnTimeZones");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool turnOnTimeZonesSpecified {
            get {
                return this.turnOnTimeZonesFieldSpecified;
            }
            set {
                this.turnOnTimeZonesFieldSpecified = value;
                this.RaisePropertyChanged("turnOnTimeZonesSpecified");
            }
        }
    }
}
