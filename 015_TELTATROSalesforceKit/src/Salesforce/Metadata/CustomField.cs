using System.Xml.Serialization;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class CustomField : Metadata {
        private string businessOwnerGroupField;
        private string businessOwnerUserField;
        private string businessStatusField;
        private bool caseSensitiveField;
        private bool caseSensitiveFieldSpecified;
        private string complianceGroupField;
        private string customDataTypeField;
        private string defaultValueField;
        private DeleteConstraint deleteConstraintField;
        private bool deleteConstraintFieldSpecified;
        private bool deprecatedField;
        private bool deprecatedFieldSpecified;
        private string descriptionField;
        private string displayFormatField;
        private EncryptionScheme encryptionSchemeField;
        private bool encryptionSchemeFieldSpecified;
        private bool escapeMarkupField;
        private bool escapeMarkupFieldSpecified;
        private string externalDeveloperNameField;
        private bool externalIdField;
        private bool externalIdFieldSpecified;
        private FieldManageability fieldManageabilityField;
        private bool fieldManageabilityFieldSpecified;
        private string formulaField;
        private TreatBlanksAs formulaTreatBlanksAsField;
        private bool formulaTreatBlanksAsFieldSpecified;
        private string inlineHelpTextField;
        private bool isAIPredictionFieldField;
        private bool isAIPredictionFieldFieldSpecified;
        private bool isConvertLeadDisabledField;
        private bool isConvertLeadDisabledFieldSpecified;
        private bool isFilteringDisabledField;
        private bool isFilteringDisabledFieldSpecified;
        private bool isNameFieldField;
        private bool isNameFieldFieldSpecified;
        private bool isSortingDisabledField;
        private bool isSortingDisabledFieldSpecified;
        private string labelField;
        private int lengthField;
        private bool lengthFieldSpecified;
        private LookupFilter lookupFilterField;
        private EncryptedFieldMaskChar maskCharField;
        private bool maskCharFieldSpecified;
        private EncryptedFieldMaskType maskTypeField;
        private bool maskTypeFieldSpecified;
        private string metadataRelationshipControllingFieldField;
        private bool populateExistingRowsField;
        private bool populateExistingRowsFieldSpecified;
        private int precisionField;
        private bool precisionFieldSpecified;
        private string referenceTargetFieldField;
        private string referenceToField;
        private string relationshipLabelField;
        private string relationshipNameField;
        private int relationshipOrderField;
        private bool relationshipOrderFieldSpecified;
        private bool reparentableMasterDetailField;
        private bool reparentableMasterDetailFieldSpecified;
        private bool requiredField;
        private bool requiredFieldSpecified;
        private bool restrictedAdminFieldField;
        private bool restrictedAdminFieldFieldSpecified;
        private int scaleField;
        private bool scaleFieldSpecified;
        private string securityClassificationField;
        private int startingNumberField;
        private bool startingNumberFieldSpecified;
        private bool stripMarkupField;
        private bool stripMarkupFieldSpecified;
        private string summarizedFieldField;
        private FilterItem[] summaryFilterItemsField;
        private string summaryForeignKeyField;
        private SummaryOperations summaryOperationField;
        private bool summaryOperationFieldSpecified;
        private bool trackFeedHistoryField;
        private bool trackFeedHistoryFieldSpecified;
        private bool trackHistoryField;
        private bool trackHistoryFieldSpecified;
        private bool trackTrendingField;
        private bool trackTrendingFieldSpecified;
        private bool translateDataField;
        private bool translateDataFieldSpecified;
        private FieldType typeField;
        private bool typeFieldSpecified;
        private bool uniqueField;
        private bool uniqueFieldSpecified;
        private ValueSet valueSetField;
        private int visibleLinesField;
        private bool visibleLinesFieldSpecified;
        private bool writeRequiresMasterReadField;
        private bool writeRequiresMasterReadFieldSpecified;

        [XmlElement(Order=0)]
        public string businessOwnerGroup {
            get {
                return this.businessOwnerGroupField;
            }
            set {
                this.businessOwnerGroupField = value;
                this.RaisePropertyChanged("businessOwnerGroup");
            }
        }

        [XmlElement(Order=1)]
        public string businessOwnerUser {
            get {
                return this.businessOwnerUserField;
            }
            set {
                this.businessOwnerUserField = value;
                this.RaisePropertyChanged("businessOwnerUser");
            }
        }

        [XmlElement(Order=2)]
        public string businessStatus {
            get {
                return this.businessStatusField;
            }
            set {
                this.businessStatusField = value;
                this.RaisePropertyChanged("businessStatus");
            }
        }

        [XmlElement(Order=3)]
        public bool caseSensitive {
            get {
                return this.caseSensitiveField;
            }
            set {
                this.caseSensitiveField = value;
                this.RaisePropertyChanged("caseSensitive");
            }
        }

        [XmlIgnore]
        public bool caseSensitiveSpecified {
            get {
                return this.caseSensitiveFieldSpecified;
            }
            set {
                this.caseSensitiveFieldSpecified = value;
                this.RaisePropertyChanged("caseSensitiveSpecified");
            }
        }

        [XmlElement(Order=4)]
        public string complianceGroup {
            get {
                return this.complianceGroupField;
            }
            set {
                this.complianceGroupField = value;
                this.RaisePropertyChanged("complianceGroup");
            }
        }

        [XmlElement(Order=5)]
        public string customDataType {
            get {
                return this.customDataTypeField;
            }
            set {
                this.customDataTypeField = value;
                this.RaisePropertyChanged("customDataType");
            }
        }

        [XmlElement(Order=6)]
        public string defaultValue {
            get {
                return this.defaultValueField;
            }
            set {
                this.defaultValueField = value;
                this.RaisePropertyChanged("defaultValue");
            }
        }

        [XmlElement(Order=7)]
        public DeleteConstraint deleteConstraint {
            get {
                return this.deleteConstraintField;
            }
            set {
                this.deleteConstraintField = value;
                this.RaisePropertyChanged("deleteConstraint");
            }
        }

        [XmlIgnore]
        public bool deleteConstraintSpecified {
            get {
                return this.deleteConstraintFieldSpecified;
            }
            set {
                this.deleteConstraintFieldSpecified = value;
                this.RaisePropertyChanged("deleteConstraintSpecified");
            }
        }

        [XmlElement(Order=8)]
        public bool deprecated {
            get {
                return this.deprecatedField;
            }
            set {
                this.deprecatedField = value;
                this.RaisePropertyChanged("deprecated");
            }
        }

        [XmlIgnore]
        public bool deprecatedSpecified {
            get {
                return this.deprecatedFieldSpecified;
            }
            set {
                this.deprecatedFieldSpecified = value;
                this.RaisePropertyChanged("deprecatedSpecified");
            }
        }

        [XmlElement(Order=9)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }

        [XmlElement(Order=10)]
        public string displayFormat {
            get {
                return this.displayFormatField;
            }
            set {
                this.displayFormatField = value;
                this.RaisePropertyChanged("displayFormat");
            }
        }

        [XmlElement(Order=11)]
        public EncryptionScheme encryptionScheme {
            get {
                return this.encryptionSchemeField;
            }
            set {
                this.encryptionSchemeField = value;
                this.RaisePropertyChanged("encryptionScheme");
            }
        }

        [XmlIgnore]
        public bool encryptionSchemeSpecified {
            get {
                return this.encryptionSchemeFieldSpecified;
            }
            set {
                this.encryptionSchemeFieldSpecified = value;
                this.RaisePropertyChanged("encryptionSchemeSpecified");
            }
        }

        [XmlElement(Order=12)]
        public bool escapeMarkup {
            get {
                return this.escapeMarkupField;
            }
            set {
                this.escapeMarkupField = value;
                this.RaisePropertyChanged("escapeMarkup");
            }
        }

        [XmlIgnore]
        public bool escapeMarkupSpecified {
            get {
                return this.escapeMarkupFieldSpecified;
            }
            set {
                this.escapeMarkupFieldSpecified = value;
                this.RaisePropertyChanged("escapeMarkupSpecified");
            }
        }

        [XmlElement(Order=13)]
        public string externalDeveloperName {
            get {
                return this.externalDeveloperNameField;
            }
            set {
                this.externalDeveloperNameField = value;
                this.RaisePropertyChanged("externalDeveloperName");
            }
        }

        [XmlElement(Order=14)]
        public bool externalId {
            get {
                return this.externalIdField;
            }
            set {
                this.externalIdField = value;
                this.RaisePropertyChanged("externalId");
            }
        }

        [XmlIgnore]
        public bool externalIdSpecified {
            get {
                return this.externalIdFieldSpecified;
            }
            set {
                this.externalIdFieldSpecified = value;
                this.RaisePropertyChanged("externalIdSpecified");
            }
        }

        [XmlElement(Order=15)]
        public FieldManageability fieldManageability {
            get {
                return this.fieldManageabilityField;
            }
            set {
                this.fieldManageabilityField = value;
                this.RaisePropertyChanged("fieldManageability");
            }
        }

        [XmlIgnore]
        public bool fieldManageabilitySpecified {
            get {
                return this.fieldManageabilityFieldSpecified;
            }
            set {
                this.fieldManageabilityFieldSpecified = value;
                this.RaisePropertyChanged("fieldManageabilitySpecified");
            }
        }

        [XmlElement(Order=16)]
        public string formula {
            get {
                return this.formulaField;
            }
            set {
                this.formulaField = value;
                this.RaisePropertyChanged("formula");
            }
        }

        [XmlElement(Order=17)]
        public TreatBlanksAs formulaTreatBlanksAs {
            get {
                return this.formulaTreatBlanksAsField;
            }
            set {
                this.formulaTreatBlanksAsField = value;
                this.RaisePropertyChanged("formulaTreatBlanksAs");
            }
        }

        [XmlIgnore]
        public bool formulaTreatBlanksAsSpecified {
            get {
                return this.formulaTreatBlanksAsFieldSpecified;
            }
            set {
                this.formulaTreatBlanksAsFieldSpecified = value;
                this.RaisePropertyChanged("formulaTreatBlanksAsSpecified");
            }
        }

        [XmlElement(Order=18)]
        public string inlineHelpText {
            get {
                return this.inlineHelpTextField;
            }
            set {
                this.inlineHelpTextField = value;
                this.RaisePropertyChanged("inlineHelpText");
            }
        }

        [XmlElement(Order=19)]
        public bool isAIPredictionField {
            get {
                return this.isAIPredictionFieldField;
            }
            set {
                this.isAIPredictionFieldField = value;
                this.RaisePropertyChanged("isAIPredictionField");
            }
        }

        [XmlIgnore]
        public bool isAIPredictionFieldSpecified {
            get {
                return this.isAIPredictionFieldFieldSpecified;
            }
            set {
                this.isAIPredictionFieldFieldSpecified = value;
                this.RaisePropertyChanged("isAIPredictionFieldSpecified");
            }
        }

        [XmlElement(Order=20)]
        public bool isConvertLeadDisabled {
            get {
                return this.isConvertLeadDisabledField;
            }
            set {
                this.isConvertLeadDisabledField = value;
                this.RaisePropertyChanged("isConvertLeadDisabled");
            }
        }

        [XmlIgnore]
        public bool isConvertLeadDisabledSpecified {
            get {
                return this.isConvertLeadDisabledFieldSpecified;
            }
            set {
                this.isConvertLeadDisabledFieldSpecified = value;
                this.RaisePropertyChanged("isConvertLeadDisabledSpecified");
            }
        }

        [XmlElement(Order=21)]
        public bool isFilteringDisabled {
            get {
                return this.isFilteringDisabledField;
            }
            set {
                this.isFilteringDisabledField = value;
                this.RaisePropertyChanged("isFilteringDisabled");
            }
        }

        [XmlIgnore]
        public bool isFilteringDisabledSpecified {
            get {
                return this.isFilteringDisabledFieldSpecified;
            }
            set {
                this.isFilteringDisabledFieldSpecified = value;
                this.RaisePropertyChanged("isFilteringDisabledSpecified");
            }
        }

        [XmlElement(Order=22)]
        public bool isNameField {
            get {
                return this.isNameFieldField;
            }
            set {
                this.isNameFieldField = value;
                this.RaisePropertyChanged("isNameField");
            }
        }

        [XmlIgnore]
        public bool isNameFieldSpecified {
            get {
                return this.isNameFieldFieldSpecified;
            }
            set {
                this.isNameFieldFieldSpecified = value;
                this.RaisePropertyChanged("isNameFieldSpecified");
            }
        }

        [XmlElement(Order=23)]
        public bool isSortingDisabled {
            get {
                return this.isSortingDisabledField;
            }
            set {
                this.isSortingDisabledField = value;
                this.RaisePropertyChanged("isSortingDisabled");
            }
        }

        [XmlIgnore]
        public bool isSortingDisabledSpecified {
            get {
                return this.isSortingDisabledFieldSpecified;
            }
            set {
                this.isSortingDisabledFieldSpecified = value;
                this.RaisePropertyChanged("isSortingDisabledSpecified");
            }
        }

        [XmlElement(Order=24)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("label");
            }
        }

        [XmlElement(Order=25)]
        public int length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
                this.RaisePropertyChanged("length");
            }
        }

        [XmlIgnore]
        public bool lengthSpecified {
            get {
                return this.lengthFieldSpecified;
            }
            set {
                this.lengthFieldSpecified = value;
                this.RaisePropertyChanged("lengthSpecified");
            }
        }

        [XmlElement(Order=26)]
        public LookupFilter lookupFilter {
            get {
                return this.lookupFilterField;
            }
            set {
                this.lookupFilterField = value;
                this.RaisePropertyChanged("lookupFilter");
            }
        }

        [XmlElement(Order=27)]
        public EncryptedFieldMaskChar maskChar {
            get {
                return this.maskCharField;
            }
            set {
                this.maskCharField = value;
                this.RaisePropertyChanged("maskChar");
            }
        }

        [XmlIgnore]
        public bool maskCharSpecified {
            get {
                return this.maskCharFieldSpecified;
            }
            set {
                this.maskCharFieldSpecified = value;
                this.RaisePropertyChanged("maskCharSpecified");
            }
        }

        [XmlElement(Order=28)]
        public EncryptedFieldMaskType maskType {
            get {
                return this.maskTypeField;
            }
            set {
                this.maskTypeField = value;
                this.RaisePropertyChanged("maskType");
            }
        }

        [XmlIgnore]
        public bool maskTypeSpecified {
            get {
                return this.maskTypeFieldSpecified;
            }
            set {
                this.maskTypeFieldSpecified = value;
                this.RaisePropertyChanged("maskTypeSpecified");
            }
        }

        [XmlElement(Order=29)]
        public string metadataRelationshipControllingField {
            get {
                return this.metadataRelationshipControllingFieldField;
            }
            set {
                this.metadataRelationshipControllingFieldField = value;
                this.RaisePropertyChanged("metadataRelationshipControllingField");
            }
        }

        [XmlElement(Order=30)]
        public bool populateExistingRows {
            get {
                return this.populateExistingRowsField;
            }
            set {
                this.populateExistingRowsField = value;
                this.RaisePropertyChanged("populateExistingRows");
            }
        }

        [XmlIgnore]
        public bool populateExistingRowsSpecified {
            get {
                return this.populateExistingRowsFieldSpecified;
            }
            set {
                this.populateExistingRowsFieldSpecified = value;
                this.RaisePropertyChanged("populateExistingRowsSpecified");
            }
        }

        [XmlElement(Order=31)]
        public int precision {
            get {
                return this.precisionField;
            }
            set {
                this.precisionField = value;
                this.RaisePropertyChanged("precision");
            }
        }

        [XmlIgnore]
        public bool precisionSpecified {
            get {
                return this.precisionFieldSpecified;
            }
            set {
                this.precisionFieldSpecified = value;
                this.RaisePropertyChanged("precisionSpecified");
            }
        }

        [XmlElement(Order=32)]
        public string referenceTargetField {
            get {
                return this.referenceTargetFieldField;
            }
            set {
                this.referenceTargetFieldField = value;
                this.RaisePropertyChanged("referenceTargetField");
            }
        }

        [XmlElement(Order=33)]
        public string referenceTo {
            get {
                return this.referenceToField;
            }
            set {
                this.referenceToField = value;
                this.RaisePropertyChanged("referenceTo");
            }
        }

        [XmlElement(Order=34)]
        public string relationshipLabel {
            get {
                return this.relationshipLabelField;
            }
            set {
                this.relationshipLabelField = value;
                this.RaisePropertyChanged("relationshipLabel");
            }
        }

        [XmlElement(Order=35)]
        public string relationshipName {
            get {
                return this.relationshipNameField;
            }
            set {
                this.relationshipNameField = value;
                this.RaisePropertyChanged("relationshipName");
            }
        }

        [XmlElement(Order=36)]
        public int relationshipOrder {
            get {
                return this.relationshipOrderField;
            }
            set {
                this.relationshipOrderField = value;
                this.RaisePropertyChanged("relationshipOrder");
            }
        }

        [XmlIgnore]
        public bool relationshipOrderSpecified {
            get {
                return this.relationshipOrderFieldSpecified;
            }
            set {
                this.relationshipOrderFieldSpecified = value;
                this.RaisePropertyChanged("relationshipOrderSpecified");
            }
        }

        [XmlElement(Order=37)]
        public bool reparentableMasterDetail {
            get {
                return this.reparentableMasterDetailField;
            }
            set {
                this.reparentableMasterDetailField = value;
                this.RaisePropertyChanged("reparentableMasterDetail");
            }
        }

        [XmlIgnore]
        public bool reparentableMasterDetailSpecified {
            get {
                return this.reparentableMasterDetailFieldSpecified;
            }
            set {
                this.reparentableMasterDetailFieldSpecified = value;
                this.RaisePropertyChanged("reparentableMasterDetailSpecified");
            }
        }

        [XmlElement(Order=38)]
        public bool required {
            get {
                return this.requiredField;
            }
            set {
                this.requiredField = value;
                this.RaisePropertyChanged("required");
            }
        }

        [XmlIgnore]
        public bool requiredSpecified {
            get {
                return this.requiredFieldSpecified;
            }
            set {
                this.requiredFieldSpecified = value;
                this.RaisePropertyChanged("requiredSpecified");
            }
        }

        [XmlElement(Order=39)]
        public bool restrictedAdminField {
            get {
                return this.restrictedAdminFieldField;
            }
            set {
                this.restrictedAdminFieldField = value;
                this.RaisePropertyChanged("restrictedAdminField");
            }
        }

        [XmlIgnore]
        public bool restrictedAdminFieldSpecified {
            get {
                return this.restrictedAdminFieldFieldSpecified;
            }
            set {
                this.restrictedAdminFieldFieldSpecified = value;
                this.RaisePropertyChanged("restrictedAdminFieldSpecified");
            }
        }

        [XmlElement(Order=40)]
        public int scale {
            get {
                return this.scaleField;
            }
            set {
                this.scaleField = value;
                this.RaisePropertyChanged("scale");
            }
        }

        [XmlIgnore]
        public bool scaleSpecified {
            get {
                return this.scaleFieldSpecified;
            }
            set {
                this.scaleFieldSpecified = value;
                this.RaisePropertyChanged("scaleSpecified");
            }
        }

        [XmlElement(Order=41)]
        public string securityClassification {
            get {
                return this.securityClassificationField;
            }
            set {
                this.securityClassificationField = value;
                this.RaisePropertyChanged("securityClassification");
            }
        }

        [XmlElement(Order=42)]
        public int startingNumber {
            get {
                return this.startingNumberField;
            }
            set {
                this.startingNumberField = value;
                this.RaisePropertyChanged("startingNumber");
            }
        }

        [XmlIgnore]
        public bool startingNumberSpecified {
            get {
                return this.startingNumberFieldSpecified;
            }
            set {
                this.startingNumberFieldSpecified = value;
                this.RaisePropertyChanged("startingNumberSpecified");
            }
        }

        [XmlElement(Order=43)]
        public bool stripMarkup {
            get {
                return this.stripMarkupField;
            }
            set {
                this.stripMarkupField = value;
                this.RaisePropertyChanged("stripMarkup");
            }
        }

        [XmlIgnore]
        public bool stripMarkupSpecified {
            get {
                return this.stripMarkupFieldSpecified;
            }
            set {
                this.stripMarkupFieldSpecified = value;
                this.RaisePropertyChanged("stripMarkupSpecified");
            }
        }

        [XmlElement(Order=44)]
        public string summarizedField {
            get {
                return this.summarizedFieldField;
            }
            set {
                this.summarizedFieldField = value;
                this.RaisePropertyChanged("summarizedField");
            }
        }

        [XmlElement("summaryFilterItems", Order=45)]
        public FilterItem[] summaryFilterItems {
            get {
                return this.summaryFilterItemsField;
            }
            set {
                this.summaryFilterItemsField = value;
                this.RaisePropertyChanged("summaryFilterItems");
            }
        }

        [XmlElement(Order=46)]
        public string summaryForeignKey {
            get {
                return this.summaryForeignKeyField;
            }
            set {
                this.summaryForeignKeyField = value;
                this.RaisePropertyChanged("summaryForeignKey");
            }
        }

        [XmlElement(Order=47)]
        public SummaryOperations summaryOperation {
            get {
                return this.summaryOperationField;
            }
            set {
                this.summaryOperationField = value;
                this.RaisePropertyChanged("summaryOperation");
            }
        }

        [XmlIgnore]
        public bool summaryOperationSpecified {
            get {
                return this.summaryOperationFieldSpecified;
            }
            set {
                this.summaryOperationFieldSpecified = value;
                this.RaisePropertyChanged("summaryOperationSpecified");
            }
        }

        [XmlElement(Order=48)]
        public bool trackFeedHistory {
            get {
                return this.trackFeedHistoryField;
            }
            set {
                this.trackFeedHistoryField = value;
                this.RaisePropertyChanged("trackFeedHistory");
            }
        }

        [XmlIgnore]
        public bool trackFeedHistorySpecified {
            get {
                return this.trackFeedHistoryFieldSpecified;
            }
            set {
                this.trackFeedHistoryFieldSpecified = value;
                this.RaisePropertyChanged("trackFeedHistorySpecified");
            }
        }

        [XmlElement(Order=49)]
        public bool trackHistory {
            get {
                return this.trackHistoryField;
            }
            set {
                this.trackHistoryField = value;
                this.RaisePropertyChanged("trackHistory");
            }
        }

        [XmlIgnore]
        public bool trackHistorySpecified {
            get {
                return this.trackHistoryFieldSpecified;
            }
            set {
                this.trackHistoryFieldSpecified = value;
                this.RaisePropertyChanged("trackHistorySpecified");
            }
        }

        [XmlElement(Order=50)]
        public bool trackTrending {
            get {
                return this.trackTrendingField;
            }
            set {
                this.trackTrendingField = value;
                this.RaisePropertyChanged("trackTrending");
            }
        }

        [XmlIgnore]
        public bool trackTrendingSpecified {
            get {
                return this.trackTrendingFieldSpecified;
            }
            set {
                this.trackTrendingFieldSpecified = value;
                this.RaisePropertyChanged("trackTrendingSpecified");
            }
        }

        [XmlElement(Order=51)]
        public bool translateData {
            get {
                return this.translateDataField;
            }
            set {
                this.translateDataField = value;
                this.RaisePropertyChanged("translateData");
            }
        }

        [XmlIgnore]
        public bool translateDataSpecified {
            get {
                return this.translateDataFieldSpecified;
            }
            set {
                this.translateDataFieldSpecified = value;
                this.RaisePropertyChanged("translateDataSpecified");
            }
        }

        [XmlElement(Order=52)]
        public FieldType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("type");
            }
        }

        [XmlIgnore]
        public bool typeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
                this.RaisePropertyChanged("typeSpecified");
            }
        }

        [XmlElement(Order=53)]
        public bool unique {
            get {
                return this.uniqueField;
            }
            set {
                this.uniqueField = value;
                this.RaisePropertyChanged("unique");
            }
        }

        [XmlIgnore]
        public bool uniqueSpecified {
            get {
                return this.uniqueFieldSpecified;
            }
            set {
                this.uniqueFieldSpecified = value;
                this.RaisePropertyChanged("uniqueSpecified");
            }
        }

        [XmlElement(Order=54)]
        public ValueSet valueSet {
            get {
                return this.valueSetField;
            }
            set {
                this.valueSetField = value;
                this.RaisePropertyChanged("valueSet");
            }
        }

        [XmlElement(Order=55)]
        public int visibleLines {
            get {
                return this.visibleLinesField;
            }
            set {
                this.visibleLinesField = value;
                this.RaisePropertyChanged("visibleLines");
            }
        }

        [XmlIgnore]
        public bool visibleLinesSpecified {
            get {
                return this.visibleLinesFieldSpecified;
            }
            set {
                this.visibleLinesFieldSpecified = value;
                this.RaisePropertyChanged("visibleLinesSpecified");
            }
        }

        [XmlElement(Order=56)]
        public bool writeRequiresMasterRead {
            get {
                return this.writeRequiresMasterReadField;
            }
            set {
                this.writeRequiresMasterReadField = value;
                this.RaisePropertyChanged("writeRequiresMasterRead");
            }
        }

        [XmlIgnore]
        public bool writeRequiresMasterReadSpecified {
            get {
                return this.writeRequiresMasterReadFieldSpecified;
            }
            set {
                this.writeRequiresMasterReadFieldSpecified = value;
                this.RaisePropertyChanged("writeRequiresMasterReadSpecified");
            }
        }
    }
}
