namespace TELTATRO.SalesforceKit.Salesforce.Partner {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public partial class DescribeColor : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public partial class DescribeIcon : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public partial class DescribeLayoutSection : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public partial class DescribeNounResult : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public partial class Error : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public partial class RenderStoredEmailTemplateResult : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public enum ShareAccessLevel {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public enum fieldType {
        
        @string,
        
        picklist,
        
        multipicklist,
        
        combobox,
        
        reference,
        
        base64,
        
        boolean,
        
        currency,
        
        textarea,
        
        @int,
        
        @double,
        
        percent,
        
        phone,
        
        id,
        
        date,
        
        datetime,
        
        time,
        
        url,
        
        email,
        
        encryptedstring,
        
        datacategorygroupreference,
        
        location,
        
        address,
        
        anyType,
        
        complexvalue,
        
        @long,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public enum soapType {
        
        [System.Xml.Serialization.XmlEnumAttribute("tns:ID")]
        tnsID,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:base64Binary")]
        xsdbase64Binary,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:boolean")]
        xsdboolean,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:double")]
        xsddouble,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:int")]
        xsdint,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:string")]
        xsdstring,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:date")]
        xsddate,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:dateTime")]
        xsddateTime,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:time")]
        xsdtime,
        
        [System.Xml.Serialization.XmlEnumAttribute("tns:location")]
        tnslocation,
        
        [System.Xml.Serialization.XmlEnumAttribute("tns:address")]
        tnsaddress,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:anyType")]
        xsdanyType,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:RelationshipReferenceTo")]
        urnRelationshipReferenceTo,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:JunctionIdListNames")]
        urnJunctionIdListNames,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:SearchLayoutFieldsDisplayed")]
        urnSearchLayoutFieldsDisplayed,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:SearchLayoutField")]
        urnSearchLayoutField,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:SearchLayoutButtonsDisplayed")]
        urnSearchLayoutButtonsDisplayed,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:SearchLayoutButton")]
        urnSearchLayoutButton,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:RecordTypesSupported")]
        urnRecordTypesSupported,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:long")]
        xsdlong,
    }
}
