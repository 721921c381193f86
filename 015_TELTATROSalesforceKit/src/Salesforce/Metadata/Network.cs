namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class Network : Metadata {
        
        private bool allowInternalUserLoginField;
        
        private bool allowInternalUserLoginFieldSpecified;
        
        private bool allowMembersToFlagField;
        
        private bool allowMembersToFlagFieldSpecified;
        
        private string allowedExtensionsField;
        
        private string caseCommentEmailTemplateField;
        
        private string changePasswordTemplateField;
        
        private CommunityRoles communityRolesField;
        
        private string descriptionField;
        
        private bool disableReputationRecordConversationsField;
        
        private bool disableReputationRecordConversationsFieldSpecified;
        
        private string emailFooterLogoField;
        
        private string emailFooterTextField;
        
        private string emailSenderAddressField;
        
        private string emailSenderNameField;
        
        private bool enableCustomVFErrorPageOverridesField;
        
        private bool enableCustomVFErrorPageOverridesFieldSpecified;
        
        private bool enableDirectMessagesField;
        
        private bool enableDirectMessagesFieldSpecified;
        
        private bool enableGuestChatterField;
        
        private bool enableGuestChatterFieldSpecified;
        
        private bool enableGuestFileAccessField;
        
        private bool enableGuestFileAccessFieldSpecified;
        
        private bool enableGuestMemberVisibilityField;
        
        private bool enableGuestMemberVisibilityFieldSpecified;
        
        private bool enableInvitationField;
        
        private bool enableInvitationFieldSpecified;
        
        private bool enableKnowledgeableField;
        
        private bool enableKnowledgeableFieldSpecified;
        
        private bool enableMemberVisibilityField;
        
        private bool enableMemberVisibilityFieldSpecified;
        
        private bool enableNicknameDisplayField;
        
        private bool enableNicknameDisplayFieldSpecified;
        
        private bool enablePrivateMessagesField;
        
        private bool enablePrivateMessagesFieldSpecified;
        
        private bool enableReputationField;
        
        private bool enableReputationFieldSpecified;
        
        private bool enableShowAllNetworkSettingsField;
        
        private bool enableShowAllNetworkSettingsFieldSpecified;
        
        private bool enableSiteAsContainerField;
        
        private bool enableSiteAsContainerFieldSpecified;
        
        private bool enableTalkingAboutStatsField;
        
        private bool enableTalkingAboutStatsFieldSpecified;
        
        private bool enableTopicAssignmentRulesField;
        
        private bool enableTopicAssignmentRulesFieldSpecified;
        
        private bool enableTopicSuggestionsField;
        
        private bool enableTopicSuggestionsFieldSpecified;
        
        private bool enableUpDownVoteField;
        
        private bool enableUpDownVoteFieldSpecified;
        
        private string feedChannelField;
        
        private string forgotPasswordTemplateField;
        
        private bool gatherCustomerSentimentDataField;
        
        private bool gatherCustomerSentimentDataFieldSpecified;
        
        private string lockoutTemplateField;
        
        private string logoutUrlField;
        
        private int maxFileSizeKbField;
        
        private bool maxFileSizeKbFieldSpecified;
        
        private NavigationMenuItem[] navigationLinkSetField;
        
        private NetworkMemberGroup networkMemberGroupsField;
        
        private NetworkPageOverride networkPageOverridesField;
        
        private string newSenderAddressField;
        
        private string picassoSiteField;
        
        private RecommendationAudienceDetail[] recommendationAudienceField;
        
        private RecommendationDefinitionDetail[] recommendationDefinitionField;
        
        private ReputationLevel[] reputationLevelsField;
        
        private ReputationPointsRule[] reputationPointsRulesField;
        
        private string selfRegProfileField;
        
        private bool selfRegistrationField;
        
        private bool selfRegistrationFieldSpecified;
        
        private bool sendWelcomeEmailField;
        
        private bool sendWelcomeEmailFieldSpecified;
        
        private string siteField;
        
        private NetworkStatus statusField;
        
        private NetworkTabSet tabsField;
        
        private string urlPathPrefixField;
        
        private string verificationTemplateField;
        
        private string welcomeTemplateField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool allowInternalUserLogin {
            get {
                return this.allowInternalUserLoginField;
            }
            set {
                this.allowInternalUserLoginField = value;
                this.RaisePropertyChanged("allowInternalUserLogin");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowInternalUserLoginSpecified {
            get {
                return this.allowInternalUserLoginFieldSpecified;
            }
            set {
                this.allowInternalUserLoginFieldSpecified = value;
                this.RaisePropertyChanged("allowInternalUserLoginSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool allowMembersToFlag {
            get {
                return this.allowMembersToFlagField;
            }
            set {
                this.allowMembersToFlagField = value;
                this.RaisePropertyChanged("allowMembersToFlag");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowMembersToFlagSpecified {
            get {
                return this.allowMembersToFlagFieldSpecified;
            }
            set {
                this.allowMembersToFlagFieldSpecified = value;
                this.RaisePropertyChanged("allowMembersToFlagSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string allowedExtensions {
            get {
                return this.allowedExtensionsField;
            }
            set {
                this.allowedExtensionsField = value;
                this.RaisePropertyChanged("allowedExtensions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string caseCommentEmailTemplate {
            get {
                return this.caseCommentEmailTemplateField;
            }
            set {
                this.caseCommentEmailTemplateField = value;
                this.RaisePropertyChanged("caseCommentEmailTemplate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string changePasswordTemplate {
            get {
                return this.changePasswordTemplateField;
            }
            set {
                this.changePasswordTemplateField = value;
                this.RaisePropertyChanged("changePasswordTemplate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public CommunityRoles communityRoles {
            get {
                return this.communityRolesField;
            }
            set {
                this.communityRolesField = value;
                this.RaisePropertyChanged("communityRoles");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool disableReputationRecordConversations {
            get {
                return this.disableReputationRecordConversationsField;
            }
            set {
                this.disableReputationRecordConversationsField = value;
                this.RaisePropertyChanged("disableReputationRecordConversations");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool disableReputationRecordConversationsSpecified {
            get {
                return this.disableReputationRecordConversationsFieldSpecified;
            }
            set {
                this.disableReputationRecordConversationsFieldSpecified = value;
                this.RaisePropertyChanged("disableReputationRecordConversationsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string emailFooterLogo {
            get {
                return this.emailFooterLogoField;
            }
            set {
                this.emailFooterLogoField = value;
                this.RaisePropertyChanged("emailFooterLogo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string emailFooterText {
            get {
                return this.emailFooterTextField;
            }
            set {
                this.emailFooterTextField = value;
                this.RaisePropertyChanged("emailFooterText");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string emailSenderAddress {
            get {
                return this.emailSenderAddressField;
            }
            set {
                this.emailSenderAddressField = value;
                this.RaisePropertyChanged("emailSenderAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string emailSenderName {
            get {
                return this.emailSenderNameField;
            }
            set {
                this.emailSenderNameField = value;
                this.RaisePropertyChanged("emailSenderName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool enableCustomVFErrorPageOverrides {
            get {
                return this.enableCustomVFErrorPageOverridesField;
            }
            set {
                this.enableCustomVFErrorPageOverridesField = value;
                this.RaisePropertyChanged("enableCustomVFErrorPageOverrides");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableCustomVFErrorPageOverridesSpecified {
            get {
                return this.enableCustomVFErrorPageOverridesFieldSpecified;
            }
            set {
                this.enableCustomVFErrorPageOverridesFieldSpecified = value;
                this.RaisePropertyChanged("enableCustomVFErrorPageOverridesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool enableDirectMessages {
            get {
                return this.enableDirectMessagesField;
            }
            set {
                this.enableDirectMessagesField = value;
                this.RaisePropertyChanged("enableDirectMessages");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableDirectMessagesSpecified {
            get {
                return this.enableDirectMessagesFieldSpecified;
            }
            set {
                this.enableDirectMessagesFieldSpecified = value;
                this.RaisePropertyChanged("enableDirectMessagesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public bool enableGuestChatter {
            get {
                return this.enableGuestChatterField;
            }
            set {
                this.enableGuestChatterField = value;
                this.RaisePropertyChanged("enableGuestChatter");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGuestChatterSpecified {
            get {
                return this.enableGuestChatterFieldSpecified;
            }
            set {
                this.enableGuestChatterFieldSpecified = value;
                this.RaisePropertyChanged("enableGuestChatterSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool enableGuestFileAccess {
            get {
                return this.enableGuestFileAccessField;
            }
            set {
                this.enableGuestFileAccessField = value;
                this.RaisePropertyChanged("enableGuestFileAccess");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGuestFileAccessSpecified {
            get {
                return this.enableGuestFileAccessFieldSpecified;
            }
            set {
                this.enableGuestFileAccessFieldSpecified = value;
                this.RaisePropertyChanged("enableGuestFileAccessSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public bool enableGuestMemberVisibility {
            get {
                return this.enableGuestMemberVisibilityField;
            }
            set {
                this.enableGuestMemberVisibilityField = value;
                this.RaisePropertyChanged("enableGuestMemberVisibility");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGuestMemberVisibilitySpecified {
            get {
                return this.enableGuestMemberVisibilityFieldSpecified;
            }
            set {
                this.enableGuestMemberVisibilityFieldSpecified = value;
                this.RaisePropertyChanged("enableGuestMemberVisibilitySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool enableInvitation {
            get {
                return this.enableInvitationField;
            }
            set {
                this.enableInvitationField = value;
                this.RaisePropertyChanged("enableInvitation");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableInvitationSpecified {
            get {
                return this.enableInvitationFieldSpecified;
            }
            set {
                this.enableInvitationFieldSpecified = value;
                this.RaisePropertyChanged("enableInvitationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool enableKnowledgeable {
            get {
                return this.enableKnowledgeableField;
            }
            set {
                this.enableKnowledgeableField = value;
                this.RaisePropertyChanged("enableKnowledgeable");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableKnowledgeableSpecified {
            get {
                return this.enableKnowledgeableFieldSpecified;
            }
            set {
                this.enableKnowledgeableFieldSpecified = value;
                this.RaisePropertyChanged("enableKnowledgeableSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool enableMemberVisibility {
            get {
                return this.enableMemberVisibilityField;
            }
            set {
                this.enableMemberVisibilityField = value;
                this.RaisePropertyChanged("enableMemberVisibility");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableMemberVisibilitySpecified {
            get {
                return this.enableMemberVisibilityFieldSpecified;
            }
            set {
                this.enableMemberVisibilityFieldSpecified = value;
                this.RaisePropertyChanged("enableMemberVisibilitySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public bool enableNicknameDisplay {
            get {
                return this.enableNicknameDisplayField;
            }
            set {
                this.enableNicknameDisplayField = value;
                this.RaisePropertyChanged("enableNicknameDisplay");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableNicknameDisplaySpecified {
            get {
                return this.enableNicknameDisplayFieldSpecified;
            }
            set {
                this.enableNicknameDisplayFieldSpecified = value;
                this.RaisePropertyChanged("enableNicknameDisplaySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public bool enablePrivateMessages {
            get {
                return this.enablePrivateMessagesField;
            }
            set {
                this.enablePrivateMessagesField = value;
                this.RaisePropertyChanged("enablePrivateMessages");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enablePrivateMessagesSpecified {
            get {
                return this.enablePrivateMessagesFieldSpecified;
            }
            set {
                this.enablePrivateMessagesFieldSpecified = value;
                this.RaisePropertyChanged("enablePrivateMessagesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public bool enableReputation {
            get {
                return this.enableReputationField;
            }
            set {
                this.enableReputationField = value;
                this.RaisePropertyChanged("enableReputation");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableReputationSpecified {
            get {
                return this.enableReputationFieldSpecified;
            }
            set {
                this.enableReputationFieldSpecified = value;
                this.RaisePropertyChanged("enableReputationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public bool enableShowAllNetworkSettings {
            get {
                return this.enableShowAllNetworkSettingsField;
            }
            set {
                this.enableShowAllNetworkSettingsField = value;
                this.RaisePropertyChanged("enableShowAllNetworkSettings");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableShowAllNetworkSettingsSpecified {
            get {
                return this.enableShowAllNetworkSettingsFieldSpecified;
            }
            set {
                this.enableShowAllNetworkSettingsFieldSpecified = value;
                this.RaisePropertyChanged("enableShowAllNetworkSettingsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public bool enableSiteAsContainer {
            get {
                return this.enableSiteAsContainerField;
            }
            set {
                this.enableSiteAsContainerField = value;
                this.RaisePropertyChanged("enableSiteAsContainer");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSiteAsContainerSpecified {
            get {
                return this.enableSiteAsContainerFieldSpecified;
            }
            set {
                this.enableSiteAsContainerFieldSpecified = value;
                this.RaisePropertyChanged("enableSiteAsContainerSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public bool enableTalkingAboutStats {
            get {
                return this.enableTalkingAboutStatsField;
            }
            set {
                this.enableTalkingAboutStatsField = value;
                this.RaisePropertyChanged("enableTalkingAboutStats");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableTalkingAboutStatsSpecified {
            get {
                return this.enableTalkingAboutStatsFieldSpecified;
            }
            set {
                this.enableTalkingAboutStatsFieldSpecified = value;
                this.RaisePropertyChanged("enableTalkingAboutStatsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public bool enableTopicAssignmentRules {
            get {
                return this.enableTopicAssignmentRulesField;
            }
            set {
                this.enableTopicAssignmentRulesField = value;
                this.RaisePropertyChanged("enableTopicAssignmentRules");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableTopicAssignmentRulesSpecified {
            get {
                return this.enableTopicAssignmentRulesFieldSpecified;
            }
            set {
                this.enableTopicAssignmentRulesFieldSpecified = value;
                this.RaisePropertyChanged("enableTopicAssignmentRulesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public bool enableTopicSuggestions {
            get {
                return this.enableTopicSuggestionsField;
            }
            set {
                this.enableTopicSuggestionsField = value;
                this.RaisePropertyChanged("enableTopicSuggestions");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableTopicSuggestionsSpecified {
            get {
                return this.enableTopicSuggestionsFieldSpecified;
            }
            set {
                this.enableTopicSuggestionsFieldSpecified = value;
                this.RaisePropertyChanged("enableTopicSuggestionsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public bool enableUpDownVote {
            get {
                return this.enableUpDownVoteField;
            }
            set {
                this.enableUpDownVoteField = value;
                this.RaisePropertyChanged("enableUpDownVote");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableUpDownVoteSpecified {
            get {
                return this.enableUpDownVoteFieldSpecified;
            }
            set {
                this.enableUpDownVoteFieldSpecified = value;
                this.RaisePropertyChanged("enableUpDownVoteSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string feedChannel {
            get {
                return this.feedChannelField;
            }
            set {
                this.feedChannelField = value;
                this.RaisePropertyChanged("feedChannel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string forgotPasswordTemplate {
            get {
                return this.forgotPasswordTemplateField;
            }
            set {
                this.forgotPasswordTemplateField = value;
                this.RaisePropertyChanged("forgotPasswordTemplate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public bool gatherCustomerSentimentData {
            get {
                return this.gatherCustomerSentimentDataField;
            }
            set {
                this.gatherCustomerSentimentDataField = value;
                this.RaisePropertyChanged("gatherCustomerSentimentData");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gatherCustomerSentimentDataSpecified {
            get {
                return this.gatherCustomerSentimentDataFieldSpecified;
            }
            set {
                this.gatherCustomerSentimentDataFieldSpecified = value;
                this.RaisePropertyChanged("gatherCustomerSentimentDataSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string lockoutTemplate {
            get {
                return this.lockoutTemplateField;
            }
            set {
                this.lockoutTemplateField = value;
                this.RaisePropertyChanged("lockoutTemplate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string logoutUrl {
            get {
                return this.logoutUrlField;
            }
            set {
                this.logoutUrlField = value;
                this.RaisePropertyChanged("logoutUrl");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public int maxFileSizeKb {
            get {
                return this.maxFileSizeKbField;
            }
            set {
                this.maxFileSizeKbField = value;
                this.RaisePropertyChanged("maxFileSizeKb");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxFileSizeKbSpecified {
            get {
                return this.maxFileSizeKbFieldSpecified;
            }
            set {
                this.maxFileSizeKbFieldSpecified = value;
                this.RaisePropertyChanged("maxFileSizeKbSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=35)]
        [System.Xml.Serialization.XmlArrayItemAttribute("navigationMenuItem", IsNullable=false)]
        public NavigationMenuItem[] navigationLinkSet {
            get {
                return this.navigationLinkSetField;
            }
            set {
                this.navigationLinkSetField = value;
                this.RaisePropertyChanged("navigationLinkSet");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public NetworkMemberGroup networkMemberGroups {
            get {
                return this.networkMemberGroupsField;
            }
            set {
                this.networkMemberGroupsField = value;
                this.RaisePropertyChanged("networkMemberGroups");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public NetworkPageOverride networkPageOverrides {
            get {
                return this.networkPageOverridesField;
            }
            set {
                this.networkPageOverridesField = value;
                this.RaisePropertyChanged("networkPageOverrides");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string newSenderAddress {
            get {
                return this.newSenderAddressField;
            }
            set {
                this.newSenderAddressField = value;
                this.RaisePropertyChanged("newSenderAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string picassoSite {
            get {
                return this.picassoSiteField;
            }
            set {
                this.picassoSiteField = value;
                this.RaisePropertyChanged("picassoSite");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=40)]
        [System.Xml.Serialization.XmlArrayItemAttribute("recommendationAudienceDetails", IsNullable=false)]
        public RecommendationAudienceDetail[] recommendationAudience {
            get {
                return this.recommendationAudienceField;
            }
            set {
                this.recommendationAudienceField = value;
                this.RaisePropertyChanged("recommendationAudience");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=41)]
        [System.Xml.Serialization.XmlArrayItemAttribute("recommendationDefinitionDetails", IsNullable=false)]
        public RecommendationDefinitionDetail[] recommendationDefinition {
            get {
                return this.recommendationDefinitionField;
            }
            set {
                this.recommendationDefinitionField = value;
                this.RaisePropertyChanged("recommendationDefinition");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=42)]
        [System.Xml.Serialization.XmlArrayItemAttribute("level", IsNullable=false)]
        public ReputationLevel[] reputationLevels {
            get {
                return this.reputationLevelsField;
            }
            set {
                this.reputationLevelsField = value;
                this.RaisePropertyChanged("reputationLevels");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=43)]
        [System.Xml.Serialization.XmlArrayItemAttribute("pointsRule", IsNullable=false)]
        public ReputationPointsRule[] reputationPointsRules {
            get {
                return this.reputationPointsRulesField;
            }
            set {
                this.reputationPointsRulesField = value;
                this.RaisePropertyChanged("reputationPointsRules");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public string selfRegProfile {
            get {
                return this.selfRegProfileField;
            }
            set {
                this.selfRegProfileField = value;
                this.RaisePropertyChanged("selfRegProfile");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public bool selfRegistration {
            get {
                return this.selfRegistrationField;
            }
            set {
                this.selfRegistrationField = value;
                this.RaisePropertyChanged("selfRegistration");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool selfRegistrationSpecified {
            get {
                return this.selfRegistrationFieldSpecified;
            }
            set {
                this.selfRegistrationFieldSpecified = value;
                this.RaisePropertyChanged("selfRegistrationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public bool sendWelcomeEmail {
            get {
                return this.sendWelcomeEmailField;
            }
            set {
                this.sendWelcomeEmailField = value;
                this.RaisePropertyChanged("sendWelcomeEmail");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sendWelcomeEmailSpecified {
            get {
                return this.sendWelcomeEmailFieldSpecified;
            }
            set {
                this.sendWelcomeEmailFieldSpecified = value;
                this.RaisePropertyChanged("sendWelcomeEmailSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public string site {
            get {
                return this.siteField;
            }
            set {
                this.siteField = value;
                this.RaisePropertyChanged("site");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=48)]
        public NetworkStatus status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("status");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=49)]
        public NetworkTabSet tabs {
            get {
                return this.tabsField;
            }
            set {
                this.tabsField = value;
                this.RaisePropertyChanged("tabs");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=50)]
        public string urlPathPrefix {
            get {
                return this.urlPathPrefixField;
            }
            set {
                this.urlPathPrefixField = value;
                this.RaisePropertyChanged("urlPathPrefix");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=51)]
        public string verificationTemplate {
            get {
                return this.verificationTemplateField;
            }
            set {
                this.verificationTemplateField = value;
                this.RaisePropertyChanged("verificationTemplate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=52)]
        public string welcomeTemplate {
            get {
                return this.welcomeTemplateField;
            }
            set {
                this.welcomeTemplateField = value;
                this.RaisePropertyChanged("welcomeTemplate");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class CommunityRoles : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string customerUserRoleField;
        
        private string employeeUserRoleField;
        
        private string partnerUserRoleField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string customerUserRole {
            get {
                return this.customerUserRoleField;
            }
            set {
                this.customerUserRoleField = value;
                this.RaisePropertyChanged("customerUserRole");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string employeeUserRole {
            get {
                return this.employeeUserRoleField;
            }
            set {
                this.employeeUserRoleField = value;
                this.RaisePropertyChanged("employeeUserRole");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string partnerUserRole {
            get {
                return this.partnerUserRoleField;
            }
            set {
                this.partnerUserRoleField = value;
                this.RaisePropertyChanged("partnerUserRole");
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
    public partial class NavigationMenuItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string defaultListViewIdField;
        
        private string labelField;
        
        private NavigationMenuItemBranding menuItemBrandingField;
        
        private int positionField;
        
        private bool publiclyAvailableField;
        
        private bool publiclyAvailableFieldSpecified;
        
        private NavigationMenuItem[] subMenuField;
        
        private string targetField;
        
        private string targetPreferenceField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string defaultListViewId {
            get {
                return this.defaultListViewIdField;
            }
            set {
                this.defaultListViewIdField = value;
                this.RaisePropertyChanged("defaultListViewId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("label");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public NavigationMenuItemBranding menuItemBranding {
            get {
                return this.menuItemBrandingField;
            }
            set {
                this.menuItemBrandingField = value;
                this.RaisePropertyChanged("menuItemBranding");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
                this.RaisePropertyChanged("position");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool publiclyAvailable {
            get {
                return this.publiclyAvailableField;
            }
            set {
                this.publiclyAvailableField = value;
                this.RaisePropertyChanged("publiclyAvailable");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool publiclyAvailableSpecified {
            get {
                return this.publiclyAvailableFieldSpecified;
            }
            set {
                this.publiclyAvailableFieldSpecified = value;
                this.RaisePropertyChanged("publiclyAvailableSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("navigationMenuItem", IsNullable=false)]
        public NavigationMenuItem[] subMenu {
            get {
                return this.subMenuField;
            }
            set {
                this.subMenuField = value;
                this.RaisePropertyChanged("subMenu");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
                this.RaisePropertyChanged("target");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string targetPreference {
            get {
                return this.targetPreferenceField;
            }
            set {
                this.targetPreferenceField = value;
                this.RaisePropertyChanged("targetPreference");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("type");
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
