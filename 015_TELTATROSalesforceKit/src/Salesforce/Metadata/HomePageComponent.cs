using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class HomePageComponent : Metadata {
        
        private string bodyField;
        
        private int heightField;
        
        private bool heightFieldSpecified;
        
        private string[] linksField;
        
        private string pageField;
        
        private PageComponentType pageComponentTypeField;
        
        private bool showLabelField;
        
        private bool showLabelFieldSpecified;
        
        private bool showScrollbarsField;
        
        private bool showScrollbarsFieldSpecified;
        
        private PageComponentWidth widthField;
        
        private bool widthFieldSpecified;
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
                this.RaisePropertyChanged("body");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
                this.RaisePropertyChanged("height");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool heightSpecified {
            get {
                return this.heightFieldSpecified;
            }
            set {
                this.heightFieldSpecified = value;
                this.RaisePropertyChanged("heightSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute("links", Order=2)]
        public string[] links {
            get {
                return this.linksField;
            }
            set {
                this.linksField = value;
                this.RaisePropertyChanged("links");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string page {
            get {
                return this.pageField;
            }
            set {
                this.pageField = value;
                this.RaisePropertyChanged("page");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public PageComponentType pageComponentType {
            get {
                return this.pageComponentTypeField;
            }
            set {
                this.pageComponentTypeField = value;
                this.RaisePropertyChanged("pageComponentType");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool showLabel {
            get {
                return this.showLabelField;
            }
            set {
                this.showLabelField = value;
                this.RaisePropertyChanged("showLabel");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showLabelSpecified {
            get {
                return this.showLabelFieldSpecified;
            }
            set {
                this.showLabelFieldSpecified = value;
                this.RaisePropertyChanged("showLabelSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool showScrollbars {
            get {
                return this.showScrollbarsField;
            }
            set {
                this.showScrollbarsField = value;
                this.RaisePropertyChanged("showScrollbars");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showScrollbarsSpecified {
            get {
                return this.showScrollbarsFieldSpecified;
            }
            set {
                this.showScrollbarsFieldSpecified = value;
                this.RaisePropertyChanged("showScrollbarsSpecified");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public PageComponentWidth width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
                this.RaisePropertyChanged("width");
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool widthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
                this.RaisePropertyChanged("widthSpecified");
            }
        }
    }
}
