using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Partner {
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="describeSObject", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class describeSObjectRequest {
        
        [MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public SessionHeader SessionHeader;
        
        [MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public CallOptions CallOptions;
        
        [MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        [XmlArrayItemAttribute("packageVersions", IsNullable=false)]
        public PackageVersion[] PackageVersionHeader;
        
        [MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public LocaleOptions LocaleOptions;
        
        [MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
        public string sObjectType;
        
        public describeSObjectRequest() {
        }
        
        public describeSObjectRequest(SessionHeader SessionHeader, CallOptions CallOptions, PackageVersion[] PackageVersionHeader, LocaleOptions LocaleOptions, string sObjectType) {
            this.SessionHeader = SessionHeader;
            this.CallOptions = CallOptions;
            this.PackageVersionHeader = PackageVersionHeader;
            this.LocaleOptions = LocaleOptions;
            this.sObjectType = sObjectType;
        }
    }
}
