using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Partner
{
    [MessageContract(WrapperName="describeNounsResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class describeNounsResponse
    {
        [XmlArrayItem("limitInfo", IsNullable=false)]
        [MessageHeader(Namespace="urn:partner.soap.sforce.com")]
        public LimitInfo[] LimitInfoHeader;

        [XmlElement("result", IsNullable=true)]
        [MessageBodyMember(Namespace="urn:partner.soap.sforce.com", Order=0)]
        public DescribeNounResult[] result;

        public describeNounsResponse()
        {
        }

        public describeNounsResponse(LimitInfo[] LimitInfoHeader, DescribeNounResult[] result)
        {
            this.LimitInfoHeader = LimitInfoHeader;
            this.result = result;
        }
    }
}
