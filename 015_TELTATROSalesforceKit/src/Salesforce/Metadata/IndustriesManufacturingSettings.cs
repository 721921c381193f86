namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class IndustriesManufacturingSettings : Metadata
    {

        private bool enableIndManufacturingField;

        private bool enableIndManufacturingFieldSpecified;

        private bool enableIndustriesMfgAccountForecastField;

        private bool enableIndustriesMfgAccountForecastFieldSpecified;

        private bool enableIndustriesMfgIASField;

        private bool enableIndustriesMfgIASFieldSpecified;

        private bool enableIndustriesMfgTargetsField;

        private bool enableIndustriesMfgTargetsFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool enableIndManufacturing
        {
            get
            {
                return this.enableIndManufacturingField;
            }
            set
            {
                this.enableIndManufacturingField = value;
                this.RaisePropertyChanged("enableIndManufacturing");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIndManufacturingSpecified
        {
            get
            {
                return this.enableIndManufacturingFieldSpecified;
            }
            set
            {
                this.enableIndManufacturingFieldSpecified = value;
                this.RaisePropertyChanged("enableIndManufacturingSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public bool enableIndustriesMfgAccountForecast
        {
            get
            {
                return this.enableIndustriesMfgAccountForecastField;
            }
            set
            {
                this.enableIndustriesMfgAccountForecastField = value;
                this.RaisePropertyChanged("enableIndustriesMfgAccountForecast");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIndustriesMfgAccountForecastSpecified
        {
            get
            {
                return this.enableIndustriesMfgAccountForecastFieldSpecified;
            }
            set
            {
                this.enableIndustriesMfgAccountForecastFieldSpecified = value;
                this.RaisePropertyChanged("enableIndustriesMfgAccountForecastSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public bool enableIndustriesMfgIAS
        {
            get
            {
                return this.enableIndustriesMfgIASField;
            }
            set
            {
                this.enableIndustriesMfgIASField = value;
                this.RaisePropertyChanged("enableIndustriesMfgIAS");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIndustriesMfgIASSpecified
        {
            get
            {
                return this.enableIndustriesMfgIASFieldSpecified;
            }
            set
            {
                this.enableIndustriesMfgIASFieldSpecified = value;
                this.RaisePropertyChanged("enableIndustriesMfgIASSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public bool enableIndustriesMfgTargets
        {
            get
            {
                return this.enableIndustriesMfgTargetsField;
            }
            set
            {
                this.enableIndustriesMfgTargetsField = value;
                this.RaisePropertyChanged("enableIndustriesMfgTargets");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIndustriesMfgTargetsSpecified
        {
            get
            {
                return this.enableIndustriesMfgTargetsFieldSpecified;
            }
            set
            {
                this.enableIndustriesMfgTargetsFieldSpecified = value;
                this.RaisePropertyChanged("enableIndustriesMfgTargetsSpecified");
            }
        }
    }
}
