namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class IoTSettings : Metadata
    {

        private bool enableIoTField;

        private bool enableIoTFieldSpecified;

        private bool enableIoTInsightsPilotField;

        private bool enableIoTInsightsPilotFieldSpecified;

        private bool enableIoTUsageEmailField;

        private bool enableIoTUsageEmailFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool enableIoT
        {
            get
            {
                return this.enableIoTField;
            }
            set
            {
                this.enableIoTField = value;
                this.RaisePropertyChanged("enableIoT");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIoTSpecified
        {
            get
            {
                return this.enableIoTFieldSpecified;
            }
            set
            {
                this.enableIoTFieldSpecified = value;
                this.RaisePropertyChanged("enableIoTSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public bool enableIoTInsightsPilot
        {
            get
            {
                return this.enableIoTInsightsPilotField;
            }
            set
            {
                this.enableIoTInsightsPilotField = value;
                this.RaisePropertyChanged("enableIoTInsightsPilot");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIoTInsightsPilotSpecified
        {
            get
            {
                return this.enableIoTInsightsPilotFieldSpecified;
            }
            set
            {
                this.enableIoTInsightsPilotFieldSpecified = value;
                this.RaisePropertyChanged("enableIoTInsightsPilotSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public bool enableIoTUsageEmail
        {
            get
            {
                return this.enableIoTUsageEmailField;
            }
            set
            {
                this.enableIoTUsageEmailField = value;
                this.RaisePropertyChanged("enableIoTUsageEmail");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIoTUsageEmailSpecified
        {
            get
            {
                return this.enableIoTUsageEmailFieldSpecified;
            }
            set
            {
                this.enableIoTUsageEmailFieldSpecified = value;
                this.RaisePropertyChanged("enableIoTUsageEmailSpecified");
            }
        }
    }
}
