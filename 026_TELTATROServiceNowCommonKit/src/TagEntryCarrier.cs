using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace TELTATRO.ServiceNowCommonKit;

/// <summary>Representation of the data of a certain ServiceNow tag entry (label_entry)</summary>
/// <typeparam name="T">Type of the Sys_ID fields (usually either Reference or string)</typeparam>
[DataContract(Name = "label_entry")]
public class TagEntry<T> : SysCommon<T>
{

  /// <summary>
  /// Typed as T, so it carries a reference rather than a flag.
  /// </summary>
  [DataMember(Name = "auto", EmitDefaultValue = false)]
  public T? Auto { get; set; }
  /// <summary>User comments</summary>
  [DataMember(Name = "comments", EmitDefaultValue = false)]
  public string? Comments { get; set; }

  [DataMember(Name = "notify_onchange", EmitDefaultValue = false)]
  public string? NotifyOnChangeLiteral { get; set; }
  [IgnoreDataMember]
  public bool NotifyOnChange
  {
    get => Convert.ToBoolean(NotifyOnChangeLiteral, CultureInfo.InvariantCulture);
    // Writes "True"/"False"; reading accepts either case.
    set => NotifyOnChangeLiteral = Convert.ToString(value, CultureInfo.InvariantCulture);
  }

  /// <summary>
  /// IsRequired without EmitDefaultValue = false, so a null label is still emitted and one missing
  /// from incoming data fails deserialization.
  /// </summary>
  [DataMember(Name = "label", IsRequired = true)]
  public T? Label { get; set; }

  [DataMember(Name = "title", EmitDefaultValue = false)]
  public string? Title { get; set; }

  /// <summary>
  /// Deserialized as a Uri, so text that is not a valid URI fails the whole record.
  /// </summary>
  [DataMember(Name = "url", EmitDefaultValue = false)]
  public Uri? Url { get; set; }

  /// <summary>Displayed ID of the task that has this label attached</summary>
  [DataMember(Name = "table_key", IsRequired = true)]
  public string? TableKey { get; set; }

  [DataMember(Name = "id_display", EmitDefaultValue = false)]
  public string? IdDisplay { get; set; }

  [DataMember(Name = "notify_when", EmitDefaultValue = false)]
  public string? NotifyWhen { get; set; }

  [DataMember(Name = "id_type", EmitDefaultValue = false)]
  public string? IdType { get; set; }

  [DataMember(Name = "reference_count", EmitDefaultValue = false)]
  public string? ReferenceCountLiteral { get; set; }
  [IgnoreDataMember]
  public int ReferenceCount
  {
    // A null literal yields 0.
    get => Convert.ToInt32(ReferenceCountLiteral, CultureInfo.InvariantCulture);
    set => ReferenceCountLiteral = Convert.ToString(value, CultureInfo.InvariantCulture);
  }

  [DataMember(Name = "notify_script", EmitDefaultValue = false)]
  public T? NotifyScript { get; set; }

  /// <summary>
  /// Table of the task that indicates the label.
  /// When a label is applied, this is the table that the label is attached to.
  /// </summary>
  [DataMember(Name = "table", IsRequired = true)]
  public string? Table { get; set; }
}

[DataContract(Name = "label_entry")]
public class TagEntryRequest : TagEntry<string>
{

}

[DataContract(Name = "label_entry")]
public class TagEntryResponse : TagEntry<Reference>
{

}
