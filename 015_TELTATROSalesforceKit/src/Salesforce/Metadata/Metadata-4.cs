namespace TELTATRO.SalesforceKit.Salesforce.Metadata {
    using System.Xml.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="describeMetadata", WrapperNamespace="http://soap.sforce.com/2006/04/metadata", IsWrapped=true)]
    public class describeMetadataRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", Order=0)]
        public double asOfVersion;
        
        public describeMetadataRequest() {
        }
        
        public describeMetadataRequest(TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader, TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions, double asOfVersion) {
            this.SessionHeader = SessionHeader;
            this.CallOptions = CallOptions;
            this.asOfVersion = asOfVersion;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="describeValueType", WrapperNamespace="http://soap.sforce.com/2006/04/metadata", IsWrapped=true)]
    public class describeValueTypeRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", Order=0)]
        public string type;
        
        public describeValueTypeRequest() {
        }
        
        public describeValueTypeRequest(TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader, string type) {
            this.SessionHeader = SessionHeader;
            this.type = type;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="listMetadata", WrapperNamespace="http://soap.sforce.com/2006/04/metadata", IsWrapped=true)]
    public class listMetadataRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("queries")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.ListMetadataQuery[] queries;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", Order=1)]
        public double asOfVersion;
        
        public listMetadataRequest() {
        }
        
        public listMetadataRequest(TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader, TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions, TELTATRO.SalesforceKit.Salesforce.Metadata.ListMetadataQuery[] queries, double asOfVersion) {
            this.SessionHeader = SessionHeader;
            this.CallOptions = CallOptions;
            this.queries = queries;
            this.asOfVersion = asOfVersion;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="readMetadata", WrapperNamespace="http://soap.sforce.com/2006/04/metadata", IsWrapped=true)]
    public class readMetadataRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", Order=0)]
        public string type;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("fullNames")]
        public string[] fullNames;
        
        public readMetadataRequest() {
        }
        
        public readMetadataRequest(TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader, TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions, string type, string[] fullNames) {
            this.SessionHeader = SessionHeader;
            this.CallOptions = CallOptions;
            this.type = type;
            this.fullNames = fullNames;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="renameMetadata", WrapperNamespace="http://soap.sforce.com/2006/04/metadata", IsWrapped=true)]
    public class renameMetadataRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", Order=0)]
        public string type;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", Order=1)]
        public string oldFullName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", Order=2)]
        public string newFullName;
        
        public renameMetadataRequest() {
        }
        
        public renameMetadataRequest(TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader, TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions, string type, string oldFullName, string newFullName) {
            this.SessionHeader = SessionHeader;
            this.CallOptions = CallOptions;
            this.type = type;
            this.oldFullName = oldFullName;
            this.newFullName = newFullName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="retrieve", WrapperNamespace="http://soap.sforce.com/2006/04/metadata", IsWrapped=true)]
    public class retrieveRequest1 {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", Order=0)]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.RetrieveRequest retrieveRequest;
        
        public retrieveRequest1() {
        }
        
        public retrieveRequest1(TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader, TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions, TELTATRO.SalesforceKit.Salesforce.Metadata.RetrieveRequest retrieveRequest) {
            this.SessionHeader = SessionHeader;
            this.CallOptions = CallOptions;
            this.retrieveRequest = retrieveRequest;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateMetadata", WrapperNamespace="http://soap.sforce.com/2006/04/metadata", IsWrapped=true)]
    public class updateMetadataRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.AllOrNoneHeader AllOrNoneHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.Metadata[] metadata;
        
        public updateMetadataRequest() {
        }
        
        public updateMetadataRequest(TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader, TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions, TELTATRO.SalesforceKit.Salesforce.Metadata.AllOrNoneHeader AllOrNoneHeader, TELTATRO.SalesforceKit.Salesforce.Metadata.Metadata[] metadata) {
            this.SessionHeader = SessionHeader;
            this.CallOptions = CallOptions;
            this.AllOrNoneHeader = AllOrNoneHeader;
            this.metadata = metadata;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="upsertMetadata", WrapperNamespace="http://soap.sforce.com/2006/04/metadata", IsWrapped=true)]
    public class upsertMetadataRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.AllOrNoneHeader AllOrNoneHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("metadata")]
        public TELTATRO.SalesforceKit.Salesforce.Metadata.Metadata[] metadata;
        
        public upsertMetadataRequest() {
        }
        
        public upsertMetadataRequest(TELTATRO.SalesforceKit.Salesforce.Metadata.SessionHeader SessionHeader, TELTATRO.SalesforceKit.Salesforce.Metadata.CallOptions CallOptions, TELTATRO.SalesforceKit.Salesforce.Metadata.AllOrNoneHeader AllOrNoneHeader, TELTATRO.SalesforceKit.Salesforce.Metadata.Metadata[] metadata) {
            this.SessionHeader = SessionHeader;
            this.CallOptions = CallOptions;
            this.AllOrNoneHeader = AllOrNoneHeader;
            this.metadata = metadata;
        }
    }
}
