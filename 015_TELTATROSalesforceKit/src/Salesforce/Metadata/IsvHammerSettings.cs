namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class IsvHammerSettings : Metadata
    {

        private bool enableIsvHammerSubIsOptedOutField;

        private bool enableIsvHammerSubIsOptedOutFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool enableIsvHammerSubIsOptedOut
        {
            get
            {
                return this.enableIsvHammerSubIsOptedOutField;
            }
            set
            {
                this.enableIsvHammerSubIsOptedOutField = value;
                this.RaisePropertyChanged("enableIsvHammerSubIsOptedOut");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableIsvHammerSubIsOptedOutSpecified
        {
            get
            {
                return this.enableIsvHammerSubIsOptedOutFieldSpecified;
            }
            set
            {
                this.enableIsvHammerSubIsOptedOutFieldSpecified = value;
                this.RaisePropertyChanged("enableIsvHammerSubIsOptedOutSpecified");
            }
        }
    }
}
