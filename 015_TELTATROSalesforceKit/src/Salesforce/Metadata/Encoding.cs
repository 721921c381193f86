using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    [SerializableAttribute()]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public enum Encoding
    {
        [XmlEnumAttribute("UTF-8")]
        UTF8 = 0,
        [XmlEnumAttribute("ISO-8859-1")]
        ISO88591 = 1,
        Shift_JIS = 2,
        [XmlEnumAttribute("ISO-2022-JP")]
        ISO2022JP = 3,
        [XmlEnumAttribute("EUC-JP")]
        EUCJP = 4,
        [XmlEnumAttribute("ks_c_5601-1987")]
        ks_c_56011987 = 5,
        Big5 = 6,
        GB2312 = 7,
        [XmlEnumAttribute("Big5-HKSCS")]
        Big5HKSCS = 8,
        [XmlEnumAttribute("x-SJIS_0213")]
        xSJIS_0213 = 9,
    }
}
