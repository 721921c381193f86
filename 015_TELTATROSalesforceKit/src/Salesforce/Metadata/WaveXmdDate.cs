namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class WaveXmdDate : System.ComponentModel.INotifyPropertyChanged {
        
        private string aliasField;
        
        private bool compactField;
        
        private bool compactFieldSpecified;
        
        private string dateFieldDayField;
        
        private string dateFieldEpochDayField;
        
        private string dateFieldEpochSecondField;
        
        private string dateFieldFiscalMonthField;
        
        private string dateFieldFiscalQuarterField;
        
        private string dateFieldFiscalWeekField;
        
        private string dateFieldFiscalYearField;
        
        private string dateFieldFullYearField;
        
        private string dateFieldHourField;
        
        private string dateFieldMinuteField;
        
        private string dateFieldMonthField;
        
        private string dateFieldQuarterField;
        
        private string dateFieldSecondField;
        
        private string dateFieldWeekField;
        
        private string dateFieldYearField;
        
        private string descriptionField;
        
        private int firstDayOfWeekField;
        
        private int fiscalMonthOffsetField;
        
        private bool isYearEndFiscalYearField;
        
        private bool isYearEndFiscalYearFieldSpecified;
        
        private string labelField;
        
        private bool showInExplorerField;
        
        private bool showInExplorerFieldSpecified;
        
        private int sortIndexField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string alias {
            get {
                return this.aliasField;
            }
            set {
                this.aliasField = value;
                this.RaisePropertyChanged("alias");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool compact {
            get {
                return this.compactField;
            }
            set {
                this.compactField = value;
                this.RaisePropertyChanged("compact");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool compactSpecified {
            get {
                return this.compactFieldSpecified;
            }
            set {
                this.compactFieldSpecified = value;
                this.RaisePropertyChanged("compactSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string dateFieldDay {
            get {
                return this.dateFieldDayField;
            }
            set {
                this.dateFieldDayField = value;
                this.RaisePropertyChanged("dateFieldDay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string dateFieldEpochDay {
            get {
                return this.dateFieldEpochDayField;
            }
            set {
                this.dateFieldEpochDayField = value;
                this.RaisePropertyChanged("dateFieldEpochDay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string dateFieldEpochSecond {
            get {
                return this.dateFieldEpochSecondField;
            }
            set {
                this.dateFieldEpochSecondField = value;
                this.RaisePropertyChanged("dateFieldEpochSecond");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string dateFieldFiscalMonth {
            get {
                return this.dateFieldFiscalMonthField;
            }
            set {
                this.dateFieldFiscalMonthField = value;
                this.RaisePropertyChanged("dateFieldFiscalMonth");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string dateFieldFiscalQuarter {
            get {
                return this.dateFieldFiscalQuarterField;
            }
            set {
                this.dateFieldFiscalQuarterField = value;
                this.RaisePropertyChanged("dateFieldFiscalQuarter");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string dateFieldFiscalWeek {
            get {
                return this.dateFieldFiscalWeekField;
            }
            set {
                this.dateFieldFiscalWeekField = value;
                this.RaisePropertyChanged("dateFieldFiscalWeek");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string dateFieldFiscalYear {
            get {
                return this.dateFieldFiscalYearField;
            }
            set {
                this.dateFieldFiscalYearField = value;
                this.RaisePropertyChanged("dateFieldFiscalYear");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string dateFieldFullYear {
            get {
                return this.dateFieldFullYearField;
            }
            set {
                this.dateFieldFullYearField = value;
                this.RaisePropertyChanged("dateFieldFullYear");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string dateFieldHour {
            get {
                return this.dateFieldHourField;
            }
            set {
                this.dateFieldHourField = value;
                this.RaisePropertyChanged("dateFieldHour");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string dateFieldMinute {
            get {
                return this.dateFieldMinuteField;
            }
            set {
                this.dateFieldMinuteField = value;
                this.RaisePropertyChanged("dateFieldMinute");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string dateFieldMonth {
            get {
                return this.dateFieldMonthField;
            }
            set {
                this.dateFieldMonthField = value;
                this.RaisePropertyChanged("dateFieldMonth");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string dateFieldQuarter {
            get {
                return this.dateFieldQuarterField;
            }
            set {
                this.dateFieldQuarterField = value;
                this.RaisePropertyChanged("dateFieldQuarter");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string dateFieldSecond {
            get {
                return this.dateFieldSecondField;
            }
            set {
                this.dateFieldSecondField = value;
                this.RaisePropertyChanged("dateFieldSecond");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string dateFieldWeek {
            get {
                return this.dateFieldWeekField;
            }
            set {
                this.dateFieldWeekField = value;
                this.RaisePropertyChanged("dateFieldWeek");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string dateFieldYear {
            get {
                return this.dateFieldYearField;
            }
            set {
                this.dateFieldYearField = value;
                this.RaisePropertyChanged("dateFieldYear");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public int firstDayOfWeek {
            get {
                return this.firstDayOfWeekField;
            }
            set {
                this.firstDayOfWeekField = value;
                this.RaisePropertyChanged("firstDayOfWeek");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public int fiscalMonthOffset {
            get {
                return this.fiscalMonthOffsetField;
            }
            set {
                this.fiscalMonthOffsetField = value;
                this.RaisePropertyChanged("fiscalMonthOffset");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public bool isYearEndFiscalYear {
            get {
                return this.isYearEndFiscalYearField;
            }
            set {
                this.isYearEndFiscalYearField = value;
                this.RaisePropertyChanged("isYearEndFiscalYear");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isYearEndFiscalYearSpecified {
            get {
                return this.isYearEndFiscalYearFieldSpecified;
            }
            set {
                this.isYearEndFiscalYearFieldSpecified = value;
                this.RaisePropertyChanged("isYearEndFiscalYearSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("label");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public bool showInExplorer {
            get {
                return this.showInExplorerField;
            }
            set {
                this.showInExplorerField = value;
                this.RaisePropertyChanged("showInExplorer");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showInExplorerSpecified {
            get {
                return this.showInExplorerFieldSpecified;
            }
            set {
                this.showInExplorerFieldSpecified = value;
                this.RaisePropertyChanged("showInExplorerSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public int sortIndex {
            get {
                return this.sortIndexField;
            }
            set {
                this.sortIndexField = value;
                this.RaisePropertyChanged("sortIndex");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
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
