using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Partner {
    
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public class FilteredLookupInfo : object, INotifyPropertyChanged {
        
        private string[] controllingFieldsField;
        
        private bool dependentField;
        
        private bool optionalFilterField;
        
        [XmlElementAttribute("controllingFields", Order=0)]
        public string[] controllingFields {
            get {
                return this.controllingFieldsField;
            }
            set {
                this.controllingFieldsField = value;
                this.RaisePropertyChanged("controllingFields");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public bool dependent {
            get {
                return this.dependentField;
            }
            set {
                this.dependentField = value;
                this.RaisePropertyChanged("dependent");
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public bool optionalFilter {
            get {
                return this.optionalFilterField;
            }
            set {
                this.optionalFilterField = value;
                this.RaisePropertyChanged("optionalFilter");
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
