using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0"), Serializable, DebuggerStepThrough,
                      DesignerCategory("code"), XmlType(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class LookupFilter : System.ComponentModel.INotifyPropertyChanged {

        private bool activeField;

        private string booleanFilterField;

        private string descriptionField;

        private string errorMessageField;

        private FilterItem[] filterItemsField;

        private string infoMessageField;

        private bool isOptionalField;

        [XmlElement(Order=0)]
        public bool active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
                this.RaisePropertyChanged("active");
            }
        }

        [XmlElement(Order=1)]
        public string booleanFilter {
            get {
                return this.booleanFilterField;
            }
            set {
                this.booleanFilterField = value;
                this.RaisePropertyChanged("booleanFilter");
            }
        }

        [XmlElement(Order=2)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }

        [XmlElement(Order=3)]
        public string errorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
                this.RaisePropertyChanged("errorMessage");
            }
        }

        [XmlElement("filterItems", Order=4)]
        public FilterItem[] filterItems {
            get {
                return this.filterItemsField;
            }
            set {
                this.filterItemsField = value;
                this.RaisePropertyChanged("filterItems");
            }
        }

        [XmlElement(Order=5)]
        public string infoMessage {
            get {
                return this.infoMessageField;
            }
            set {
                this.infoMessageField = value;
                this.RaisePropertyChanged("infoMessage");
            }
        }

        [XmlElement(Order=6)]
        public bool isOptional {
            get {
                return this.isOptionalField;
            }
            set {
                this.isOptionalField = value;
                this.RaisePropertyChanged("isOptional");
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
