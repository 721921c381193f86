#pragma warning disable 1591

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class Prompt : Metadata {
        
        private string masterLabelField;
        
        private PromptVersion[] promptVersionsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string masterLabel {
            get {
                return this.masterLabelField;
            }
            set {
                this.masterLabelField = value;
                this.RaisePropertyChanged("masterLabel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("promptVersions", Order=1)]
        public PromptVersion[] promptVersions {
            get {
                return this.promptVersionsField;
            }
            set {
                this.promptVersionsField = value;
                this.RaisePropertyChanged("promptVersions");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class PromptVersion : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string actionButtonLabelField;
        
        private string actionButtonLinkField;
        
        private string bodyField;
        
        private string customApplicationField;
        
        private int delayDaysField;
        
        private string descriptionField;
        
        private string dismissButtonLabelField;
        
        private PromptDisplayPosition displayPositionField;
        
        private bool displayPositionFieldSpecified;
        
        private PromptDisplayType displayTypeField;

        private System.DateTime endDateField;
        
        private bool endDateFieldSpecified;
        
        private string headerField;
        
        private string indexWithIsPublishedField;
        
        private string indexWithoutIsPublishedField;
        
        private bool isPublishedField;
        
        private bool isPublishedFieldSpecified;
        
        private string masterLabelField;
        
        private string publishedByUserField;

        private System.DateTime publishedDateField;
        
        private bool publishedDateFieldSpecified;
        
        private bool shouldDisplayActionButtonField;
        
        private bool shouldIgnoreGlobalDelayField;
        
        private bool shouldIgnoreGlobalDelayFieldSpecified;

        private System.DateTime startDateField;
        
        private string targetAppDeveloperNameField;
        
        private string targetAppNamespacePrefixField;
        
        private string targetPageKey1Field;
        
        private string targetPageKey2Field;
        
        private string targetPageTypeField;
        
        private int timesToDisplayField;
        
        private string titleField;
        
        private UiFormulaRule uiFormulaRuleField;
        
        private PromptUserAccess userAccessField;
        
        private PromptUserProfileAccess userProfileAccessField;
        
        private bool userProfileAccessFieldSpecified;
        
        private int versionNumberField;
        
        private string videoLinkField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string actionButtonLabel {
            get {
                return this.actionButtonLabelField;
            }
            set {
                this.actionButtonLabelField = value;
                this.RaisePropertyChanged("actionButtonLabel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string actionButtonLink {
            get {
                return this.actionButtonLinkField;
            }
            set {
                this.actionButtonLinkField = value;
                this.RaisePropertyChanged("actionButtonLink");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
                this.RaisePropertyChanged("body");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string customApplication {
            get {
                return this.customApplicationField;
            }
            set {
                this.customApplicationField = value;
                this.RaisePropertyChanged("customApplication");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int delayDays {
            get {
                return this.delayDaysField;
            }
            set {
                this.delayDaysField = value;
                this.RaisePropertyChanged("delayDays");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string dismissButtonLabel {
            get {
                return this.dismissButtonLabelField;
            }
            set {
                this.dismissButtonLabelField = value;
                this.RaisePropertyChanged("dismissButtonLabel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public PromptDisplayPosition displayPosition {
            get {
                return this.displayPositionField;
            }
            set {
                this.displayPositionField = value;
                this.RaisePropertyChanged("displayPosition");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayPositionSpecified {
            get {
                return this.displayPositionFieldSpecified;
            }
            set {
                this.displayPositionFieldSpecified = value;
                this.RaisePropertyChanged("displayPositionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public PromptDisplayType displayType {
            get {
                return this.displayTypeField;
            }
            set {
                this.displayTypeField = value;
                this.RaisePropertyChanged("displayType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=9)]
        public System.DateTime endDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
                this.RaisePropertyChanged("endDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endDateSpecified {
            get {
                return this.endDateFieldSpecified;
            }
            set {
                this.endDateFieldSpecified = value;
                this.RaisePropertyChanged("endDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
                this.RaisePropertyChanged("header");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string indexWithIsPublished {
            get {
                return this.indexWithIsPublishedField;
            }
            set {
                this.indexWithIsPublishedField = value;
                this.RaisePropertyChanged("indexWithIsPublished");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string indexWithoutIsPublished {
            get {
                return this.indexWithoutIsPublishedField;
            }
            set {
                this.indexWithoutIsPublishedField = value;
                this.RaisePropertyChanged("indexWithoutIsPublished");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool isPublished {
            get {
                return this.isPublishedField;
            }
            set {
                this.isPublishedField = value;
                this.RaisePropertyChanged("isPublished");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isPublishedSpecified {
            get {
                return this.isPublishedFieldSpecified;
            }
            set {
                this.isPublishedFieldSpecified = value;
                this.RaisePropertyChanged("isPublishedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string masterLabel {
            get {
                return this.masterLabelField;
            }
            set {
                this.masterLabelField = value;
                this.RaisePropertyChanged("masterLabel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string publishedByUser {
            get {
                return this.publishedByUserField;
            }
            set {
                this.publishedByUserField = value;
                this.RaisePropertyChanged("publishedByUser");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=16)]
        public System.DateTime publishedDate {
            get {
                return this.publishedDateField;
            }
            set {
                this.publishedDateField = value;
                this.RaisePropertyChanged("publishedDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool publishedDateSpecified {
            get {
                return this.publishedDateFieldSpecified;
            }
            set {
                this.publishedDateFieldSpecified = value;
                this.RaisePropertyChanged("publishedDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool shouldDisplayActionButton {
            get {
                return this.shouldDisplayActionButtonField;
            }
            set {
                this.shouldDisplayActionButtonField = value;
                this.RaisePropertyChanged("shouldDisplayActionButton");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool shouldIgnoreGlobalDelay {
            get {
                return this.shouldIgnoreGlobalDelayField;
            }
            set {
                this.shouldIgnoreGlobalDelayField = value;
                this.RaisePropertyChanged("shouldIgnoreGlobalDelay");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shouldIgnoreGlobalDelaySpecified {
            get {
                return this.shouldIgnoreGlobalDelayFieldSpecified;
            }
            set {
                this.shouldIgnoreGlobalDelayFieldSpecified = value;
                this.RaisePropertyChanged("shouldIgnoreGlobalDelaySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=19)]
        public System.DateTime startDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
                this.RaisePropertyChanged("startDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string targetAppDeveloperName {
            get {
                return this.targetAppDeveloperNameField;
            }
            set {
                this.targetAppDeveloperNameField = value;
                this.RaisePropertyChanged("targetAppDeveloperName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string targetAppNamespacePrefix {
            get {
                return this.targetAppNamespacePrefixField;
            }
            set {
                this.targetAppNamespacePrefixField = value;
                this.RaisePropertyChanged("targetAppNamespacePrefix");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string targetPageKey1 {
            get {
                return this.targetPageKey1Field;
            }
            set {
                this.targetPageKey1Field = value;
                this.RaisePropertyChanged("targetPageKey1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string targetPageKey2 {
            get {
                return this.targetPageKey2Field;
            }
            set {
                this.targetPageKey2Field = value;
                this.RaisePropertyChanged("targetPageKey2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string targetPageType {
            get {
                return this.targetPageTypeField;
            }
            set {
                this.targetPageTypeField = value;
                this.RaisePropertyChanged("targetPageType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public int timesToDisplay {
            get {
                return this.timesToDisplayField;
            }
            set {
                this.timesToDisplayField = value;
                this.RaisePropertyChanged("timesToDisplay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
                this.RaisePropertyChanged("title");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public UiFormulaRule uiFormulaRule {
            get {
                return this.uiFormulaRuleField;
            }
            set {
                this.uiFormulaRuleField = value;
                this.RaisePropertyChanged("uiFormulaRule");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public PromptUserAccess userAccess {
            get {
                return this.userAccessField;
            }
            set {
                this.userAccessField = value;
                this.RaisePropertyChanged("userAccess");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public PromptUserProfileAccess userProfileAccess {
            get {
                return this.userProfileAccessField;
            }
            set {
                this.userProfileAccessField = value;
                this.RaisePropertyChanged("userProfileAccess");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool userProfileAccessSpecified {
            get {
                return this.userProfileAccessFieldSpecified;
            }
            set {
                this.userProfileAccessFieldSpecified = value;
                this.RaisePropertyChanged("userProfileAccessSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public int versionNumber {
            get {
                return this.versionNumberField;
            }
            set {
                this.versionNumberField = value;
                this.RaisePropertyChanged("versionNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string videoLink {
            get {
                return this.videoLinkField;
            }
            set {
                this.videoLinkField = value;
                this.RaisePropertyChanged("videoLink");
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
