#pragma warning disable 1591

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class QueueRoutingConfig : Metadata {
        
        private double capacityPercentageField;
        
        private bool capacityPercentageFieldSpecified;
        
        private double capacityWeightField;
        
        private bool capacityWeightFieldSpecified;
        
        private int dropAdditionalSkillsTimeoutField;
        
        private bool dropAdditionalSkillsTimeoutFieldSpecified;
        
        private bool isAttributeBasedField;
        
        private bool isAttributeBasedFieldSpecified;
        
        private string labelField;
        
        private int pushTimeoutField;
        
        private bool pushTimeoutFieldSpecified;
        
        private string queueOverflowAssigneeField;
        
        private RoutingModel routingModelField;
        
        private int routingPriorityField;
        
        private string userOverflowAssigneeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public double capacityPercentage {
            get {
                return this.capacityPercentageField;
            }
            set {
                this.capacityPercentageField = value;
                this.RaisePropertyChanged("capacityPercentage");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool capacityPercentageSpecified {
            get {
                return this.capacityPercentageFieldSpecified;
            }
            set {
                this.capacityPercentageFieldSpecified = value;
                this.RaisePropertyChanged("capacityPercentageSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public double capacityWeight {
            get {
                return this.capacityWeightField;
            }
            set {
                this.capacityWeightField = value;
                this.RaisePropertyChanged("capacityWeight");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool capacityWeightSpecified {
            get {
                return this.capacityWeightFieldSpecified;
            }
            set {
                this.capacityWeightFieldSpecified = value;
                this.RaisePropertyChanged("capacityWeightSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int dropAdditionalSkillsTimeout {
            get {
                return this.dropAdditionalSkillsTimeoutField;
            }
            set {
                this.dropAdditionalSkillsTimeoutField = value;
                this.RaisePropertyChanged("dropAdditionalSkillsTimeout");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dropAdditionalSkillsTimeoutSpecified {
            get {
                return this.dropAdditionalSkillsTimeoutFieldSpecified;
            }
            set {
                this.dropAdditionalSkillsTimeoutFieldSpecified = value;
                this.RaisePropertyChanged("dropAdditionalSkillsTimeoutSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool isAttributeBased {
            get {
                return this.isAttributeBasedField;
            }
            set {
                this.isAttributeBasedField = value;
                this.RaisePropertyChanged("isAttributeBased");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isAttributeBasedSpecified {
            get {
                return this.isAttributeBasedFieldSpecified;
            }
            set {
                this.isAttributeBasedFieldSpecified = value;
                this.RaisePropertyChanged("isAttributeBasedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("label");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int pushTimeout {
            get {
                return this.pushTimeoutField;
            }
            set {
                this.pushTimeoutField = value;
                this.RaisePropertyChanged("pushTimeout");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pushTimeoutSpecified {
            get {
                return this.pushTimeoutFieldSpecified;
            }
            set {
                this.pushTimeoutFieldSpecified = value;
                this.RaisePropertyChanged("pushTimeoutSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string queueOverflowAssignee {
            get {
                return this.queueOverflowAssigneeField;
            }
            set {
                this.queueOverflowAssigneeField = value;
                this.RaisePropertyChanged("queueOverflowAssignee");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public RoutingModel routingModel {
            get {
                return this.routingModelField;
            }
            set {
                this.routingModelField = value;
                this.RaisePropertyChanged("routingModel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int routingPriority {
            get {
                return this.routingPriorityField;
            }
            set {
                this.routingPriorityField = value;
                this.RaisePropertyChanged("routingPriority");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string userOverflowAssignee {
            get {
                return this.userOverflowAssigneeField;
            }
            set {
                this.userOverflowAssigneeField = value;
                this.RaisePropertyChanged("userOverflowAssignee");
            }
        }
    }
}
