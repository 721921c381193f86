using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class LightningExperienceSettings : Metadata
    {

        private string activeThemeNameField;

        private bool enableAccessCheckCrucPrefField;

        private bool enableAccessCheckCrucPrefFieldSpecified;

        private bool enableApiUserLtngOutAccessPrefField;

        private bool enableApiUserLtngOutAccessPrefFieldSpecified;

        private bool enableAuraCDNPrefField;

        private bool enableAuraCDNPrefFieldSpecified;

        private bool enableAuraDepAccessChksCRUCPrefField;

        private bool enableAuraDepAccessChksCRUCPrefFieldSpecified;

        private bool enableFeedbackInMobileField;

        private bool enableFeedbackInMobileFieldSpecified;

        private bool enableGoogleSheetsForSfdcEnabledField;

        private bool enableGoogleSheetsForSfdcEnabledFieldSpecified;

        private bool enableIE11DeprecationMsgHiddenField;

        private bool enableIE11DeprecationMsgHiddenFieldSpecified;

        private bool enableIE11LEXCrucPrefField;

        private bool enableIE11LEXCrucPrefFieldSpecified;

        private bool enableInAppTooltipsField;

        private bool enableInAppTooltipsFieldSpecified;

        private bool enableLEXExtensionComponentCustomizationField;

        private bool enableLEXExtensionComponentCustomizationFieldSpecified;

        private bool enableLEXExtensionDarkModeField;

        private bool enableLEXExtensionDarkModeFieldSpecified;

        private bool enableLEXExtensionInlineEditModifierField;

        private bool enableLEXExtensionInlineEditModifierFieldSpecified;

        private bool enableLEXExtensionLinkGrabberField;

        private bool enableLEXExtensionLinkGrabberFieldSpecified;

        private bool enableLEXExtensionRelatedListsField;

        private bool enableLEXExtensionRelatedListsFieldSpecified;

        private bool enableLEXExtensionRequiredFieldsField;

        private bool enableLEXExtensionRequiredFieldsFieldSpecified;

        private bool enableLEXExtensionTrailheadField;

        private bool enableLEXExtensionTrailheadFieldSpecified;

        private bool enableLEXOnIpadEnabledField;

        private bool enableLEXOnIpadEnabledFieldSpecified;

        private bool enableLexEndUsersNoSwitchingField;

        private bool enableLexEndUsersNoSwitchingFieldSpecified;

        private bool enableLightningPrintableViewField;

        private bool enableLightningPrintableViewFieldSpecified;

        private bool enableNavPersonalizationOptOutField;

        private bool enableNavPersonalizationOptOutFieldSpecified;

        private bool enableRemoveThemeBrandBannerField;

        private bool enableRemoveThemeBrandBannerFieldSpecified;

        private bool enableS1BannerPrefField;

        private bool enableS1BannerPrefFieldSpecified;

        private bool enableS1BrowserEnabledField;

        private bool enableS1BrowserEnabledFieldSpecified;

        private bool enableS1DesktopEnabledField;

        private bool enableS1DesktopEnabledFieldSpecified;

        private bool enableS1UiLoggingEnabledField;

        private bool enableS1UiLoggingEnabledFieldSpecified;

        private bool enableSkypeChatEnabledField;

        private bool enableSkypeChatEnabledFieldSpecified;

        private bool enableSparkAllUsersField;

        private bool enableSparkAllUsersFieldSpecified;

        private bool enableSparkConversationEnabledField;

        private bool enableSparkConversationEnabledFieldSpecified;

        private bool enableSplitViewOnStandardField;

        private bool enableSplitViewOnStandardFieldSpecified;

        private bool enableTryLightningOptOutField;

        private bool enableTryLightningOptOutFieldSpecified;

        private bool enableUseS1AlohaDesktopField;

        private bool enableUseS1AlohaDesktopFieldSpecified;

        private bool enableUsersAreLightningOnlyField;

        private bool enableUsersAreLightningOnlyFieldSpecified;

        private bool enableWebExEnabledField;

        private bool enableWebExEnabledFieldSpecified;

        private bool enableWebexAllUsersField;

        private bool enableWebexAllUsersFieldSpecified;

        private bool isLEXExtensionComponentCustomizationOffField;

        private bool isLEXExtensionComponentCustomizationOffFieldSpecified;

        private bool isLEXExtensionDarkModeOffField;

        private bool isLEXExtensionDarkModeOffFieldSpecified;

        private bool isLEXExtensionLinkGrabberOffField;

        private bool isLEXExtensionLinkGrabberOffFieldSpecified;

        private bool isLEXExtensionOffField;

        private bool isLEXExtensionOffFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string activeThemeName
        {
            get
            {
                return this.activeThemeNameField;
            }
            set
            {
                this.activeThemeNameField = value;
                this.RaisePropertyChanged("activeThemeName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public bool enableAccessCheckCrucPref
        {
            get
            {
                return this.enableAccessCheckCrucPrefField;
            }
            set
            {
                this.enableAccessCheckCrucPrefField = value;
                this.RaisePropertyChanged("enableAccessCheckCrucPref");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableAccessCheckCrucPrefSpecified
        {
            get
            {
                return this.enableAccessCheckCrucPrefFieldSpecified;
            }
            set
            {
                this.enableAccessCheckCrucPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableAccessCheckCrucPrefSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public bool enableApiUserLtngOutAccessPref
        {
            get
            {
                return this.enableApiUserLtngOutAccessPrefField;
            }
            set
            {
                this.enableApiUserLtngOutAccessPrefField = value;
                this.RaisePropertyChanged("enableApiUserLtngOutAccessPref");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableApiUserLtngOutAccessPrefSpecified
        {
            get
            {
                return this.enableApiUserLtngOutAccessPrefFieldSpecified;
            }
            set
            {
                this.enableApiUserLtngOutAccessPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableApiUserLtngOutAccessPrefSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public bool enableAuraCDNPref
        {
            get
            {
                return this.enableAuraCDNPrefField;
            }
            set
            {
                this.enableAuraCDNPrefField = value;
                this.RaisePropertyChanged("enableAuraCDNPref");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableAuraCDNPrefSpecified
        {
            get
            {
                return this.enableAuraCDNPrefFieldSpecified;
            }
            set
            {
                this.enableAuraCDNPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableAuraCDNPrefSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public bool enableAuraDepAccessChksCRUCPref
        {
            get
            {
                return this.enableAuraDepAccessChksCRUCPrefField;
            }
            set
            {
                this.enableAuraDepAccessChksCRUCPrefField = value;
                this.RaisePropertyChanged("enableAuraDepAccessChksCRUCPref");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableAuraDepAccessChksCRUCPrefSpecified
        {
            get
            {
                return this.enableAuraDepAccessChksCRUCPrefFieldSpecified;
            }
            set
            {
                this.enableAuraDepAccessChksCRUCPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableAuraDepAccessChksCRUCPrefSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public bool enableFeedbackInMobile
        {
            get
            {
                return this.enableFeedbackInMobileField;
            }
            set
            {
                this.enableFeedbackInMobileField = value;
                this.RaisePropertyChanged("enableFeedbackInMobile");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableFeedbackInMobileSpecified
        {
            get
            {
                return this.enableFeedbackInMobileFieldSpecified;
            }
            set
            {
                this.enableFeedbackInMobileFieldSpecified = value;
                this.RaisePropertyChanged("enableFeedbackInMobileSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public bool enableGoogleSheetsForSfdcEnabled
        {
            get
            {
                return this.enableGoogleSheetsForSfdcEnabledField;
            }
            set
            {
                this.enableGoogleSheetsForSfdcEnabledField = value;
                this.RaisePropertyChanged("enableGoogleSheetsForSfdcEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGoogleSheetsForSfdcEnabledSpecified
        {
            get
            {
                return this.enableGoogleSheetsForSfdcEnabledFieldSpecified;
            }
            set
            {
                this.enableGoogleSheetsForSfdcEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableGoogleSheetsForSfdcEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public bool enableIE11DeprecationMsgHidden
        {
            get
            {
                return this.enableIE11DeprecationMsgHiddenField;
            }
            set
            {
                this.enableIE11DeprecationMsgHiddenField = value;
                this.RaisePropertyChanged("enableIE11DeprecationMsgHidden");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIE11DeprecationMsgHiddenSpecified
        {
            get
            {
                return this.enableIE11DeprecationMsgHiddenFieldSpecified;
            }
            set
            {
                this.enableIE11DeprecationMsgHiddenFieldSpecified = value;
                this.RaisePropertyChanged("enableIE11DeprecationMsgHiddenSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public bool enableIE11LEXCrucPref
        {
            get
            {
                return this.enableIE11LEXCrucPrefField;
            }
            set
            {
                this.enableIE11LEXCrucPrefField = value;
                this.RaisePropertyChanged("enableIE11LEXCrucPref");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIE11LEXCrucPrefSpecified
        {
            get
            {
                return this.enableIE11LEXCrucPrefFieldSpecified;
            }
            set
            {
                this.enableIE11LEXCrucPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableIE11LEXCrucPrefSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public bool enableInAppTooltips
        {
            get
            {
                return this.enableInAppTooltipsField;
            }
            set
            {
                this.enableInAppTooltipsField = value;
                this.RaisePropertyChanged("enableInAppTooltips");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableInAppTooltipsSpecified
        {
            get
            {
                return this.enableInAppTooltipsFieldSpecified;
            }
            set
            {
                this.enableInAppTooltipsFieldSpecified = value;
                this.RaisePropertyChanged("enableInAppTooltipsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public bool enableLEXExtensionComponentCustomization
        {
            get
            {
                return this.enableLEXExtensionComponentCustomizationField;
            }
            set
            {
                this.enableLEXExtensionComponentCustomizationField = value;
                this.RaisePropertyChanged("enableLEXExtensionComponentCustomization");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLEXExtensionComponentCustomizationSpecified
        {
            get
            {
                return this.enableLEXExtensionComponentCustomizationFieldSpecified;
            }
            set
            {
                this.enableLEXExtensionComponentCustomizationFieldSpecified = value;
                this.RaisePropertyChanged("enableLEXExtensionComponentCustomizationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public bool enableLEXExtensionDarkMode
        {
            get
            {
                return this.enableLEXExtensionDarkModeField;
            }
            set
            {
                this.enableLEXExtensionDarkModeField = value;
                this.RaisePropertyChanged("enableLEXExtensionDarkMode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLEXExtensionDarkModeSpecified
        {
            get
            {
                return this.enableLEXExtensionDarkModeFieldSpecified;
            }
            set
            {
                this.enableLEXExtensionDarkModeFieldSpecified = value;
                this.RaisePropertyChanged("enableLEXExtensionDarkModeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public bool enableLEXExtensionInlineEditModifier
        {
            get
            {
                return this.enableLEXExtensionInlineEditModifierField;
            }
            set
            {
                this.enableLEXExtensionInlineEditModifierField = value;
                this.RaisePropertyChanged("enableLEXExtensionInlineEditModifier");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLEXExtensionInlineEditModifierSpecified
        {
            get
            {
                return this.enableLEXExtensionInlineEditModifierFieldSpecified;
            }
            set
            {
                this.enableLEXExtensionInlineEditModifierFieldSpecified = value;
                this.RaisePropertyChanged("enableLEXExtensionInlineEditModifierSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public bool enableLEXExtensionLinkGrabber
        {
            get
            {
                return this.enableLEXExtensionLinkGrabberField;
            }
            set
            {
                this.enableLEXExtensionLinkGrabberField = value;
                this.RaisePropertyChanged("enableLEXExtensionLinkGrabber");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLEXExtensionLinkGrabberSpecified
        {
            get
            {
                return this.enableLEXExtensionLinkGrabberFieldSpecified;
            }
            set
            {
                this.enableLEXExtensionLinkGrabberFieldSpecified = value;
                this.RaisePropertyChanged("enableLEXExtensionLinkGrabberSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        public bool enableLEXExtensionRelatedLists
        {
            get
            {
                return this.enableLEXExtensionRelatedListsField;
            }
            set
            {
                this.enableLEXExtensionRelatedListsField = value;
                this.RaisePropertyChanged("enableLEXExtensionRelatedLists");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLEXExtensionRelatedListsSpecified
        {
            get
            {
                return this.enableLEXExtensionRelatedListsFieldSpecified;
            }
            set
            {
                this.enableLEXExtensionRelatedListsFieldSpecified = value;
                this.RaisePropertyChanged("enableLEXExtensionRelatedListsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
        public bool enableLEXExtensionRequiredFields
        {
            get
            {
                return this.enableLEXExtensionRequiredFieldsField;
            }
            set
            {
                this.enableLEXExtensionRequiredFieldsField = value;
                this.RaisePropertyChanged("enableLEXExtensionRequiredFields");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLEXExtensionRequiredFieldsSpecified
        {
            get
            {
                return this.enableLEXExtensionRequiredFieldsFieldSpecified;
            }
            set
            {
                this.enableLEXExtensionRequiredFieldsFieldSpecified = value;
                this.RaisePropertyChanged("enableLEXExtensionRequiredFieldsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 16)]
        public bool enableLEXExtensionTrailhead
        {
            get
            {
                return this.enableLEXExtensionTrailheadField;
            }
            set
            {
                this.enableLEXExtensionTrailheadField = value;
                this.RaisePropertyChanged("enableLEXExtensionTrailhead");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLEXExtensionTrailheadSpecified
        {
            get
            {
                return this.enableLEXExtensionTrailheadFieldSpecified;
            }
            set
            {
                this.enableLEXExtensionTrailheadFieldSpecified = value;
                this.RaisePropertyChanged("enableLEXExtensionTrailheadSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 17)]
        public bool enableLEXOnIpadEnabled
        {
            get
            {
                return this.enableLEXOnIpadEnabledField;
            }
            set
            {
                this.enableLEXOnIpadEnabledField = value;
                this.RaisePropertyChanged("enableLEXOnIpadEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLEXOnIpadEnabledSpecified
        {
            get
            {
                return this.enableLEXOnIpadEnabledFieldSpecified;
            }
            set
            {
                this.enableLEXOnIpadEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableLEXOnIpadEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 18)]
        public bool enableLexEndUsersNoSwitching
        {
            get
            {
                return this.enableLexEndUsersNoSwitchingField;
            }
            set
            {
                this.enableLexEndUsersNoSwitchingField = value;
                this.RaisePropertyChanged("enableLexEndUsersNoSwitching");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLexEndUsersNoSwitchingSpecified
        {
            get
            {
                return this.enableLexEndUsersNoSwitchingFieldSpecified;
            }
            set
            {
                this.enableLexEndUsersNoSwitchingFieldSpecified = value;
                this.RaisePropertyChanged("enableLexEndUsersNoSwitchingSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 19)]
        public bool enableLightningPrintableView
        {
            get
            {
                return this.enableLightningPrintableViewField;
            }
            set
            {
                this.enableLightningPrintableViewField = value;
                this.RaisePropertyChanged("enableLightningPrintableView");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableLightningPrintableViewSpecified
        {
            get
            {
                return this.enableLightningPrintableViewFieldSpecified;
            }
            set
            {
                this.enableLightningPrintableViewFieldSpecified = value;
                this.RaisePropertyChanged("enableLightningPrintableViewSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 20)]
        public bool enableNavPersonalizationOptOut
        {
            get
            {
                return this.enableNavPersonalizationOptOutField;
            }
            set
            {
                this.enableNavPersonalizationOptOutField = value;
                this.RaisePropertyChanged("enableNavPersonalizationOptOut");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableNavPersonalizationOptOutSpecified
        {
            get
            {
                return this.enableNavPersonalizationOptOutFieldSpecified;
            }
            set
            {
                this.enableNavPersonalizationOptOutFieldSpecified = value;
                this.RaisePropertyChanged("enableNavPersonalizationOptOutSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 21)]
        public bool enableRemoveThemeBrandBanner
        {
            get
            {
                return this.enableRemoveThemeBrandBannerField;
            }
            set
            {
                this.enableRemoveThemeBrandBannerField = value;
                this.RaisePropertyChanged("enableRemoveThemeBrandBanner");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableRemoveThemeBrandBannerSpecified
        {
            get
            {
                return this.enableRemoveThemeBrandBannerFieldSpecified;
            }
            set
            {
                this.enableRemoveThemeBrandBannerFieldSpecified = value;
                this.RaisePropertyChanged("enableRemoveThemeBrandBannerSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 22)]
        public bool enableS1BannerPref
        {
            get
            {
                return this.enableS1BannerPrefField;
            }
            set
            {
                this.enableS1BannerPrefField = value;
                this.RaisePropertyChanged("enableS1BannerPref");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableS1BannerPrefSpecified
        {
            get
            {
                return this.enableS1BannerPrefFieldSpecified;
            }
            set
            {
                this.enableS1BannerPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableS1BannerPrefSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 23)]
        public bool enableS1BrowserEnabled
        {
            get
            {
                return this.enableS1BrowserEnabledField;
            }
            set
            {
                this.enableS1BrowserEnabledField = value;
                this.RaisePropertyChanged("enableS1BrowserEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableS1BrowserEnabledSpecified
        {
            get
            {
                return this.enableS1BrowserEnabledFieldSpecified;
            }
            set
            {
                this.enableS1BrowserEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableS1BrowserEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 24)]
        public bool enableS1DesktopEnabled
        {
            get
            {
                return this.enableS1DesktopEnabledField;
            }
            set
            {
                this.enableS1DesktopEnabledField = value;
                this.RaisePropertyChanged("enableS1DesktopEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableS1DesktopEnabledSpecified
        {
            get
            {
                return this.enableS1DesktopEnabledFieldSpecified;
            }
            set
            {
                this.enableS1DesktopEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableS1DesktopEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 25)]
        public bool enableS1UiLoggingEnabled
        {
            get
            {
                return this.enableS1UiLoggingEnabledField;
            }
            set
            {
                this.enableS1UiLoggingEnabledField = value;
                this.RaisePropertyChanged("enableS1UiLoggingEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableS1UiLoggingEnabledSpecified
        {
            get
            {
                return this.enableS1UiLoggingEnabledFieldSpecified;
            }
            set
            {
                this.enableS1UiLoggingEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableS1UiLoggingEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 26)]
        public bool enableSkypeChatEnabled
        {
            get
            {
                return this.enableSkypeChatEnabledField;
            }
            set
            {
                this.enableSkypeChatEnabledField = value;
                this.RaisePropertyChanged("enableSkypeChatEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSkypeChatEnabledSpecified
        {
            get
            {
                return this.enableSkypeChatEnabledFieldSpecified;
            }
            set
            {
                this.enableSkypeChatEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableSkypeChatEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 27)]
        public bool enableSparkAllUsers
        {
            get
            {
                return this.enableSparkAllUsersField;
            }
            set
            {
                this.enableSparkAllUsersField = value;
                this.RaisePropertyChanged("enableSparkAllUsers");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSparkAllUsersSpecified
        {
            get
            {
                return this.enableSparkAllUsersFieldSpecified;
            }
            set
            {
                this.enableSparkAllUsersFieldSpecified = value;
                this.RaisePropertyChanged("enableSparkAllUsersSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 28)]
        public bool enableSparkConversationEnabled
        {
            get
            {
                return this.enableSparkConversationEnabledField;
            }
            set
            {
                this.enableSparkConversationEnabledField = value;
                this.RaisePropertyChanged("enableSparkConversationEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSparkConversationEnabledSpecified
        {
            get
            {
                return this.enableSparkConversationEnabledFieldSpecified;
            }
            set
            {
                this.enableSparkConversationEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableSparkConversationEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 29)]
        public bool enableSplitViewOnStandard
        {
            get
            {
                return this.enableSplitViewOnStandardField;
            }
            set
            {
                this.enableSplitViewOnStandardField = value;
                this.RaisePropertyChanged("enableSplitViewOnStandard");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSplitViewOnStandardSpecified
        {
            get
            {
                return this.enableSplitViewOnStandardFieldSpecified;
            }
            set
            {
                this.enableSplitViewOnStandardFieldSpecified = value;
                this.RaisePropertyChanged("enableSplitViewOnStandardSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 30)]
        public bool enableTryLightningOptOut
        {
            get
            {
                return this.enableTryLightningOptOutField;
            }
            set
            {
                this.enableTryLightningOptOutField = value;
                this.RaisePropertyChanged("enableTryLightningOptOut");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableTryLightningOptOutSpecified
        {
            get
            {
                return this.enableTryLightningOptOutFieldSpecified;
            }
            set
            {
                this.enableTryLightningOptOutFieldSpecified = value;
                this.RaisePropertyChanged("enableTryLightningOptOutSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 31)]
        public bool enableUseS1AlohaDesktop
        {
            get
            {
                return this.enableUseS1AlohaDesktopField;
            }
            set
            {
                this.enableUseS1AlohaDesktopField = value;
                this.RaisePropertyChanged("enableUseS1AlohaDesktop");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableUseS1AlohaDesktopSpecified
        {
            get
            {
                return this.enableUseS1AlohaDesktopFieldSpecified;
            }
            set
            {
                this.enableUseS1AlohaDesktopFieldSpecified = value;
                this.RaisePropertyChanged("enableUseS1AlohaDesktopSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 32)]
        public bool enableUsersAreLightningOnly
        {
            get
            {
                return this.enableUsersAreLightningOnlyField;
            }
            set
            {
                this.enableUsersAreLightningOnlyField = value;
                this.RaisePropertyChanged("enableUsersAreLightningOnly");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableUsersAreLightningOnlySpecified
        {
            get
            {
                return this.enableUsersAreLightningOnlyFieldSpecified;
            }
            set
            {
                this.enableUsersAreLightningOnlyFieldSpecified = value;
                this.RaisePropertyChanged("enableUsersAreLightningOnlySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 33)]
        public bool enableWebExEnabled
        {
            get
            {
                return this.enableWebExEnabledField;
            }
            set
            {
                this.enableWebExEnabledField = value;
                this.RaisePropertyChanged("enableWebExEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableWebExEnabledSpecified
        {
            get
            {
                return this.enableWebExEnabledFieldSpecified;
            }
            set
            {
                this.enableWebExEnabledFieldSpecified = value;
                this.RaisePropertyChanged("enableWebExEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 34)]
        public bool enableWebexAllUsers
        {
            get
            {
                return this.enableWebexAllUsersField;
            }
            set
            {
                this.enableWebexAllUsersField = value;
                this.RaisePropertyChanged("enableWebexAllUsers");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableWebexAllUsersSpecified
        {
            get
            {
                return this.enableWebexAllUsersFieldSpecified;
            }
            set
            {
                this.enableWebexAllUsersFieldSpecified = value;
                this.RaisePropertyChanged("enableWebexAllUsersSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 35)]
        public bool isLEXExtensionComponentCustomizationOff
        {
            get
            {
                return this.isLEXExtensionComponentCustomizationOffField;
            }
            set
            {
                this.isLEXExtensionComponentCustomizationOffField = value;
                this.RaisePropertyChanged("isLEXExtensionComponentCustomizationOff");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isLEXExtensionComponentCustomizationOffSpecified
        {
            get
            {
                return this.isLEXExtensionComponentCustomizationOffFieldSpecified;
            }
            set
            {
                this.isLEXExtensionComponentCustomizationOffFieldSpecified = value;
                this.RaisePropertyChanged("isLEXExtensionComponentCustomizationOffSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 36)]
        public bool isLEXExtensionDarkModeOff
        {
            get
            {
                return this.isLEXExtensionDarkModeOffField;
            }
            set
            {
                this.isLEXExtensionDarkModeOffField = value;
                this.RaisePropertyChanged("isLEXExtensionDarkModeOff");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isLEXExtensionDarkModeOffSpecified
        {
            get
            {
                return this.isLEXExtensionDarkModeOffFieldSpecified;
            }
            set
            {
                this.isLEXExtensionDarkModeOffFieldSpecified = value;
                this.RaisePropertyChanged("isLEXExtensionDarkModeOffSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 37)]
        public bool isLEXExtensionLinkGrabberOff
        {
            get
            {
                return this.isLEXExtensionLinkGrabberOffField;
            }
            set
            {
                this.isLEXExtensionLinkGrabberOffField = value;
                this.RaisePropertyChanged("isLEXExtensionLinkGrabberOff");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isLEXExtensionLinkGrabberOffSpecified
        {
            get
            {
                return this.isLEXExtensionLinkGrabberOffFieldSpecified;
            }
            set
            {
                this.isLEXExtensionLinkGrabberOffFieldSpecified = value;
                this.RaisePropertyChanged("isLEXExtensionLinkGrabberOffSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 38)]
        public bool isLEXExtensionOff
        {
            get
            {
                return this.isLEXExtensionOffField;
            }
            set
            {
                this.isLEXExtensionOffField = value;
                this.RaisePropertyChanged("isLEXExtensionOff");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isLEXExtensionOffSpecified
        {
            get
            {
                return this.isLEXExtensionOffFieldSpecified;
            }
            set
            {
                this.isLEXExtensionOffFieldSpecified = value;
                this.RaisePropertyChanged("isLEXExtensionOffSpecified");
            }
        }
    }
}
