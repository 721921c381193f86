namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class ServiceChannel : Metadata {
        
        private bool doesMinimizeWidgetOnAcceptField;

        private bool doesMinimizeWidgetOnAcceptFieldSpecified;

        private string interactionComponentField;

        private string labelField;

        private string relatedEntityTypeField;

        private string secondaryRoutingPriorityFieldField;

        private ServiceChannelFieldPriority[] serviceChannelFieldPrioritiesField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool doesMinimizeWidgetOnAccept {
            get {
                return this.doesMinimizeWidgetOnAcceptField;
            }
            set {
                this.doesMinimizeWidgetOnAcceptField = value;
                this.RaisePropertyChanged("doesMinimizeWidgetOnAccept");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool doesMinimizeWidgetOnAcceptSpecified {
            get {
                return this.doesMinimizeWidgetOnAcceptFieldSpecified;
            }
            set {
                this.doesMinimizeWidgetOnAcceptFieldSpecified = value;
                this.RaisePropertyChanged("doesMinimizeWidgetOnAcceptSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string interactionComponent {
            get {
                return this.interactionComponentField;
            }
            set {
                this.interactionComponentField = value;
                this.RaisePropertyChanged("interactionComponent");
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
        public string relatedEntityType {
            get {
                return this.relatedEntityTypeField;
            }
            set {
                this.relatedEntityTypeField = value;
                this.RaisePropertyChanged("relatedEntityType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string secondaryRoutingPriorityField {
            get {
                return this.secondaryRoutingPriorityFieldField;
            }
            set {
                this.secondaryRoutingPriorityFieldField = value;
                this.RaisePropertyChanged("secondaryRoutingPriorityField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("serviceChannelFieldPriorities", Order=5)]
        public ServiceChannelFieldPriority[] serviceChannelFieldPriorities {
            get {
                return this.serviceChannelFieldPrioritiesField;
            }
            set {
                this.serviceChannelFieldPrioritiesField = value;
                this.RaisePropertyChanged("serviceChannelFieldPriorities");
            }
        }
    }
}
