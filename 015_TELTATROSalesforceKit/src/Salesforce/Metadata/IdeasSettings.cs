using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class IdeasSettings : Metadata {
        
        private bool enableChatterProfileField;
        
        private bool enableChatterProfileFieldSpecified;
        
        private bool enableHtmlIdeaField;
        
        private bool enableHtmlIdeaFieldSpecified;
        
        private bool enableIdeaMultipleCategoryField;
        
        private bool enableIdeaMultipleCategoryFieldSpecified;
        
        private bool enableIdeaThemesField;
        
        private bool enableIdeaThemesFieldSpecified;
        
        private bool enableIdeasField;
        
        private bool enableIdeasFieldSpecified;
        
        private bool enableIdeasControllerExtensionsField;
        
        private bool enableIdeasControllerExtensionsFieldSpecified;
        
        private bool enableIdeasReputationField;
        
        private bool enableIdeasReputationFieldSpecified;
        
        private double halfLifeField;
        
        private bool halfLifeFieldSpecified;
        
        private string ideasProfilePageField;
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool enableChatterProfile {
            get {
                return this.enableChatterProfileField;
            }
            set {
                this.enableChatterProfileField = value;
                this.RaisePropertyChanged("enableChatterProfile");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableChatterProfileSpecified {
            get {
                return this.enableChatterProfileFieldSpecified;
            }
            set {
                this.enableChatterProfileFieldSpecified = value;
                this.RaisePropertyChanged("enableChatterProfileSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool enableHtmlIdea {
            get {
                return this.enableHtmlIdeaField;
            }
            set {
                this.enableHtmlIdeaField = value;
                this.RaisePropertyChanged("enableHtmlIdea");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableHtmlIdeaSpecified {
            get {
                return this.enableHtmlIdeaFieldSpecified;
            }
            set {
                this.enableHtmlIdeaFieldSpecified = value;
                this.RaisePropertyChanged("enableHtmlIdeaSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool enableIdeaMultipleCategory {
            get {
                return this.enableIdeaMultipleCategoryField;
            }
            set {
                this.enableIdeaMultipleCategoryField = value;
                this.RaisePropertyChanged("enableIdeaMultipleCategory");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIdeaMultipleCategorySpecified {
            get {
                return this.enableIdeaMultipleCategoryFieldSpecified;
            }
            set {
                this.enableIdeaMultipleCategoryFieldSpecified = value;
                this.RaisePropertyChanged("enableIdeaMultipleCategorySpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool enableIdeaThemes {
            get {
                return this.enableIdeaThemesField;
            }
            set {
                this.enableIdeaThemesField = value;
                this.RaisePropertyChanged("enableIdeaThemes");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIdeaThemesSpecified {
            get {
                return this.enableIdeaThemesFieldSpecified;
            }
            set {
                this.enableIdeaThemesFieldSpecified = value;
                this.RaisePropertyChanged("enableIdeaThemesSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool enableIdeas {
            get {
                return this.enableIdeasField;
            }
            set {
                this.enableIdeasField = value;
                this.RaisePropertyChanged("enableIdeas");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIdeasSpecified {
            get {
                return this.enableIdeasFieldSpecified;
            }
            set {
                this.enableIdeasFieldSpecified = value;
                this.RaisePropertyChanged("enableIdeasSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool enableIdeasControllerExtensions {
            get {
                return this.enableIdeasControllerExtensionsField;
            }
            set {
                this.enableIdeasControllerExtensionsField = value;
                this.RaisePropertyChanged("enableIdeasControllerExtensions");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIdeasControllerExtensionsSpecified {
            get {
                return this.enableIdeasControllerExtensionsFieldSpecified;
            }
            set {
                this.enableIdeasControllerExtensionsFieldSpecified = value;
                this.RaisePropertyChanged("enableIdeasControllerExtensionsSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool enableIdeasReputation {
            get {
                return this.enableIdeasReputationField;
            }
            set {
                this.enableIdeasReputationField = value;
                this.RaisePropertyChanged("enableIdeasReputation");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIdeasReputationSpecified {
            get {
                return this.enableIdeasReputationFieldSpecified;
            }
            set {
                this.enableIdeasReputationFieldSpecified = value;
                this.RaisePropertyChanged("enableIdeasReputationSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public double halfLife {
            get {
                return this.halfLifeField;
            }
            set {
                this.halfLifeField = value;
                this.RaisePropertyChanged("halfLife");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool halfLifeSpecified {
            get {
                return this.halfLifeFieldSpecified;
            }
            set {
                this.halfLifeFieldSpecified = value;
                this.RaisePropertyChanged("halfLifeSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string ideasProfilePage {
            get {
                return this.ideasProfilePageField;
            }
            set {
                this.ideasProfilePageField = value;
                this.RaisePropertyChanged("ideasProfilePage");
            }
        }
    }
}
