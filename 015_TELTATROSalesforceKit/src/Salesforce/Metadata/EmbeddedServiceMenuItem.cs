namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class EmbeddedServiceMenuItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string channelField;
        
        private EmbeddedServiceChannelType channelTypeField;
        
        private bool channelTypeFieldSpecified;
        
        private string customUrlField;
        
        private int displayOrderField;
        
        private bool displayOrderFieldSpecified;
        
        private EmbeddedServiceCustomLabel[] embeddedServiceCustomLabelsField;
        
        private string iconUrlField;
        
        private string itemNameField;
        
        private bool osOptionsHideInIOSField;
        
        private bool osOptionsHideInIOSFieldSpecified;
        
        private bool osOptionsHideInLinuxOSField;
        
        private bool osOptionsHideInLinuxOSFieldSpecified;
        
        private bool osOptionsHideInMacOSField;
        
        private bool osOptionsHideInMacOSFieldSpecified;
        
        private bool osOptionsHideInOtherOSField;
        
        private bool osOptionsHideInOtherOSFieldSpecified;
        
        private bool osOptionsHideInWindowsOSField;
        
        private bool osOptionsHideInWindowsOSFieldSpecified;
        
        private string phoneNumberField;
        
        private bool shouldOpenUrlInSameTabField;
        
        private bool shouldOpenUrlInSameTabFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string channel {
            get {
                return this.channelField;
            }
            set {
                this.channelField = value;
                this.RaisePropertyChanged("channel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EmbeddedServiceChannelType channelType {
            get {
                return this.channelTypeField;
            }
            set {
                this.channelTypeField = value;
                this.RaisePropertyChanged("channelType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool channelTypeSpecified {
            get {
                return this.channelTypeFieldSpecified;
            }
            set {
                this.channelTypeFieldSpecified = value;
                this.RaisePropertyChanged("channelTypeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string customUrl {
            get {
                return this.customUrlField;
            }
            set {
                this.customUrlField = value;
                this.RaisePropertyChanged("customUrl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int displayOrder {
            get {
                return this.displayOrderField;
            }
            set {
                this.displayOrderField = value;
                this.RaisePropertyChanged("displayOrder");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayOrderSpecified {
            get {
                return this.displayOrderFieldSpecified;
            }
            set {
                this.displayOrderFieldSpecified = value;
                this.RaisePropertyChanged("displayOrderSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("embeddedServiceCustomLabels", Order=4)]
        public EmbeddedServiceCustomLabel[] embeddedServiceCustomLabels {
            get {
                return this.embeddedServiceCustomLabelsField;
            }
            set {
                this.embeddedServiceCustomLabelsField = value;
                this.RaisePropertyChanged("embeddedServiceCustomLabels");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string iconUrl {
            get {
                return this.iconUrlField;
            }
            set {
                this.iconUrlField = value;
                this.RaisePropertyChanged("iconUrl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string itemName {
            get {
                return this.itemNameField;
            }
            set {
                this.itemNameField = value;
                this.RaisePropertyChanged("itemName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool osOptionsHideInIOS {
            get {
                return this.osOptionsHideInIOSField;
            }
            set {
                this.osOptionsHideInIOSField = value;
                this.RaisePropertyChanged("osOptionsHideInIOS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool osOptionsHideInIOSSpecified {
            get {
                return this.osOptionsHideInIOSFieldSpecified;
            }
            set {
                this.osOptionsHideInIOSFieldSpecified = value;
                this.RaisePropertyChanged("osOptionsHideInIOSSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool osOptionsHideInLinuxOS {
            get {
                return this.osOptionsHideInLinuxOSField;
            }
            set {
                this.osOptionsHideInLinuxOSField = value;
                this.RaisePropertyChanged("osOptionsHideInLinuxOS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool osOptionsHideInLinuxOSSpecified {
            get {
                return this.osOptionsHideInLinuxOSFieldSpecified;
            }
            set {
                this.osOptionsHideInLinuxOSFieldSpecified = value;
                this.RaisePropertyChanged("osOptionsHideInLinuxOSSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool osOptionsHideInMacOS {
            get {
                return this.osOptionsHideInMacOSField;
            }
            set {
                this.osOptionsHideInMacOSField = value;
                this.RaisePropertyChanged("osOptionsHideInMacOS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool osOptionsHideInMacOSSpecified {
            get {
                return this.osOptionsHideInMacOSFieldSpecified;
            }
            set {
                this.osOptionsHideInMacOSFieldSpecified = value;
                this.RaisePropertyChanged("osOptionsHideInMacOSSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool osOptionsHideInOtherOS {
            get {
                return this.osOptionsHideInOtherOSField;
            }
            set {
                this.osOptionsHideInOtherOSField = value;
                this.RaisePropertyChanged("osOptionsHideInOtherOS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool osOptionsHideInOtherOSSpecified {
            get {
                return this.osOptionsHideInOtherOSFieldSpecified;
            }
            set {
                this.osOptionsHideInOtherOSFieldSpecified = value;
                this.RaisePropertyChanged("osOptionsHideInOtherOSSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public bool osOptionsHideInWindowsOS {
            get {
                return this.osOptionsHideInWindowsOSField;
            }
            set {
                this.osOptionsHideInWindowsOSField = value;
                this.RaisePropertyChanged("osOptionsHideInWindowsOS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool osOptionsHideInWindowsOSSpecified {
            get {
                return this.osOptionsHideInWindowsOSFieldSpecified;
            }
            set {
                this.osOptionsHideInWindowsOSFieldSpecified = value;
                this.RaisePropertyChanged("osOptionsHideInWindowsOSSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string phoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
                this.RaisePropertyChanged("phoneNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool shouldOpenUrlInSameTab {
            get {
                return this.shouldOpenUrlInSameTabField;
            }
            set {
                this.shouldOpenUrlInSameTabField = value;
                this.RaisePropertyChanged("shouldOpenUrlInSameTab");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shouldOpenUrlInSameTabSpecified {
            get {
                return this.shouldOpenUrlInSameTabFieldSpecified;
            }
            set {
                this.shouldOpenUrlInSameTabFieldSpecified = value;
                this.RaisePropertyChanged("shouldOpenUrlInSameTabSpecified");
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
