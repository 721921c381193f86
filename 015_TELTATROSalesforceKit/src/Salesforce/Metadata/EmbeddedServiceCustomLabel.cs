namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmbeddedServiceCustomLabel : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string customLabelField;
        
        private EmbeddedServiceFeature featureField;
        
        private bool featureFieldSpecified;
        
        private EmbeddedServiceLabelKey labelKeyField;
        
        private bool labelKeyFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string customLabel {
            get {
                return this.customLabelField;
            }
            set {
                this.customLabelField = value;
                this.RaisePropertyChanged("customLabel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EmbeddedServiceFeature feature {
            get {
                return this.featureField;
            }
            set {
                this.featureField = value;
                this.RaisePropertyChanged("feature");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool featureSpecified {
            get {
                return this.featureFieldSpecified;
            }
            set {
                this.featureFieldSpecified = value;
                this.RaisePropertyChanged("featureSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EmbeddedServiceLabelKey labelKey {
            get {
                return this.labelKeyField;
            }
            set {
                this.labelKeyField = value;
                this.RaisePropertyChanged("labelKey");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool labelKeySpecified {
            get {
                return this.labelKeyFieldSpecified;
            }
            set {
                this.labelKeyFieldSpecified = value;
                this.RaisePropertyChanged("labelKeySpecified");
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
