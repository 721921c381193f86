namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class InvocableActionSettings : Metadata
    {

        private bool isPartialSaveAllowedField;

        private bool isPartialSaveAllowedFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool isPartialSaveAllowed
        {
            get
            {
                return this.isPartialSaveAllowedField;
            }
            set
            {
                this.isPartialSaveAllowedField = value;
                this.RaisePropertyChanged("isPartialSaveAllowed");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isPartialSaveAllowedSpecified
        {
            get
            {
                return this.isPartialSaveAllowedFieldSpecified;
            }
            set
            {
                this.isPartialSaveAllowedFieldSpecified = value;
                this.RaisePropertyChanged("isPartialSaveAllowedSpecified");
            }
        }
    }
}
