using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class CaseSettings : Metadata {
        
        private string caseAssignNotificationTemplateField;
        
        private bool caseAutoProcUserField;
        
        private bool caseAutoProcUserFieldSpecified;
        
        private string caseCloseNotificationTemplateField;
        
        private string caseCommentNotificationTemplateField;
        
        private string caseCreateNotificationTemplateField;
        
        private FeedItemSettings[] caseFeedItemSettingsField;
        
        private bool caseFeedReadUnreadLtngField;
        
        private bool caseFeedReadUnreadLtngFieldSpecified;
        
        private bool caseMergeInLightningField;
        
        private bool caseMergeInLightningFieldSpecified;
        
        private bool closeCaseThroughStatusChangeField;
        
        private bool closeCaseThroughStatusChangeFieldSpecified;
        
        private bool defaultCaseFeedLayoutOnField;
        
        private bool defaultCaseFeedLayoutOnFieldSpecified;
        
        private string defaultCaseOwnerField;
        
        private string defaultCaseOwnerTypeField;
        
        private string defaultCaseUserField;
        
        private string emailActionDefaultsHandlerClassField;
        
        private EmailToCaseSettings emailToCaseField;
        
        private bool enableCaseFeedField;
        
        private bool enableCaseFeedFieldSpecified;
        
        private bool enableCollapseEmailThreadField;
        
        private bool enableCollapseEmailThreadFieldSpecified;
        
        private bool enableDraftEmailsField;
        
        private bool enableDraftEmailsFieldSpecified;
        
        private bool enableEarlyEscalationRuleTriggersField;
        
        private bool enableEarlyEscalationRuleTriggersFieldSpecified;
        
        private bool enableEmailActionDefaultsHandlerField;
        
        private bool enableEmailActionDefaultsHandlerFieldSpecified;
        
        private bool enableEmailContactOnCasePostField;
        
        private bool enableEmailContactOnCasePostFieldSpecified;
        
        private bool enableEscalateQfiToCaseInternalField;
        
        private bool enableEscalateQfiToCaseInternalFieldSpecified;
        
        private bool enableEscalateQfiToCaseNetworksField;
        
        private bool enableEscalateQfiToCaseNetworksFieldSpecified;
        
        private bool enableExtNetworksCaseFeedEnabledField;
        
        private bool enableExtNetworksCaseFeedEnabledFieldSpecified;
        
        private bool enableSuggestedArticlesApplicationField;
        
        private bool enableSuggestedArticlesApplicationFieldSpecified;
        
        private bool enableSuggestedArticlesCustomerPortalField;
        
        private bool enableSuggestedArticlesCustomerPortalFieldSpecified;
        
        private bool enableSuggestedArticlesPartnerPortalField;
        
        private bool enableSuggestedArticlesPartnerPortalFieldSpecified;
        
        private bool enableSuggestedSolutionsField;
        
        private bool enableSuggestedSolutionsFieldSpecified;
        
        private bool escalateCaseBeforeField;
        
        private bool escalateCaseBeforeFieldSpecified;
        
        private bool genericMessageEnabledField;
        
        private bool genericMessageEnabledFieldSpecified;
        
        private bool keepCaseMergeRecordsField;
        
        private bool keepCaseMergeRecordsFieldSpecified;
        
        private bool keepRecordTypeOnAssignmentRuleField;
        
        private bool keepRecordTypeOnAssignmentRuleFieldSpecified;
        
        private bool notifyContactOnCaseCommentField;
        
        private bool notifyContactOnCaseCommentFieldSpecified;
        
        private bool notifyDefaultCaseOwnerField;
        
        private bool notifyDefaultCaseOwnerFieldSpecified;
        
        private bool notifyOwnerOnCaseCommentField;
        
        private bool notifyOwnerOnCaseCommentFieldSpecified;
        
        private bool notifyOwnerOnCaseOwnerChangeField;
        
        private bool notifyOwnerOnCaseOwnerChangeFieldSpecified;
        
        private bool predictiveSupportEnabledField;
        
        private bool predictiveSupportEnabledFieldSpecified;
        
        private bool showEmailAttachmentsInCaseAttachmentsRLField;
        
        private bool showEmailAttachmentsInCaseAttachmentsRLFieldSpecified;
        
        private bool showFewerCloseActionsField;
        
        private bool showFewerCloseActionsFieldSpecified;
        
        private string systemUserEmailField;
        
        private bool useSystemEmailAddressField;
        
        private bool useSystemEmailAddressFieldSpecified;
        
        private bool useSystemUserAsDefaultCaseUserField;
        
        private bool useSystemUserAsDefaultCaseUserFieldSpecified;
        
        private bool visibleInCssCheckboxField;
        
        private bool visibleInCssCheckboxFieldSpecified;
        
        private WebToCaseSettings webToCaseField;
        
        [XmlElementAttribute(Order=0)]
        public string caseAssignNotificationTemplate {
            get {
                return this.caseAssignNotificationTemplateField;
            }
            set {
                this.caseAssignNotificationTemplateField = value;
                this.RaisePropertyChanged("caseAssignNotificationTemplate");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public bool caseAutoProcUser {
            get {
                return this.caseAutoProcUserField;
            }
            set {
                this.caseAutoProcUserField = value;
                this.RaisePropertyChanged("caseAutoProcUser");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool caseAutoProcUserSpecified {
            get {
                return this.caseAutoProcUserFieldSpecified;
            }
            set {
                this.caseAutoProcUserFieldSpecified = value;
                this.RaisePropertyChanged("caseAutoProcUserSpecified");
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public string caseCloseNotificationTemplate {
            get {
                return this.caseCloseNotificationTemplateField;
            }
            set {
                this.caseCloseNotificationTemplateField = value;
                this.RaisePropertyChanged("caseCloseNotificationTemplate");
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public string caseCommentNotificationTemplate {
            get {
                return this.caseCommentNotificationTemplateField;
            }
            set {
                this.caseCommentNotificationTemplateField = value;
                this.RaisePropertyChanged("caseCommentNotificationTemplate");
            }
        }
        
        [XmlElementAttribute(Order=4)]
        public string caseCreateNotificationTemplate {
            get {
                return this.caseCreateNotificationTemplateField;
            }
            set {
                this.caseCreateNotificationTemplateField = value;
                this.RaisePropertyChanged("caseCreateNotificationTemplate");
            }
        }
        
        [XmlElementAttribute("caseFeedItemSettings", Order=5)]
        public FeedItemSettings[] caseFeedItemSettings {
            get {
                return this.caseFeedItemSettingsField;
            }
            set {
                this.caseFeedItemSettingsField = value;
                this.RaisePropertyChanged("caseFeedItemSettings");
            }
        }
        
        [XmlElementAttribute(Order=6)]
        public bool caseFeedReadUnreadLtng {
            get {
                return this.caseFeedReadUnreadLtngField;
            }
            set {
                this.caseFeedReadUnreadLtngField = value;
                this.RaisePropertyChanged("caseFeedReadUnreadLtng");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool caseFeedReadUnreadLtngSpecified {
            get {
                return this.caseFeedReadUnreadLtngFieldSpecified;
            }
            set {
                this.caseFeedReadUnreadLtngFieldSpecified = value;
                this.RaisePropertyChanged("caseFeedReadUnreadLtngSpecified");
            }
        }
        
        [XmlElementAttribute(Order=7)]
        public bool caseMergeInLightning {
            get {
                return this.caseMergeInLightningField;
            }
            set {
                this.caseMergeInLightningField = value;
                this.RaisePropertyChanged("caseMergeInLightning");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool caseMergeInLightningSpecified {
            get {
                return this.caseMergeInLightningFieldSpecified;
            }
            set {
                this.caseMergeInLightningFieldSpecified = value;
                this.RaisePropertyChanged("caseMergeInLightningSpecified");
            }
        }
        
        [XmlElementAttribute(Order=8)]
        public bool closeCaseThroughStatusChange {
            get {
                return this.closeCaseThroughStatusChangeField;
            }
            set {
                this.closeCaseThroughStatusChangeField = value;
                this.RaisePropertyChanged("closeCaseThroughStatusChange");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool closeCaseThroughStatusChangeSpecified {
            get {
                return this.closeCaseThroughStatusChangeFieldSpecified;
            }
            set {
                this.closeCaseThroughStatusChangeFieldSpecified = value;
                this.RaisePropertyChanged("closeCaseThroughStatusChangeSpecified");
            }
        }
        
        [XmlElementAttribute(Order=9)]
        public bool defaultCaseFeedLayoutOn {
            get {
                return this.defaultCaseFeedLayoutOnField;
            }
            set {
                this.defaultCaseFeedLayoutOnField = value;
                this.RaisePropertyChanged("defaultCaseFeedLayoutOn");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool defaultCaseFeedLayoutOnSpecified {
            get {
                return this.defaultCaseFeedLayoutOnFieldSpecified;
            }
            set {
                this.defaultCaseFeedLayoutOnFieldSpecified = value;
                this.RaisePropertyChanged("defaultCaseFeedLayoutOnSpecified");
            }
        }
        
        [XmlElementAttribute(Order=10)]
        public string defaultCaseOwner {
            get {
                return this.defaultCaseOwnerField;
            }
            set {
                this.defaultCaseOwnerField = value;
                this.RaisePropertyChanged("defaultCaseOwner");
            }
        }
        
        [XmlElementAttribute(Order=11)]
        public string defaultCaseOwnerType {
            get {
                return this.defaultCaseOwnerTypeField;
            }
            set {
                this.defaultCaseOwnerTypeField = value;
                this.RaisePropertyChanged("defaultCaseOwnerType");
            }
        }
        
        [XmlElementAttribute(Order=12)]
        public string defaultCaseUser {
            get {
                return this.defaultCaseUserField;
            }
            set {
                this.defaultCaseUserField = value;
                this.RaisePropertyChanged("defaultCaseUser");
            }
        }
        
        [XmlElementAttribute(Order=13)]
        public string emailActionDefaultsHandlerClass {
            get {
                return this.emailActionDefaultsHandlerClassField;
            }
            set {
                this.emailActionDefaultsHandlerClassField = value;
                this.RaisePropertyChanged("emailActionDefaultsHandlerClass");
            }
        }
        
        [XmlElementAttribute(Order=14)]
        public EmailToCaseSettings emailToCase {
            get {
                return this.emailToCaseField;
            }
            set {
                this.emailToCaseField = value;
                this.RaisePropertyChanged("emailToCase");
            }
        }
        
        [XmlElementAttribute(Order=15)]
        public bool enableCaseFeed {
            get {
                return this.enableCaseFeedField;
            }
            set {
                this.enableCaseFeedField = value;
                this.RaisePropertyChanged("enableCaseFeed");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableCaseFeedSpecified {
            get {
                return this.enableCaseFeedFieldSpecified;
            }
            set {
                this.enableCaseFeedFieldSpecified = value;
                this.RaisePropertyChanged("enableCaseFeedSpecified");
            }
        }
        
        [XmlElementAttribute(Order=16)]
        public bool enableCollapseEmailThread {
            get {
                return this.enableCollapseEmailThreadField;
            }
            set {
                this.enableCollapseEmailThreadField = value;
                this.RaisePropertyChanged("enableCollapseEmailThread");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableCollapseEmailThreadSpecified {
            get {
                return this.enableCollapseEmailThreadFieldSpecified;
            }
            set {
                this.enableCollapseEmailThreadFieldSpecified = value;
                this.RaisePropertyChanged("enableCollapseEmailThreadSpecified");
            }
        }
        
        [XmlElementAttribute(Order=17)]
        public bool enableDraftEmails {
            get {
                return this.enableDraftEmailsField;
            }
            set {
                this.enableDraftEmailsField = value;
                this.RaisePropertyChanged("enableDraftEmails");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableDraftEmailsSpecified {
            get {
                return this.enableDraftEmailsFieldSpecified;
            }
            set {
                this.enableDraftEmailsFieldSpecified = value;
                this.RaisePropertyChanged("enableDraftEmailsSpecified");
            }
        }
        
        [XmlElementAttribute(Order=18)]
        public bool enableEarlyEscalationRuleTriggers {
            get {
                return this.enableEarlyEscalationRuleTriggersField;
            }
            set {
                this.enableEarlyEscalationRuleTriggersField = value;
                this.RaisePropertyChanged("enableEarlyEscalationRuleTriggers");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableEarlyEscalationRuleTriggersSpecified {
            get {
                return this.enableEarlyEscalationRuleTriggersFieldSpecified;
            }
            set {
                this.enableEarlyEscalationRuleTriggersFieldSpecified = value;
                this.RaisePropertyChanged("enableEarlyEscalationRuleTriggersSpecified");
            }
        }
        
        [XmlElementAttribute(Order=19)]
        public bool enableEmailActionDefaultsHandler {
            get {
                return this.enableEmailActionDefaultsHandlerField;
            }
            set {
                this.enableEmailActionDefaultsHandlerField = value;
                this.RaisePropertyChanged("enableEmailActionDefaultsHandler");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableEmailActionDefaultsHandlerSpecified {
            get {
                return this.enableEmailActionDefaultsHandlerFieldSpecified;
            }
            set {
                this.enableEmailActionDefaultsHandlerFieldSpecified = value;
                this.RaisePropertyChanged("enableEmailActionDefaultsHandlerSpecified");
            }
        }
        
        [XmlElementAttribute(Order=20)]
        public bool enableEmailContactOnCasePost {
            get {
                return this.enableEmailContactOnCasePostField;
            }
            set {
                this.enableEmailContactOnCasePostField = value;
                this.RaisePropertyChanged("enableEmailContactOnCasePost");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableEmailContactOnCasePostSpecified {
            get {
                return this.enableEmailContactOnCasePostFieldSpecified;
            }
            set {
                this.enableEmailContactOnCasePostFieldSpecified = value;
                this.RaisePropertyChanged("enableEmailContactOnCasePostSpecified");
            }
        }
        
        [XmlElementAttribute(Order=21)]
        public bool enableEscalateQfiToCaseInternal {
            get {
                return this.enableEscalateQfiToCaseInternalField;
            }
            set {
                this.enableEscalateQfiToCaseInternalField = value;
                this.RaisePropertyChanged("enableEscalateQfiToCaseInternal");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableEscalateQfiToCaseInternalSpecified {
            get {
                return this.enableEscalateQfiToCaseInternalFieldSpecified;
            }
            set {
                this.enableEscalateQfiToCaseInternalFieldSpecified = value;
                this.RaisePropertyChanged("enableEscalateQfiToCaseInternalSpecified");
            }
        }
        
        [XmlElementAttribute(Order=22)]
        public bool enableEscalateQfiToCaseNetworks {
            get {
                return this.enableEscalateQfiToCaseNetworksField;
            }
            set {
                this.enableEscalateQfiToCaseNetworksField = value;
                this.RaisePropertyChanged("enableEscalateQfiToCaseNetworks");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableEscalateQfiToCaseNetworksSpecified {
            get {
                return this.enableEscalateQfiToCaseNetworksFieldSpecified;
            }
            set {
                this.enableEscalateQfiToCaseNetworksFieldSpecified = value;
                this.RaisePropertyChanged("enableEscalateQfiToCaseNetworksSpecified");
            }
        }
        
        [XmlElementAttribute(Order=23)]
        public bool enableExtNetworksCaseFeedEnabled {
            get {
                return this.enableExtNetworksCaseFeedEnabledField;
            }
            set {
                this.enableExtNetworksCaseFeedEnabledField = value;
                this.RaisePropertyChanged("enableExtNetworksCaseFeedEnabled");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableExtNetworksCaseFeedEnabledSpecified {
            get {
                return this.enableExtNetworksCaseFeedEnabledFieldSpecified;
            }
            set {
                this.enableExtNetworksCaseFeedEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableExtNetworksCaseFeedEnabledSpecified");
            }
        }
        
        [XmlElementAttribute(Order=24)]
        public bool enableSuggestedArticlesApplication {
            get {
                return this.enableSuggestedArticlesApplicationField;
            }
            set {
                this.enableSuggestedArticlesApplicationField = value;
                this.RaisePropertyChanged("enableSuggestedArticlesApplication");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableSuggestedArticlesApplicationSpecified {
            get {
                return this.enableSuggestedArticlesApplicationFieldSpecified;
            }
            set {
                this.enableSuggestedArticlesApplicationFieldSpecified = value;
                this.RaisePropertyChanged("enableSuggestedArticlesApplicationSpecified");
            }
        }
        
        [XmlElementAttribute(Order=25)]
        public bool enableSuggestedArticlesCustomerPortal {
            get {
                return this.enableSuggestedArticlesCustomerPortalField;
            }
            set {
                this.enableSuggestedArticlesCustomerPortalField = value;
                this.RaisePropertyChanged("enableSuggestedArticlesCustomerPortal");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableSuggestedArticlesCustomerPortalSpecified {
            get {
                return this.enableSuggestedArticlesCustomerPortalFieldSpecified;
            }
            set {
                this.enableSuggestedArticlesCustomerPortalFieldSpecified = value;
                this.RaisePropertyChanged("enableSuggestedArticlesCustomerPortalSpecified");
            }
        }
        
        [XmlElementAttribute(Order=26)]
        public bool enableSuggestedArticlesPartnerPortal {
            get {
                return this.enableSuggestedArticlesPartnerPortalField;
            }
            set {
                this.enableSuggestedArticlesPartnerPortalField = value;
                this.RaisePropertyChanged("enableSuggestedArticlesPartnerPortal");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableSuggestedArticlesPartnerPortalSpecified {
            get {
                return this.enableSuggestedArticlesPartnerPortalFieldSpecified;
            }
            set {
                this.enableSuggestedArticlesPartnerPortalFieldSpecified = value;
                this.RaisePropertyChanged("enableSuggestedArticlesPartnerPortalSpecified");
            }
        }
        
        [XmlElementAttribute(Order=27)]
        public bool enableSuggestedSolutions {
            get {
                return this.enableSuggestedSolutionsField;
            }
            set {
                this.enableSuggestedSolutionsField = value;
                this.RaisePropertyChanged("enableSuggestedSolutions");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool enableSuggestedSolutionsSpecified {
            get {
                return this.enableSuggestedSolutionsFieldSpecified;
            }
            set {
                this.enableSuggestedSolutionsFieldSpecified = value;
                this.RaisePropertyChanged("enableSuggestedSolutionsSpecified");
            }
        }
        
        [XmlElementAttribute(Order=28)]
        public bool escalateCaseBefore {
            get {
                return this.escalateCaseBeforeField;
            }
            set {
                this.escalateCaseBeforeField = value;
                this.RaisePropertyChanged("escalateCaseBefore");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool escalateCaseBeforeSpecified {
            get {
                return this.escalateCaseBeforeFieldSpecified;
            }
            set {
                this.escalateCaseBeforeFieldSpecified = value;
                this.RaisePropertyChanged("escalateCaseBeforeSpecified");
            }
        }
        
        [XmlElementAttribute(Order=29)]
        public bool genericMessageEnabled {
            get {
                return this.genericMessageEnabledField;
            }
            set {
                this.genericMessageEnabledField = value;
                this.RaisePropertyChanged("genericMessageEnabled");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool genericMessageEnabledSpecified {
            get {
                return this.genericMessageEnabledFieldSpecified;
            }
            set {
                this.genericMessageEnabledFieldSpecified = value;
                this.RaisePropertyChanged("genericMessageEnabledSpecified");
            }
        }
        
        [XmlElementAttribute(Order=30)]
        public bool keepCaseMergeRecords {
            get {
                return this.keepCaseMergeRecordsField;
            }
            set {
                this.keepCaseMergeRecordsField = value;
                this.RaisePropertyChanged("keepCaseMergeRecords");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool keepCaseMergeRecordsSpecified {
            get {
                return this.keepCaseMergeRecordsFieldSpecified;
            }
            set {
                this.keepCaseMergeRecordsFieldSpecified = value;
                this.RaisePropertyChanged("keepCaseMergeRecordsSpecified");
            }
        }
        
        [XmlElementAttribute(Order=31)]
        public bool keepRecordTypeOnAssignmentRule {
            get {
                return this.keepRecordTypeOnAssignmentRuleField;
            }
            set {
                this.keepRecordTypeOnAssignmentRuleField = value;
                this.RaisePropertyChanged("keepRecordTypeOnAssignmentRule");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool keepRecordTypeOnAssignmentRuleSpecified {
            get {
                return this.keepRecordTypeOnAssignmentRuleFieldSpecified;
            }
            set {
                this.keepRecordTypeOnAssignmentRuleFieldSpecified = value;
                this.RaisePropertyChanged("keepRecordTypeOnAssignmentRuleSpecified");
            }
        }
        
        [XmlElementAttribute(Order=32)]
        public bool notifyContactOnCaseComment {
            get {
                return this.notifyContactOnCaseCommentField;
            }
            set {
                this.notifyContactOnCaseCommentField = value;
                this.RaisePropertyChanged("notifyContactOnCaseComment");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool notifyContactOnCaseCommentSpecified {
            get {
                return this.notifyContactOnCaseCommentFieldSpecified;
            }
            set {
                this.notifyContactOnCaseCommentFieldSpecified = value;
                this.RaisePropertyChanged("notifyContactOnCaseCommentSpecified");
            }
        }
        
        [XmlElementAttribute(Order=33)]
        public bool notifyDefaultCaseOwner {
            get {
                return this.notifyDefaultCaseOwnerField;
            }
            set {
                this.notifyDefaultCaseOwnerField = value;
                this.RaisePropertyChanged("notifyDefaultCaseOwner");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool notifyDefaultCaseOwnerSpecified {
            get {
                return this.notifyDefaultCaseOwnerFieldSpecified;
            }
            set {
                this.notifyDefaultCaseOwnerFieldSpecified = value;
                this.RaisePropertyChanged("notifyDefaultCaseOwnerSpecified");
            }
        }
        
        [XmlElementAttribute(Order=34)]
        public bool notifyOwnerOnCaseComment {
            get {
                return this.notifyOwnerOnCaseCommentField;
            }
            set {
                this.notifyOwnerOnCaseCommentField = value;
                this.RaisePropertyChanged("notifyOwnerOnCaseComment");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool notifyOwnerOnCaseCommentSpecified {
            get {
                return this.notifyOwnerOnCaseCommentFieldSpecified;
            }
            set {
                this.notifyOwnerOnCaseCommentFieldSpecified = value;
                this.RaisePropertyChanged("notifyOwnerOnCaseCommentSpecified");
            }
        }
        
        [XmlElementAttribute(Order=35)]
        public bool notifyOwnerOnCaseOwnerChange {
            get {
                return this.notifyOwnerOnCaseOwnerChangeField;
            }
            set {
                this.notifyOwnerOnCaseOwnerChangeField = value;
                this.RaisePropertyChanged("notifyOwnerOnCaseOwnerChange");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool notifyOwnerOnCaseOwnerChangeSpecified {
            get {
                return this.notifyOwnerOnCaseOwnerChangeFieldSpecified;
            }
            set {
                this.notifyOwnerOnCaseOwnerChangeFieldSpecified = value;
                this.RaisePropertyChanged("notifyOwnerOnCaseOwnerChangeSpecified");
            }
        }
        
        [XmlElementAttribute(Order=36)]
        public bool predictiveSupportEnabled {
            get {
                return this.predictiveSupportEnabledField;
            }
            set {
                this.predictiveSupportEnabledField = value;
                this.RaisePropertyChanged("predictiveSupportEnabled");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool predictiveSupportEnabledSpecified {
            get {
                return this.predictiveSupportEnabledFieldSpecified;
            }
            set {
                this.predictiveSupportEnabledFieldSpecified = value;
                this.RaisePropertyChanged("predictiveSupportEnabledSpecified");
            }
        }
        
        [XmlElementAttribute(Order=37)]
        public bool showEmailAttachmentsInCaseAttachmentsRL {
            get {
                return this.showEmailAttachmentsInCaseAttachmentsRLField;
            }
            set {
                this.showEmailAttachmentsInCaseAttachmentsRLField = value;
                this.RaisePropertyChanged("showEmailAttachmentsInCaseAttachmentsRL");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool showEmailAttachmentsInCaseAttachmentsRLSpecified {
            get {
                return this.showEmailAttachmentsInCaseAttachmentsRLFieldSpecified;
            }
            set {
                this.showEmailAttachmentsInCaseAttachmentsRLFieldSpecified = value;
                this.RaisePropertyChanged("showEmailAttachmentsInCaseAttachmentsRLSpecified");
            }
        }
        
        [XmlElementAttribute(Order=38)]
        public bool showFewerCloseActions {
            get {
                return this.showFewerCloseActionsField;
            }
            set {
                this.showFewerCloseActionsField = value;
                this.RaisePropertyChanged("showFewerCloseActions");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool showFewerCloseActionsSpecified {
            get {
                return this.showFewerCloseActionsFieldSpecified;
            }
            set {
                this.showFewerCloseActionsFieldSpecified = value;
                this.RaisePropertyChanged("showFewerCloseActionsSpecified");
            }
        }
        
        [XmlElementAttribute(Order=39)]
        public string systemUserEmail {
            get {
                return this.systemUserEmailField;
            }
            set {
                this.systemUserEmailField = value;
                this.RaisePropertyChanged("systemUserEmail");
            }
        }
        
        [XmlElementAttribute(Order=40)]
        public bool useSystemEmailAddress {
            get {
                return this.useSystemEmailAddressField;
            }
            set {
                this.useSystemEmailAddressField = value;
                this.RaisePropertyChanged("useSystemEmailAddress");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool useSystemEmailAddressSpecified {
            get {
                return this.useSystemEmailAddressFieldSpecified;
            }
            set {
                this.useSystemEmailAddressFieldSpecified = value;
                this.RaisePropertyChanged("useSystemEmailAddressSpecified");
            }
        }
        
        [XmlElementAttribute(Order=41)]
        public bool useSystemUserAsDefaultCaseUser {
            get {
                return this.useSystemUserAsDefaultCaseUserField;
            }
            set {
                this.useSystemUserAsDefaultCaseUserField = value;
                this.RaisePropertyChanged("useSystemUserAsDefaultCaseUser");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool useSystemUserAsDefaultCaseUserSpecified {
            get {
                return this.useSystemUserAsDefaultCaseUserFieldSpecified;
            }
            set {
                this.useSystemUserAsDefaultCaseUserFieldSpecified = value;
                this.RaisePropertyChanged("useSystemUserAsDefaultCaseUserSpecified");
            }
        }
        
        [XmlElementAttribute(Order=42)]
        public bool visibleInCssCheckbox {
            get {
                return this.visibleInCssCheckboxField;
            }
            set {
                this.visibleInCssCheckboxField = value;
                this.RaisePropertyChanged("visibleInCssCheckbox");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool visibleInCssCheckboxSpecified {
            get {
                return this.visibleInCssCheckboxFieldSpecified;
            }
            set {
                this.visibleInCssCheckboxFieldSpecified = value;
                this.RaisePropertyChanged("visibleInCssCheckboxSpecified");
            }
        }
        
        [XmlElementAttribute(Order=43)]
        public WebToCaseSettings webToCase {
            get {
                return this.webToCaseField;
            }
            set {
                this.webToCaseField = value;
                this.RaisePropertyChanged("webToCase");
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class FeedItemSettings : object, INotifyPropertyChanged {
        
        private int characterLimitField;
        
        private bool characterLimitFieldSpecified;
        
        private FeedItemDisplayFormat displayFormatField;
        
        private bool displayFormatFieldSpecified;
        
        private FeedItemType feedItemTypeField;
        
        [XmlElementAttribute(Order=0)]
        public int characterLimit {
            get {
                return this.characterLimitField;
            }
            set {
                this.characterLimitField = value;
                this.RaisePropertyChanged("characterLimit");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool characterLimitSpecified {
            get {
                return this.characterLimitFieldSpecified;
            }
            set {
                this.characterLimitFieldSpecified = value;
                this.RaisePropertyChanged("characterLimitSpecified");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public FeedItemDisplayFormat displayFormat {
            get {
                return this.displayFormatField;
            }
            set {
                this.displayFormatField = value;
                this.RaisePropertyChanged("displayFormat");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool displayFormatSpecified {
            get {
                return this.displayFormatFieldSpecified;
            }
            set {
                this.displayFormatFieldSpecified = value;
                this.RaisePropertyChanged("displayFormatSpecified");
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public FeedItemType feedItemType {
            get {
                return this.feedItemTypeField;
            }
            set {
                this.feedItemTypeField = value;
                this.RaisePropertyChanged("feedItemType");
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
