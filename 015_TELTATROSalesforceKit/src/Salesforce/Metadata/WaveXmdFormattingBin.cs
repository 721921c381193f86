namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class WaveXmdFormattingBin : System.ComponentModel.INotifyPropertyChanged {
        
        private string binField;
        
        private string formatValueField;
        
        private string labelField;
        
        private int sortIndexField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bin {
            get {
                return this.binField;
            }
            set {
                this.binField = value;
                this.RaisePropertyChanged("bin");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string formatValue {
            get {
                return this.formatValueField;
            }
            set {
                this.formatValueField = value;
                this.RaisePropertyChanged("formatValue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("label");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int sortIndex {
            get {
                return this.sortIndexField;
            }
            set {
                this.sortIndexField = value;
                this.RaisePropertyChanged("sortIndex");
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
