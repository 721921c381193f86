using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class FormSection : Metadata {
        
        private FormItem[] formColumnsField;
        
        private string masterLabelField;
        
        private FormSectionTabOrder tabOrderTypeField;
        
        /// <remarks />
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("formItems", IsNullable=false)]
        public FormItem[] formColumns {
            get {
                return this.formColumnsField;
            }
            set {
                this.formColumnsField = value;
                this.RaisePropertyChanged("formColumns");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string masterLabel {
            get {
                return this.masterLabelField;
            }
            set {
                this.masterLabelField = value;
                this.RaisePropertyChanged("masterLabel");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FormSectionTabOrder tabOrderType {
            get {
                return this.tabOrderTypeField;
            }
            set {
                this.tabOrderTypeField = value;
                this.RaisePropertyChanged("tabOrderType");
            }
        }
    }
}
