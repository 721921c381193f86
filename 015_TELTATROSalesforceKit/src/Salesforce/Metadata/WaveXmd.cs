namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class WaveXmd : Metadata {
        
        private string applicationField;
        
        private string datasetField;
        
        private string datasetConnectorField;
        
        private string datasetFullyQualifiedNameField;
        
        private WaveXmdDate[] datesField;
        
        private WaveXmdDimension[] dimensionsField;
        
        private WaveXmdMeasure[] measuresField;
        
        private WaveXmdOrganization[] organizationsField;
        
        private string originField;
        
        private string typeField;
        
        private string waveVisualizationField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
                this.RaisePropertyChanged("application");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string dataset {
            get {
                return this.datasetField;
            }
            set {
                this.datasetField = value;
                this.RaisePropertyChanged("dataset");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string datasetConnector {
            get {
                return this.datasetConnectorField;
            }
            set {
                this.datasetConnectorField = value;
                this.RaisePropertyChanged("datasetConnector");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string datasetFullyQualifiedName {
            get {
                return this.datasetFullyQualifiedNameField;
            }
            set {
                this.datasetFullyQualifiedNameField = value;
                this.RaisePropertyChanged("datasetFullyQualifiedName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dates", Order=4)]
        public WaveXmdDate[] dates {
            get {
                return this.datesField;
            }
            set {
                this.datesField = value;
                this.RaisePropertyChanged("dates");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dimensions", Order=5)]
        public WaveXmdDimension[] dimensions {
            get {
                return this.dimensionsField;
            }
            set {
                this.dimensionsField = value;
                this.RaisePropertyChanged("dimensions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("measures", Order=6)]
        public WaveXmdMeasure[] measures {
            get {
                return this.measuresField;
            }
            set {
                this.measuresField = value;
                this.RaisePropertyChanged("measures");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("organizations", Order=7)]
        public WaveXmdOrganization[] organizations {
            get {
                return this.organizationsField;
            }
            set {
                this.organizationsField = value;
                this.RaisePropertyChanged("organizations");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string origin {
            get {
                return this.originField;
            }
            set {
                this.originField = value;
                this.RaisePropertyChanged("origin");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("type");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string waveVisualization {
            get {
                return this.waveVisualizationField;
            }
            set {
                this.waveVisualizationField = value;
                this.RaisePropertyChanged("waveVisualization");
            }
        }
    }
}
