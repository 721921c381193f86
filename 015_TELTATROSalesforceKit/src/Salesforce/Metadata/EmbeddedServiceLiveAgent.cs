namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmbeddedServiceLiveAgent : Metadata {
        
        private string avatarImgField;
        
        private string embeddedServiceConfigField;
        
        private EmbeddedServiceQuickAction[] embeddedServiceQuickActionsField;
        
        private bool enabledField;
        
        private EmbeddedServiceFontSize fontSizeField;
        
        private string headerBackgroundImgField;
        
        private bool isOfflineCaseEnabledField;
        
        private bool isOfflineCaseEnabledFieldSpecified;
        
        private bool isQueuePositionEnabledField;
        
        private bool isQueuePositionEnabledFieldSpecified;
        
        private string liveAgentChatUrlField;
        
        private string liveAgentContentUrlField;
        
        private string liveChatButtonField;
        
        private string liveChatDeploymentField;
        
        private string masterLabelField;
        
        private string offlineCaseBackgroundImgField;
        
        private string prechatBackgroundImgField;
        
        private bool prechatEnabledField;
        
        private string prechatJsonField;
        
        private EmbeddedServiceScenario scenarioField;
        
        private string smallCompanyLogoImgField;
        
        private string waitingStateBackgroundImgField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string avatarImg {
            get {
                return this.avatarImgField;
            }
            set {
                this.avatarImgField = value;
                this.RaisePropertyChanged("avatarImg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string embeddedServiceConfig {
            get {
                return this.embeddedServiceConfigField;
            }
            set {
                this.embeddedServiceConfigField = value;
                this.RaisePropertyChanged("embeddedServiceConfig");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("embeddedServiceQuickActions", Order=2)]
        public EmbeddedServiceQuickAction[] embeddedServiceQuickActions {
            get {
                return this.embeddedServiceQuickActionsField;
            }
            set {
                this.embeddedServiceQuickActionsField = value;
                this.RaisePropertyChanged("embeddedServiceQuickActions");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
                this.RaisePropertyChanged("enabled");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public EmbeddedServiceFontSize fontSize {
            get {
                return this.fontSizeField;
            }
            set {
                this.fontSizeField = value;
                this.RaisePropertyChanged("fontSize");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string headerBackgroundImg {
            get {
                return this.headerBackgroundImgField;
            }
            set {
                this.headerBackgroundImgField = value;
                this.RaisePropertyChanged("headerBackgroundImg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool isOfflineCaseEnabled {
            get {
                return this.isOfflineCaseEnabledField;
            }
            set {
                this.isOfflineCaseEnabledField = value;
                this.RaisePropertyChanged("isOfflineCaseEnabled");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isOfflineCaseEnabledSpecified {
            get {
                return this.isOfflineCaseEnabledFieldSpecified;
            }
            set {
                this.isOfflineCaseEnabledFieldSpecified = value;
                this.RaisePropertyChanged("isOfflineCaseEnabledSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool isQueuePositionEnabled {
            get {
                return this.isQueuePositionEnabledField;
            }
            set {
                this.isQueuePositionEnabledField = value;
                this.RaisePropertyChanged("isQueuePositionEnabled");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isQueuePositionEnabledSpecified {
            get {
                return this.isQueuePositionEnabledFieldSpecified;
            }
            set {
                this.isQueuePositionEnabledFieldSpecified = value;
                this.RaisePropertyChanged("isQueuePositionEnabledSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string liveAgentChatUrl {
            get {
                return this.liveAgentChatUrlField;
            }
            set {
                this.liveAgentChatUrlField = value;
                this.RaisePropertyChanged("liveAgentChatUrl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string liveAgentContentUrl {
            get {
                return this.liveAgentContentUrlField;
            }
            set {
                this.liveAgentContentUrlField = value;
                this.RaisePropertyChanged("liveAgentContentUrl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string liveChatButton {
            get {
                return this.liveChatButtonField;
            }
            set {
                this.liveChatButtonField = value;
                this.RaisePropertyChanged("liveChatButton");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string liveChatDeployment {
            get {
                return this.liveChatDeploymentField;
            }
            set {
                this.liveChatDeploymentField = value;
                this.RaisePropertyChanged("liveChatDeployment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string masterLabel {
            get {
                return this.masterLabelField;
            }
            set {
                this.masterLabelField = value;
                this.RaisePropertyChanged("masterLabel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string offlineCaseBackgroundImg {
            get {
                return this.offlineCaseBackgroundImgField;
            }
            set {
                this.offlineCaseBackgroundImgField = value;
                this.RaisePropertyChanged("offlineCaseBackgroundImg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string prechatBackgroundImg {
            get {
                return this.prechatBackgroundImgField;
            }
            set {
                this.prechatBackgroundImgField = value;
                this.RaisePropertyChanged("prechatBackgroundImg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool prechatEnabled {
            get {
                return this.prechatEnabledField;
            }
            set {
                this.prechatEnabledField = value;
                this.RaisePropertyChanged("prechatEnabled");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string prechatJson {
            get {
                return this.prechatJsonField;
            }
            set {
                this.prechatJsonField = value;
                this.RaisePropertyChanged("prechatJson");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public EmbeddedServiceScenario scenario {
            get {
                return this.scenarioField;
            }
            set {
                this.scenarioField = value;
                this.RaisePropertyChanged("scenario");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string smallCompanyLogoImg {
            get {
                return this.smallCompanyLogoImgField;
            }
            set {
                this.smallCompanyLogoImgField = value;
                this.RaisePropertyChanged("smallCompanyLogoImg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string waitingStateBackgroundImg {
            get {
                return this.waitingStateBackgroundImgField;
            }
            set {
                this.waitingStateBackgroundImgField = value;
                this.RaisePropertyChanged("waitingStateBackgroundImg");
            }
        }
    }
}
