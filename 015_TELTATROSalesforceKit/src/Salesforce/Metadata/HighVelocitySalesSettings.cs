using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class HighVelocitySalesSettings : Metadata {
        
        private bool enableACAutoSendEmailField;
        
        private bool enableACAutoSendEmailFieldSpecified;
        
        private bool enableACSkipWeekendsField;
        
        private bool enableACSkipWeekendsFieldSpecified;
        
        private bool enableDispositionCategoryField;
        
        private bool enableDispositionCategoryFieldSpecified;
        
        private bool enableEngagementWaveAnalyticsPrefField;
        
        private bool enableEngagementWaveAnalyticsPrefFieldSpecified;
        
        private bool enableHighVelocitySalesField;
        
        private bool enableHighVelocitySalesFieldSpecified;
        
        private bool enableHighVelocitySalesSetupField;
        
        private bool enableHighVelocitySalesSetupFieldSpecified;
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool enableACAutoSendEmail {
            get {
                return this.enableACAutoSendEmailField;
            }
            set {
                this.enableACAutoSendEmailField = value;
                this.RaisePropertyChanged("enableACAutoSendEmail");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableACAutoSendEmailSpecified {
            get {
                return this.enableACAutoSendEmailFieldSpecified;
            }
            set {
                this.enableACAutoSendEmailFieldSpecified = value;
                this.RaisePropertyChanged("enableACAutoSendEmailSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool enableACSkipWeekends {
            get {
                return this.enableACSkipWeekendsField;
            }
            set {
                this.enableACSkipWeekendsField = value;
                this.RaisePropertyChanged("enableACSkipWeekends");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableACSkipWeekendsSpecified {
            get {
                return this.enableACSkipWeekendsFieldSpecified;
            }
            set {
                this.enableACSkipWeekendsFieldSpecified = value;
                this.RaisePropertyChanged("enableACSkipWeekendsSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool enableDispositionCategory {
            get {
                return this.enableDispositionCategoryField;
            }
            set {
                this.enableDispositionCategoryField = value;
                this.RaisePropertyChanged("enableDispositionCategory");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableDispositionCategorySpecified {
            get {
                return this.enableDispositionCategoryFieldSpecified;
            }
            set {
                this.enableDispositionCategoryFieldSpecified = value;
                this.RaisePropertyChanged("enableDispositionCategorySpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool enableEngagementWaveAnalyticsPref {
            get {
                return this.enableEngagementWaveAnalyticsPrefField;
            }
            set {
                this.enableEngagementWaveAnalyticsPrefField = value;
                this.RaisePropertyChanged("enableEngagementWaveAnalyticsPref");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableEngagementWaveAnalyticsPrefSpecified {
            get {
                return this.enableEngagementWaveAnalyticsPrefFieldSpecified;
            }
            set {
                this.enableEngagementWaveAnalyticsPrefFieldSpecified = value;
                this.RaisePropertyChanged("enableEngagementWaveAnalyticsPrefSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool enableHighVelocitySales {
            get {
                return this.enableHighVelocitySalesField;
            }
            set {
                this.enableHighVelocitySalesField = value;
                this.RaisePropertyChanged("enableHighVelocitySales");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableHighVelocitySalesSpecified {
            get {
                return this.enableHighVelocitySalesFieldSpecified;
            }
            set {
                this.enableHighVelocitySalesFieldSpecified = value;
                this.RaisePropertyChanged("enableHighVelocitySalesSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool enableHighVelocitySalesSetup {
            get {
                return this.enableHighVelocitySalesSetupField;
            }
            set {
                this.enableHighVelocitySalesSetupField = value;
                this.RaisePropertyChanged("enableHighVelocitySalesSetup");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableHighVelocitySalesSetupSpecified {
            get {
                return this.enableHighVelocitySalesSetupFieldSpecified;
            }
            set {
                this.enableHighVelocitySalesSetupFieldSpecified = value;
                this.RaisePropertyChanged("enableHighVelocitySalesSetupSpecified");
            }
        }
    }
}
