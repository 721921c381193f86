using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ServiceModel;

namespace TELTATRO.SalesforceKit.Salesforce.Partner
{
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
	[MessageContractAttribute(WrapperName="describeSObjectResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
	public class describeSObjectResponse {
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		[System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
		public LimitInfo[] LimitInfoHeader;
		
		[MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public DescribeSObjectResult result;
		
		public describeSObjectResponse() {
		}
		
		public describeSObjectResponse(LimitInfo[] LimitInfoHeader, DescribeSObjectResult result) {
			this.LimitInfoHeader = LimitInfoHeader;
			this.result = result;
		}
	}
	
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
	[MessageContractAttribute(WrapperName="describeSObjects", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
	public class describeSObjectsRequest {
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.SessionHeader SessionHeader;
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.CallOptions CallOptions;
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		[System.Xml.Serialization.XmlArrayItemAttribute("packageVersions", IsNullable=false)]
		public TELTATRO.SalesforceKit.Salesforce.Partner.PackageVersion[] PackageVersionHeader;
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.LocaleOptions LocaleOptions;
		
		[MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("sObjectType")]
		public string[] sObjectType;
		
		public describeSObjectsRequest() {
		}
		
		public describeSObjectsRequest(TELTATRO.SalesforceKit.Salesforce.Partner.SessionHeader SessionHeader, TELTATRO.SalesforceKit.Salesforce.Partner.CallOptions CallOptions, TELTATRO.SalesforceKit.Salesforce.Partner.PackageVersion[] PackageVersionHeader, TELTATRO.SalesforceKit.Salesforce.Partner.LocaleOptions LocaleOptions, string[] sObjectType) {
			this.SessionHeader = SessionHeader;
			this.CallOptions = CallOptions;
			this.PackageVersionHeader = PackageVersionHeader;
			this.LocaleOptions = LocaleOptions;
			this.sObjectType = sObjectType;
		}
	}
	
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
	[MessageContractAttribute(WrapperName="describeSObjectsResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
	public class describeSObjectsResponse {
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		[System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
		public LimitInfo[] LimitInfoHeader;
		
		[MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("result", IsNullable=true)]
		public TELTATRO.SalesforceKit.Salesforce.Partner.DescribeSObjectResult[] result;
		
		public describeSObjectsResponse() {
		}
		
		public describeSObjectsResponse(LimitInfo[] LimitInfoHeader, TELTATRO.SalesforceKit.Salesforce.Partner.DescribeSObjectResult[] result) {
			this.LimitInfoHeader = LimitInfoHeader;
			this.result = result;
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
	public class DescribeGlobalResult : object, INotifyPropertyChanged {
		
		private string encodingField;
		
		private int maxBatchSizeField;
		
		private DescribeGlobalSObjectResult[] sobjectsField;
		
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
		public string encoding {
			get {
				return this.encodingField;
			}
			set {
				this.encodingField = value;
				this.RaisePropertyChanged("encoding");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public int maxBatchSize {
			get {
				return this.maxBatchSizeField;
			}
			set {
				this.maxBatchSizeField = value;
				this.RaisePropertyChanged("maxBatchSize");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("sobjects", Order=2)]
		public DescribeGlobalSObjectResult[] sobjects {
			get {
				return this.sobjectsField;
			}
			set {
				this.sobjectsField = value;
				this.RaisePropertyChanged("sobjects");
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
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
	public class DescribeGlobalSObjectResult : object, INotifyPropertyChanged {
		
		private bool activateableField;
		
		private bool createableField;
		
		private bool customField;
		
		private bool customSettingField;
		
		private bool dataTranslationEnabledField;
		
		private bool dataTranslationEnabledFieldSpecified;
		
		private bool deepCloneableField;
		
		private bool deletableField;
		
		private bool deprecatedAndHiddenField;
		
		private bool feedEnabledField;
		
		private bool hasSubtypesField;
		
		private bool idEnabledField;
		
		private bool isInterfaceField;
		
		private bool isSubtypeField;
		
		private string keyPrefixField;
		
		private string labelField;
		
		private string labelPluralField;
		
		private bool layoutableField;
		
		private bool mergeableField;
		
		private bool mruEnabledField;
		
		private string nameField;
		
		private bool queryableField;
		
		private bool replicateableField;
		
		private bool retrieveableField;
		
		private bool searchableField;
		
		private bool triggerableField;
		
		private bool undeletableField;
		
		private bool updateableField;
		
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public bool activateable {
			get {
				return this.activateableField;
			}
			set {
				this.activateableField = value;
				this.RaisePropertyChanged("activateable");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public bool createable {
			get {
				return this.createableField;
			}
			set {
				this.createableField = value;
				this.RaisePropertyChanged("createable");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public bool custom {
			get {
				return this.customField;
			}
			set {
				this.customField = value;
				this.RaisePropertyChanged("custom");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public bool customSetting {
			get {
				return this.customSettingField;
			}
			set {
				this.customSettingField = value;
				this.RaisePropertyChanged("customSetting");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		public bool dataTranslationEnabled {
			get {
				return this.dataTranslationEnabledField;
			}
			set {
				this.dataTranslationEnabledField = value;
				this.RaisePropertyChanged("dataTranslationEnabled");
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool dataTranslationEnabledSpecified {
			get {
				return this.dataTranslationEnabledFieldSpecified;
			}
			set {
				this.dataTranslationEnabledFieldSpecified = value;
				this.RaisePropertyChanged("dataTranslationEnabledSpecified");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=5)]
		public bool deepCloneable {
			get {
				return this.deepCloneableField;
			}
			set {
				this.deepCloneableField = value;
				this.RaisePropertyChanged("deepCloneable");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=6)]
		public bool deletable {
			get {
				return this.deletableField;
			}
			set {
				this.deletableField = value;
				this.RaisePropertyChanged("deletable");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=7)]
		public bool deprecatedAndHidden {
			get {
				return this.deprecatedAndHiddenField;
			}
			set {
				this.deprecatedAndHiddenField = value;
				this.RaisePropertyChanged("deprecatedAndHidden");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=8)]
		public bool feedEnabled {
			get {
				return this.feedEnabledField;
			}
			set {
				this.feedEnabledField = value;
				this.RaisePropertyChanged("feedEnabled");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=9)]
		public bool hasSubtypes {
			get {
				return this.hasSubtypesField;
			}
			set {
				this.hasSubtypesField = value;
				this.RaisePropertyChanged("hasSubtypes");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=10)]
		public bool idEnabled {
			get {
				return this.idEnabledField;
			}
			set {
				this.idEnabledField = value;
				this.RaisePropertyChanged("idEnabled");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=11)]
		public bool isInterface {
			get {
				return this.isInterfaceField;
			}
			set {
				this.isInterfaceField = value;
				this.RaisePropertyChanged("isInterface");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=12)]
		public bool isSubtype {
			get {
				return this.isSubtypeField;
			}
			set {
				this.isSubtypeField = value;
				this.RaisePropertyChanged("isSubtype");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=13)]
		public string keyPrefix {
			get {
				return this.keyPrefixField;
			}
			set {
				this.keyPrefixField = value;
				this.RaisePropertyChanged("keyPrefix");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=14)]
		public string label {
			get {
				return this.labelField;
			}
			set {
				this.labelField = value;
				this.RaisePropertyChanged("label");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=15)]
		public string labelPlural {
			get {
				return this.labelPluralField;
			}
			set {
				this.labelPluralField = value;
				this.RaisePropertyChanged("labelPlural");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=16)]
		public bool layoutable {
			get {
				return this.layoutableField;
			}
			set {
				this.layoutableField = value;
				this.RaisePropertyChanged("layoutable");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=17)]
		public bool mergeable {
			get {
				return this.mergeableField;
			}
			set {
				this.mergeableField = value;
				this.RaisePropertyChanged("mergeable");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=18)]
		public bool mruEnabled {
			get {
				return this.mruEnabledField;
			}
			set {
				this.mruEnabledField = value;
				this.RaisePropertyChanged("mruEnabled");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=19)]
		public string name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
				this.RaisePropertyChanged("name");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=20)]
		public bool queryable {
			get {
				return this.queryableField;
			}
			set {
				this.queryableField = value;
				this.RaisePropertyChanged("queryable");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=21)]
		public bool replicateable {
			get {
				return this.replicateableField;
			}
			set {
				this.replicateableField = value;
				this.RaisePropertyChanged("replicateable");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=22)]
		public bool retrieveable {
			get {
				return this.retrieveableField;
			}
			set {
				this.retrieveableField = value;
				this.RaisePropertyChanged("retrieveable");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=23)]
		public bool searchable {
			get {
				return this.searchableField;
			}
			set {
				this.searchableField = value;
				this.RaisePropertyChanged("searchable");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=24)]
		public bool triggerable {
			get {
				return this.triggerableField;
			}
			set {
				this.triggerableField = value;
				this.RaisePropertyChanged("triggerable");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=25)]
		public bool undeletable {
			get {
				return this.undeletableField;
			}
			set {
				this.undeletableField = value;
				this.RaisePropertyChanged("undeletable");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=26)]
		public bool updateable {
			get {
				return this.updateableField;
			}
			set {
				this.updateableField = value;
				this.RaisePropertyChanged("updateable");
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
	
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
	[MessageContractAttribute(WrapperName="describeGlobal", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
	public class describeGlobalRequest {
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.SessionHeader SessionHeader;
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.CallOptions CallOptions;
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		[System.Xml.Serialization.XmlArrayItemAttribute("packageVersions", IsNullable=false)]
		public TELTATRO.SalesforceKit.Salesforce.Partner.PackageVersion[] PackageVersionHeader;
		
		public describeGlobalRequest() {
		}
		
		public describeGlobalRequest(TELTATRO.SalesforceKit.Salesforce.Partner.SessionHeader SessionHeader, TELTATRO.SalesforceKit.Salesforce.Partner.CallOptions CallOptions, TELTATRO.SalesforceKit.Salesforce.Partner.PackageVersion[] PackageVersionHeader) {
			this.SessionHeader = SessionHeader;
			this.CallOptions = CallOptions;
			this.PackageVersionHeader = PackageVersionHeader;
		}
	}
	
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
	[MessageContractAttribute(WrapperName="describeGlobalResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
	public class describeGlobalResponse {
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		[System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
		public LimitInfo[] LimitInfoHeader;
		
		[MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
		public TELTATRO.SalesforceKit.Salesforce.Partner.DescribeGlobalResult result;
		
		public describeGlobalResponse() {
		}
		
		public describeGlobalResponse(LimitInfo[] LimitInfoHeader, TELTATRO.SalesforceKit.Salesforce.Partner.DescribeGlobalResult result) {
			this.LimitInfoHeader = LimitInfoHeader;
			this.result = result;
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
	public class DescribeDataCategoryGroupResult : object, INotifyPropertyChanged {
		
		private int categoryCountField;
		
		private string descriptionField;
		
		private string labelField;
		
		private string nameField;
		
		private string sobjectField;
		
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public int categoryCount {
			get {
				return this.categoryCountField;
			}
			set {
				this.categoryCountField = value;
				this.RaisePropertyChanged("categoryCount");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
				this.RaisePropertyChanged("description");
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
		public string name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
				this.RaisePropertyChanged("name");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		public string sobject {
			get {
				return this.sobjectField;
			}
			set {
				this.sobjectField = value;
				this.RaisePropertyChanged("sobject");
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
	
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
	[MessageContractAttribute(WrapperName="describeDataCategoryGroups", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
	public class describeDataCategoryGroupsRequest {
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.SessionHeader SessionHeader;
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.CallOptions CallOptions;
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		[System.Xml.Serialization.XmlArrayItemAttribute("packageVersions", IsNullable=false)]
		public TELTATRO.SalesforceKit.Salesforce.Partner.PackageVersion[] PackageVersionHeader;
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.LocaleOptions LocaleOptions;
		
		[MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("sObjectType")]
		public string[] sObjectType;
		
		public describeDataCategoryGroupsRequest() {
		}
		
		public describeDataCategoryGroupsRequest(TELTATRO.SalesforceKit.Salesforce.Partner.SessionHeader SessionHeader, TELTATRO.SalesforceKit.Salesforce.Partner.CallOptions CallOptions, TELTATRO.SalesforceKit.Salesforce.Partner.PackageVersion[] PackageVersionHeader, TELTATRO.SalesforceKit.Salesforce.Partner.LocaleOptions LocaleOptions, string[] sObjectType) {
			this.SessionHeader = SessionHeader;
			this.CallOptions = CallOptions;
			this.PackageVersionHeader = PackageVersionHeader;
			this.LocaleOptions = LocaleOptions;
			this.sObjectType = sObjectType;
		}
	}
	
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
	[MessageContractAttribute(WrapperName="describeDataCategoryGroupsResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
	public class describeDataCategoryGroupsResponse {
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		[System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
		public LimitInfo[] LimitInfoHeader;
		
		[MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("result")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.DescribeDataCategoryGroupResult[] result;
		
		public describeDataCategoryGroupsResponse() {
		}
		
		public describeDataCategoryGroupsResponse(LimitInfo[] LimitInfoHeader, TELTATRO.SalesforceKit.Salesforce.Partner.DescribeDataCategoryGroupResult[] result) {
			this.LimitInfoHeader = LimitInfoHeader;
			this.result = result;
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
	public class DataCategoryGroupSobjectTypePair : object, INotifyPropertyChanged {
		
		private string dataCategoryGroupNameField;
		
		private string sobjectField;
		
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public string dataCategoryGroupName {
			get {
				return this.dataCategoryGroupNameField;
			}
			set {
				this.dataCategoryGroupNameField = value;
				this.RaisePropertyChanged("dataCategoryGroupName");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string sobject {
			get {
				return this.sobjectField;
			}
			set {
				this.sobjectField = value;
				this.RaisePropertyChanged("sobject");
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
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
	public class DescribeDataCategoryGroupStructureResult : object, INotifyPropertyChanged {
		
		private string descriptionField;
		
		private string labelField;
		
		private string nameField;
		
		private string sobjectField;
		
		private DataCategory[] topCategoriesField;
		
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public string description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
				this.RaisePropertyChanged("description");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string label {
			get {
				return this.labelField;
			}
			set {
				this.labelField = value;
				this.RaisePropertyChanged("label");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public string name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
				this.RaisePropertyChanged("name");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public string sobject {
			get {
				return this.sobjectField;
			}
			set {
				this.sobjectField = value;
				this.RaisePropertyChanged("sobject");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("topCategories", Order=4)]
		public DataCategory[] topCategories {
			get {
				return this.topCategoriesField;
			}
			set {
				this.topCategoriesField = value;
				this.RaisePropertyChanged("topCategories");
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
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
	public class DataCategory : object, INotifyPropertyChanged {
		
		private DataCategory[] childCategoriesField;
		
		private string labelField;
		
		private string nameField;
		
		[System.Xml.Serialization.XmlElementAttribute("childCategories", Order=0)]
		public DataCategory[] childCategories {
			get {
				return this.childCategoriesField;
			}
			set {
				this.childCategoriesField = value;
				this.RaisePropertyChanged("childCategories");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string label {
			get {
				return this.labelField;
			}
			set {
				this.labelField = value;
				this.RaisePropertyChanged("label");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public string name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
				this.RaisePropertyChanged("name");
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
	
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
	[MessageContractAttribute(WrapperName="describeDataCategoryGroupStructures", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
	public class describeDataCategoryGroupStructuresRequest {
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.SessionHeader SessionHeader;
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.CallOptions CallOptions;
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		[System.Xml.Serialization.XmlArrayItemAttribute("packageVersions", IsNullable=false)]
		public TELTATRO.SalesforceKit.Salesforce.Partner.PackageVersion[] PackageVersionHeader;
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.LocaleOptions LocaleOptions;
		
		[MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("pairs")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.DataCategoryGroupSobjectTypePair[] pairs;
		
		[MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=1)]
		public bool topCategoriesOnly;
		
		public describeDataCategoryGroupStructuresRequest() {
		}
		
		public describeDataCategoryGroupStructuresRequest(TELTATRO.SalesforceKit.Salesforce.Partner.SessionHeader SessionHeader, TELTATRO.SalesforceKit.Salesforce.Partner.CallOptions CallOptions, TELTATRO.SalesforceKit.Salesforce.Partner.PackageVersion[] PackageVersionHeader, TELTATRO.SalesforceKit.Salesforce.Partner.LocaleOptions LocaleOptions, TELTATRO.SalesforceKit.Salesforce.Partner.DataCategoryGroupSobjectTypePair[] pairs, bool topCategoriesOnly) {
			this.SessionHeader = SessionHeader;
			this.CallOptions = CallOptions;
			this.PackageVersionHeader = PackageVersionHeader;
			this.LocaleOptions = LocaleOptions;
			this.pairs = pairs;
			this.topCategoriesOnly = topCategoriesOnly;
		}
	}
	
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
	[MessageContractAttribute(WrapperName="describeDataCategoryGroupStructuresResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
	public class describeDataCategoryGroupStructuresResponse {
		
		[MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
		[System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
		public LimitInfo[] LimitInfoHeader;
		
		[MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("result")]
		public TELTATRO.SalesforceKit.Salesforce.Partner.DescribeDataCategoryGroupStructureResult[] result;
		
		public describeDataCategoryGroupStructuresResponse() {
		}
		
		public describeDataCategoryGroupStructuresResponse(LimitInfo[] LimitInfoHeader, TELTATRO.SalesforceKit.Salesforce.Partner.DescribeDataCategoryGroupStructureResult[] result) {
			this.LimitInfoHeader = LimitInfoHeader;
			this.result = result;
		}
	}
}
