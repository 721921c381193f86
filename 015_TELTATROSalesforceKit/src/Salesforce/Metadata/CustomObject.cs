namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class CustomObject : Metadata {
        
        private ActionOverride[] actionOverridesField;

        private bool allowInChatterGroupsField;

        private bool allowInChatterGroupsFieldSpecified;

        private ArticleTypeTemplate[] articleTypeChannelDisplayField;

        private BusinessProcess[] businessProcessesField;
        
        private string compactLayoutAssignmentField;

        private CompactLayout[] compactLayoutsField;
        
        private string customHelpField;

        private string customHelpPageField;

        private CustomSettingsType customSettingsTypeField;

        private bool customSettingsTypeFieldSpecified;

        private DeploymentStatus deploymentStatusField;

        private bool deploymentStatusFieldSpecified;

        private bool deprecatedField;

        private bool deprecatedFieldSpecified;

        private string descriptionField;

        private bool enableActivitiesField;

        private bool enableActivitiesFieldSpecified;

        private bool enableBulkApiField;

        private bool enableBulkApiFieldSpecified;

        private bool enableDataTranslationField;

        private bool enableDataTranslationFieldSpecified;

        private bool enableDivisionsField;

        private bool enableDivisionsFieldSpecified;

        private bool enableEnhancedLookupField;

        private bool enableEnhancedLookupFieldSpecified;

        private bool enableFeedsField;

        private bool enableFeedsFieldSpecified;

        private bool enableHistoryField;

        private bool enableHistoryFieldSpecified;

        private bool enableLicensingField;

        private bool enableLicensingFieldSpecified;

        private bool enableReportsField;

        private bool enableReportsFieldSpecified;

        private bool enableSearchField;

        private bool enableSearchFieldSpecified;

        private bool enableSharingField;

        private bool enableSharingFieldSpecified;

        private bool enableStreamingApiField;

        private bool enableStreamingApiFieldSpecified;

        private PlatformEventType eventTypeField;

        private bool eventTypeFieldSpecified;

        private string externalDataSourceField;

        private string externalNameField;

        private string externalRepositoryField;

        private SharingModel externalSharingModelField;

        private bool externalSharingModelFieldSpecified;

        private FieldSet[] fieldSetsField;

        private CustomField[] fieldsField;

        private Gender genderField;

        private bool genderFieldSpecified;

        private HistoryRetentionPolicy historyRetentionPolicyField;

        private bool householdField;

        private bool householdFieldSpecified;

        private Index[] indexesField;

        private string labelField;

        private ListView[] listViewsField;

        private CustomField nameFieldField;

        private string pluralLabelField;

        private ProfileSearchLayouts[] profileSearchLayoutsField;

        private PlatformEventPublishBehavior publishBehaviorField;

        private bool publishBehaviorFieldSpecified;

        private bool recordTypeTrackFeedHistoryField;

        private bool recordTypeTrackFeedHistoryFieldSpecified;

        private bool recordTypeTrackHistoryField;

        private bool recordTypeTrackHistoryFieldSpecified;

        private RecordType[] recordTypesField;

        private SearchLayouts searchLayoutsField;

        private SharingModel sharingModelField;

        private bool sharingModelFieldSpecified;

        private SharingReason[] sharingReasonsField;

        private SharingRecalculation[] sharingRecalculationsField;

        private StartsWith startsWithField;

        private bool startsWithFieldSpecified;

        private ValidationRule[] validationRulesField;

        private SetupObjectVisibility visibilityField;

        private bool visibilityFieldSpecified;

        private WebLink[] webLinksField;
        
        [System.Xml.Serialization.XmlElementAttribute("actionOverrides", Order=0)]
        public ActionOverride[] actionOverrides {
            get {
                return this.actionOverridesField;
            }
            set {
                this.actionOverridesField = value;
                this.RaisePropertyChanged("actionOverrides");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool allowInChatterGroups {
            get {
                return this.allowInChatterGroupsField;
            }
            set {
                this.allowInChatterGroupsField = value;
                this.RaisePropertyChanged("allowInChatterGroups");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowInChatterGroupsSpecified {
            get {
                return this.allowInChatterGroupsFieldSpecified;
            }
            set {
                this.allowInChatterGroupsFieldSpecified = value;
                this.RaisePropertyChanged("allowInChatterGroupsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("articleTypeTemplates", IsNullable=false)]
        public ArticleTypeTemplate[] articleTypeChannelDisplay {
            get {
                return this.articleTypeChannelDisplayField;
            }
            set {
                this.articleTypeChannelDisplayField = value;
                this.RaisePropertyChanged("articleTypeChannelDisplay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("businessProcesses", Order=3)]
        public BusinessProcess[] businessProcesses {
            get {
                return this.businessProcessesField;
            }
            set {
                this.businessProcessesField = value;
                this.RaisePropertyChanged("businessProcesses");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string compactLayoutAssignment {
            get {
                return this.compactLayoutAssignmentField;
            }
            set {
                this.compactLayoutAssignmentField = value;
                this.RaisePropertyChanged("compactLayoutAssignment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("compactLayouts", Order=5)]
        public CompactLayout[] compactLayouts {
            get {
                return this.compactLayoutsField;
            }
            set {
                this.compactLayoutsField = value;
                this.RaisePropertyChanged("compactLayouts");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string customHelp {
            get {
                return this.customHelpField;
            }
            set {
                this.customHelpField = value;
                this.RaisePropertyChanged("customHelp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string customHelpPage {
            get {
                return this.customHelpPageField;
            }
            set {
                this.customHelpPageField = value;
                this.RaisePropertyChanged("customHelpPage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public CustomSettingsType customSettingsType {
            get {
                return this.customSettingsTypeField;
            }
            set {
                this.customSettingsTypeField = value;
                this.RaisePropertyChanged("customSettingsType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool customSettingsTypeSpecified {
            get {
                return this.customSettingsTypeFieldSpecified;
            }
            set {
                this.customSettingsTypeFieldSpecified = value;
                this.RaisePropertyChanged("customSettingsTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public DeploymentStatus deploymentStatus {
            get {
                return this.deploymentStatusField;
            }
            set {
                this.deploymentStatusField = value;
                this.RaisePropertyChanged("deploymentStatus");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deploymentStatusSpecified {
            get {
                return this.deploymentStatusFieldSpecified;
            }
            set {
                this.deploymentStatusFieldSpecified = value;
                this.RaisePropertyChanged("deploymentStatusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool deprecated {
            get {
                return this.deprecatedField;
            }
            set {
                this.deprecatedField = value;
                this.RaisePropertyChanged("deprecated");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deprecatedSpecified {
            get {
                return this.deprecatedFieldSpecified;
            }
            set {
                this.deprecatedFieldSpecified = value;
                this.RaisePropertyChanged("deprecatedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool enableActivities {
            get {
                return this.enableActivitiesField;
            }
            set {
                this.enableActivitiesField = value;
                this.RaisePropertyChanged("enableActivities");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableActivitiesSpecified {
            get {
                return this.enableActivitiesFieldSpecified;
            }
            set {
                this.enableActivitiesFieldSpecified = value;
                this.RaisePropertyChanged("enableActivitiesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool enableBulkApi {
            get {
                return this.enableBulkApiField;
            }
            set {
                this.enableBulkApiField = value;
                this.RaisePropertyChanged("enableBulkApi");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableBulkApiSpecified {
            get {
                return this.enableBulkApiFieldSpecified;
            }
            set {
                this.enableBulkApiFieldSpecified = value;
                this.RaisePropertyChanged("enableBulkApiSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public bool enableDataTranslation {
            get {
                return this.enableDataTranslationField;
            }
            set {
                this.enableDataTranslationField = value;
                this.RaisePropertyChanged("enableDataTranslation");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableDataTranslationSpecified {
            get {
                return this.enableDataTranslationFieldSpecified;
            }
            set {
                this.enableDataTranslationFieldSpecified = value;
                this.RaisePropertyChanged("enableDataTranslationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool enableDivisions {
            get {
                return this.enableDivisionsField;
            }
            set {
                this.enableDivisionsField = value;
                this.RaisePropertyChanged("enableDivisions");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableDivisionsSpecified {
            get {
                return this.enableDivisionsFieldSpecified;
            }
            set {
                this.enableDivisionsFieldSpecified = value;
                this.RaisePropertyChanged("enableDivisionsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public bool enableEnhancedLookup {
            get {
                return this.enableEnhancedLookupField;
            }
            set {
                this.enableEnhancedLookupField = value;
                this.RaisePropertyChanged("enableEnhancedLookup");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableEnhancedLookupSpecified {
            get {
                return this.enableEnhancedLookupFieldSpecified;
            }
            set {
                this.enableEnhancedLookupFieldSpecified = value;
                this.RaisePropertyChanged("enableEnhancedLookupSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool enableFeeds {
            get {
                return this.enableFeedsField;
            }
            set {
                this.enableFeedsField = value;
                this.RaisePropertyChanged("enableFeeds");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableFeedsSpecified {
            get {
                return this.enableFeedsFieldSpecified;
            }
            set {
                this.enableFeedsFieldSpecified = value;
                this.RaisePropertyChanged("enableFeedsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool enableHistory {
            get {
                return this.enableHistoryField;
            }
            set {
                this.enableHistoryField = value;
                this.RaisePropertyChanged("enableHistory");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableHistorySpecified {
            get {
                return this.enableHistoryFieldSpecified;
            }
            set {
                this.enableHistoryFieldSpecified = value;
                this.RaisePropertyChanged("enableHistorySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool enableLicensing {
            get {
                return this.enableLicensingField;
            }
            set {
                this.enableLicensingField = value;
                this.RaisePropertyChanged("enableLicensing");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLicensingSpecified {
            get {
                return this.enableLicensingFieldSpecified;
            }
            set {
                this.enableLicensingFieldSpecified = value;
                this.RaisePropertyChanged("enableLicensingSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public bool enableReports {
            get {
                return this.enableReportsField;
            }
            set {
                this.enableReportsField = value;
                this.RaisePropertyChanged("enableReports");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableReportsSpecified {
            get {
                return this.enableReportsFieldSpecified;
            }
            set {
                this.enableReportsFieldSpecified = value;
                this.RaisePropertyChanged("enableReportsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public bool enableSearch {
            get {
                return this.enableSearchField;
            }
            set {
                this.enableSearchField = value;
                this.RaisePropertyChanged("enableSearch");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSearchSpecified {
            get {
                return this.enableSearchFieldSpecified;
            }
            set {
                this.enableSearchFieldSpecified = value;
                this.RaisePropertyChanged("enableSearchSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public bool enableSharing {
            get {
                return this.enableSharingField;
            }
            set {
                this.enableSharingField = value;
                this.RaisePropertyChanged("enableSharing");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSharingSpecified {
            get {
                return this.enableSharingFieldSpecified;
            }
            set {
                this.enableSharingFieldSpecified = value;
                this.RaisePropertyChanged("enableSharingSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public bool enableStreamingApi {
            get {
                return this.enableStreamingApiField;
            }
            set {
                this.enableStreamingApiField = value;
                this.RaisePropertyChanged("enableStreamingApi");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableStreamingApiSpecified {
            get {
                return this.enableStreamingApiFieldSpecified;
            }
            set {
                this.enableStreamingApiFieldSpecified = value;
                this.RaisePropertyChanged("enableStreamingApiSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public PlatformEventType eventType {
            get {
                return this.eventTypeField;
            }
            set {
                this.eventTypeField = value;
                this.RaisePropertyChanged("eventType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eventTypeSpecified {
            get {
                return this.eventTypeFieldSpecified;
            }
            set {
                this.eventTypeFieldSpecified = value;
                this.RaisePropertyChanged("eventTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string externalDataSource {
            get {
                return this.externalDataSourceField;
            }
            set {
                this.externalDataSourceField = value;
                this.RaisePropertyChanged("externalDataSource");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string externalName {
            get {
                return this.externalNameField;
            }
            set {
                this.externalNameField = value;
                this.RaisePropertyChanged("externalName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string externalRepository {
            get {
                return this.externalRepositoryField;
            }
            set {
                this.externalRepositoryField = value;
                this.RaisePropertyChanged("externalRepository");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public SharingModel externalSharingModel {
            get {
                return this.externalSharingModelField;
            }
            set {
                this.externalSharingModelField = value;
                this.RaisePropertyChanged("externalSharingModel");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool externalSharingModelSpecified {
            get {
                return this.externalSharingModelFieldSpecified;
            }
            set {
                this.externalSharingModelFieldSpecified = value;
                this.RaisePropertyChanged("externalSharingModelSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("fieldSets", Order=29)]
        public FieldSet[] fieldSets {
            get {
                return this.fieldSetsField;
            }
            set {
                this.fieldSetsField = value;
                this.RaisePropertyChanged("fieldSets");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("fields", Order=30)]
        public CustomField[] fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
                this.RaisePropertyChanged("fields");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public Gender gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
                this.RaisePropertyChanged("gender");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool genderSpecified {
            get {
                return this.genderFieldSpecified;
            }
            set {
                this.genderFieldSpecified = value;
                this.RaisePropertyChanged("genderSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public HistoryRetentionPolicy historyRetentionPolicy {
            get {
                return this.historyRetentionPolicyField;
            }
            set {
                this.historyRetentionPolicyField = value;
                this.RaisePropertyChanged("historyRetentionPolicy");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public bool household {
            get {
                return this.householdField;
            }
            set {
                this.householdField = value;
                this.RaisePropertyChanged("household");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool householdSpecified {
            get {
                return this.householdFieldSpecified;
            }
            set {
                this.householdFieldSpecified = value;
                this.RaisePropertyChanged("householdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("indexes", Order=34)]
        public Index[] indexes {
            get {
                return this.indexesField;
            }
            set {
                this.indexesField = value;
                this.RaisePropertyChanged("indexes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("label");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("listViews", Order=36)]
        public ListView[] listViews {
            get {
                return this.listViewsField;
            }
            set {
                this.listViewsField = value;
                this.RaisePropertyChanged("listViews");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public CustomField nameField {
            get {
                return this.nameFieldField;
            }
            set {
                this.nameFieldField = value;
                this.RaisePropertyChanged("nameField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string pluralLabel {
            get {
                return this.pluralLabelField;
            }
            set {
                this.pluralLabelField = value;
                this.RaisePropertyChanged("pluralLabel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("profileSearchLayouts", Order=39)]
        public ProfileSearchLayouts[] profileSearchLayouts {
            get {
                return this.profileSearchLayoutsField;
            }
            set {
                this.profileSearchLayoutsField = value;
                this.RaisePropertyChanged("profileSearchLayouts");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public PlatformEventPublishBehavior publishBehavior {
            get {
                return this.publishBehaviorField;
            }
            set {
                this.publishBehaviorField = value;
                this.RaisePropertyChanged("publishBehavior");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool publishBehaviorSpecified {
            get {
                return this.publishBehaviorFieldSpecified;
            }
            set {
                this.publishBehaviorFieldSpecified = value;
                this.RaisePropertyChanged("publishBehaviorSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public bool recordTypeTrackFeedHistory {
            get {
                return this.recordTypeTrackFeedHistoryField;
            }
            set {
                this.recordTypeTrackFeedHistoryField = value;
                this.RaisePropertyChanged("recordTypeTrackFeedHistory");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recordTypeTrackFeedHistorySpecified {
            get {
                return this.recordTypeTrackFeedHistoryFieldSpecified;
            }
            set {
                this.recordTypeTrackFeedHistoryFieldSpecified = value;
                this.RaisePropertyChanged("recordTypeTrackFeedHistorySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public bool recordTypeTrackHistory {
            get {
                return this.recordTypeTrackHistoryField;
            }
            set {
                this.recordTypeTrackHistoryField = value;
                this.RaisePropertyChanged("recordTypeTrackHistory");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recordTypeTrackHistorySpecified {
            get {
                return this.recordTypeTrackHistoryFieldSpecified;
            }
            set {
                this.recordTypeTrackHistoryFieldSpecified = value;
                this.RaisePropertyChanged("recordTypeTrackHistorySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recordTypes", Order=43)]
        public RecordType[] recordTypes {
            get {
                return this.recordTypesField;
            }
            set {
                this.recordTypesField = value;
                this.RaisePropertyChanged("recordTypes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public SearchLayouts searchLayouts {
            get {
                return this.searchLayoutsField;
            }
            set {
                this.searchLayoutsField = value;
                this.RaisePropertyChanged("searchLayouts");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public SharingModel sharingModel {
            get {
                return this.sharingModelField;
            }
            set {
                this.sharingModelField = value;
                this.RaisePropertyChanged("sharingModel");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sharingModelSpecified {
            get {
                return this.sharingModelFieldSpecified;
            }
            set {
                this.sharingModelFieldSpecified = value;
                this.RaisePropertyChanged("sharingModelSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("sharingReasons", Order=46)]
        public SharingReason[] sharingReasons {
            get {
                return this.sharingReasonsField;
            }
            set {
                this.sharingReasonsField = value;
                this.RaisePropertyChanged("sharingReasons");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("sharingRecalculations", Order=47)]
        public SharingRecalculation[] sharingRecalculations {
            get {
                return this.sharingRecalculationsField;
            }
            set {
                this.sharingRecalculationsField = value;
                this.RaisePropertyChanged("sharingRecalculations");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=48)]
        public StartsWith startsWith {
            get {
                return this.startsWithField;
            }
            set {
                this.startsWithField = value;
                this.RaisePropertyChanged("startsWith");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startsWithSpecified {
            get {
                return this.startsWithFieldSpecified;
            }
            set {
                this.startsWithFieldSpecified = value;
                this.RaisePropertyChanged("startsWithSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("validationRules", Order=49)]
        public ValidationRule[] validationRules {
            get {
                return this.validationRulesField;
            }
            set {
                this.validationRulesField = value;
                this.RaisePropertyChanged("validationRules");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=50)]
        public SetupObjectVisibility visibility {
            get {
                return this.visibilityField;
            }
            set {
                this.visibilityField = value;
                this.RaisePropertyChanged("visibility");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool visibilitySpecified {
            get {
                return this.visibilityFieldSpecified;
            }
            set {
                this.visibilityFieldSpecified = value;
                this.RaisePropertyChanged("visibilitySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("webLinks", Order=51)]
        public WebLink[] webLinks {
            get {
                return this.webLinksField;
            }
            set {
                this.webLinksField = value;
                this.RaisePropertyChanged("webLinks");
            }
        }
    }
}
