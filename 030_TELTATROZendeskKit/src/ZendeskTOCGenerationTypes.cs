using System.Runtime.Serialization;

namespace TELTATRO.ZendeskKit
{
#pragma warning disable CS1591
	/// <summary>Provides the TOC generation options</summary>
	public enum ZendeskTOCGenerationTypes
	{
		/// <summary>No TOC generation</summary>
		[EnumMember(Value = "none")]
		None,

		/// <summary>Insert both categories and sections into Zendesk</summary>
		[EnumMember(Value = "both")]
		CategoriesAndSections,

		/// <summary>Insert sections into Zendesk</summary>
		[EnumMember(Value = "sections")]
		Sections
	}
#pragma warning restore CS1591
}
