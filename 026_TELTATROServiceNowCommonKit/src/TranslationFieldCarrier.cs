using System.Globalization;
using System.Runtime.Serialization;

namespace TELTATRO.ServiceNowCommonKit;

/// <summary>Representation of the data of a certain ServiceNow translated field text (sys_translated_text)</summary>
/// <typeparam name="T">Type of the Sys_ID fields (usually either Reference or string)</typeparam>
[DataContract(Name = "sys_translated_text")]
public class TranslationField<T> : SysCommon<T>
{
  
  [DataMember(Name = "value", IsRequired = false, EmitDefaultValue = false)]
  public string? Value { get; set; }

  /// <summary>Table where the field reside</summary>
  [DataMember(Name = "tablename", IsRequired = false, EmitDefaultValue = false)]
  public string? TableName { get; set; }

  /// <summary>
  /// Holds a language code such as "en" or "de".
  /// </summary>
  [DataMember(Name = "language", IsRequired = false, EmitDefaultValue = false)]
  public string? LanguageLiteral { get; set; }
  [IgnoreDataMember]
  public CultureInfo Language
  {
    // CreateSpecificCulture turns a neutral code into a specific culture, e.g. "de" becomes de-DE;
    // a null literal throws.
    get => CultureInfo.CreateSpecificCulture(LanguageLiteral);
    // Only the two-letter language is kept, so setting de-CH and reading back gives de-DE.
    set => LanguageLiteral = value.TwoLetterISOLanguageName;
  }

  [DataMember(Name = "fieldname", IsRequired = false, EmitDefaultValue = false)]
  public string? FieldName { get; set; }

  /// <summary>
  /// Sent and received as "documentkey" although the property is named DocumentId.
  /// </summary>
  [DataMember(Name = "documentkey", IsRequired = false, EmitDefaultValue = false)]
  public T? DocumentId { get; set; }
}

[DataContract(Name = "sys_translated_text")]
public class TranslationFieldRequest : TranslationField<string>
{

}

[DataContract(Name = "sys_translated_text")]
public class TranslationFieldResponse : TranslationField<Reference>
{

}
