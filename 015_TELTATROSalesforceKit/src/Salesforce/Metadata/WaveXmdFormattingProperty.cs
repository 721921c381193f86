namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class WaveXmdFormattingProperty : System.ComponentModel.INotifyPropertyChanged {
        
        private WaveXmdFormattingBin[] formattingBinsField;
        
        private WaveXmdFormattingPredicate[] formattingPredicatesField;
        
        private string propertyField;
        
        private string referenceFieldField;
        
        private int sortIndexField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute("formattingBins", Order=0)]
        public WaveXmdFormattingBin[] formattingBins {
            get {
                return this.formattingBinsField;
            }
            set {
                this.formattingBinsField = value;
                this.RaisePropertyChanged("formattingBins");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("formattingPredicates", Order=1)]
        public WaveXmdFormattingPredicate[] formattingPredicates {
            get {
                return this.formattingPredicatesField;
            }
            set {
                this.formattingPredicatesField = value;
                this.RaisePropertyChanged("formattingPredicates");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string property {
            get {
                return this.propertyField;
            }
            set {
                this.propertyField = value;
                this.RaisePropertyChanged("property");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string referenceField {
            get {
                return this.referenceFieldField;
            }
            set {
                this.referenceFieldField = value;
                this.RaisePropertyChanged("referenceField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int sortIndex {
            get {
                return this.sortIndexField;
            }
            set {
                this.sortIndexField = value;
                this.RaisePropertyChanged("sortIndex");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("type");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
    }
}
