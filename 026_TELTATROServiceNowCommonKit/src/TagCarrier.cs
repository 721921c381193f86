using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Drawing;

namespace TELTATRO.ServiceNowCommonKit;

/// <summary>Representation of the data of a certain ServiceNow tag (label)</summary>
/// <typeparam name="T">Type of the Sys_ID fields (usually either Reference or string)</typeparam>
[DataContract(Name = "label")]
public class Tag<T> : SysCommon<T>
{
  /// <summary>Brief description of the label</summary>
  [DataMember(Name = "short_description", EmitDefaultValue = false)]
  public string? ShortDescription { get; set; }

  /// <summary>
  /// Accepts either "#RRGGBB"-style hex or a known colour name such as "red".
  /// </summary>
  [DataMember(Name = "color", EmitDefaultValue = false)]
  public string? ColorLiteral { get; set; }
  /// <summary>Label font color</summary>
  [IgnoreDataMember]
  public Color Color
  {
    #pragma warning disable CS8602
    // Throws on a null literal. "#FF0000" parses to 0xFF0000 and is returned as an opaque red;
    // an unknown name gives an empty colour.
    get => ColorLiteral.StartsWith("#") ? Color.FromArgb(255, Color.FromArgb(int.Parse(ColorLiteral.Substring(1), System.Globalization.NumberStyles.HexNumber))) : Color.FromName(ColorLiteral);
    #pragma warning restore CS8602
    // Writes "#RRGGBB" hex, e.g. opaque red becomes "#FF0000", which the getter reads back as hex.
    set => ColorLiteral = "#" + (value.ToArgb() & 0xFFFFFF).ToString("X6");
  }

  /// <summary>The icon of the label</summary>
  [DataMember(Name = "icon", EmitDefaultValue = false)]
  public string? Icon { get; set; }

  /// <summary>
  /// Global reads from and writes to this literal.
  /// </summary>
  [DataMember(Name = "global", EmitDefaultValue = false)]
  public string? GlobalLiteral { get; set; }
  /// <summary>Indicates if the user or the tag is the owner of the label</summary>
  [IgnoreDataMember]
  public bool Global
  {
    get => Convert.ToBoolean(GlobalLiteral, CultureInfo.InvariantCulture);
    set => GlobalLiteral = value.ToString().ToLower(CultureInfo.InvariantCulture);
  }

  [DataMember(Name = "type", EmitDefaultValue = false)]
  public string? TagType { get; set; }

  [DataMember(Name = "sys_class_name", EmitDefaultValue = false)]
  public string? SysClassName { get; set; }

  /// <summary>
  /// A null literal reads as 0; non-numeric text throws FormatException.
  /// </summary>
  [DataMember(Name = "max_pages", EmitDefaultValue = false)]
  public string? MaxPagesLiteral { get; set; }
  [IgnoreDataMember]
  public int MaxPages
  {
    get => Convert.ToInt32(MaxPagesLiteral, CultureInfo.InvariantCulture);
    // Invariant culture keeps digits free of local formatting.
    set => MaxPagesLiteral = value.ToString(CultureInfo.InvariantCulture);
  }

  [DataMember(Name = "home_page", EmitDefaultValue = false)]
  public string? HomePageLiteral { get; set; }
  [IgnoreDataMember]
  public bool HomePage
  {
    get => Convert.ToBoolean(HomePageLiteral, CultureInfo.InvariantCulture);
    // Lowercased so the platform receives "true"/"false" rather than "True"/"False".
    set => HomePageLiteral = value.ToString().ToLower(CultureInfo.InvariantCulture);
  }

  [DataMember(Name = "navigate", EmitDefaultValue = false)]
  public string? NavigateLiteral { get; set; }
  [IgnoreDataMember]
  public bool Navigate
  {
    get => Convert.ToBoolean(NavigateLiteral, CultureInfo.InvariantCulture);
    set => NavigateLiteral = value.ToString().ToLower(CultureInfo.InvariantCulture);
  }

  [DataMember(Name = "viewable_by", EmitDefaultValue = false)]
  public string? ViewableBy { get; set; }

  [DataMember(Name = "sys_default", EmitDefaultValue = false)]
  public string? SysDefaultLiteral { get; set; }
  [IgnoreDataMember]
  public bool SysDefault
  {
    get => Convert.ToBoolean(SysDefaultLiteral, CultureInfo.InvariantCulture);
    // Unlike HomePage and Navigate, this writes "True"/"False" with a capital letter.
    set => SysDefaultLiteral = Convert.ToString(value, CultureInfo.InvariantCulture);
  }

  [DataMember(Name = "order", EmitDefaultValue = false)]
  public string? Order { get; set; }

  /// <summary>
  /// T is string in requests and Reference in responses.
  /// </summary>
  [DataMember(Name = "owner", EmitDefaultValue = false)]
  public T? Owner { get; set; }

  [DataMember(Name = "background_color", EmitDefaultValue = false)]
  public string? BackgroundColorLiteral { get; set; }

  [DataMember(Name = "active", EmitDefaultValue = false)]
  public string? ActiveLiteral { get; set; }
  [IgnoreDataMember]
  public bool Active
  {
    get => Convert.ToBoolean(ActiveLiteral, CultureInfo.InvariantCulture);
    set => ActiveLiteral = Convert.ToString(value, CultureInfo.InvariantCulture);
  }

  [DataMember(Name = "user_list", EmitDefaultValue = false)]
  public string? UserList { get; set; } = null;

  [DataMember(Name = "group_list", EmitDefaultValue = false)]
  public string? GroupList { get; set; } = null;

  /// <summary>
  /// Same parsing rules and round-trip behaviour as Color, applied to the background literal.
  /// </summary>
  [IgnoreDataMember]
  public Color BackgroundColor
  {
    #pragma warning disable CS8602
    get => BackgroundColorLiteral.StartsWith("#") ? 
      Color.FromArgb(255, Color.FromArgb(int.Parse(BackgroundColorLiteral.Substring(1), System.Globalization.NumberStyles.HexNumber))) : 
      Color.FromName(BackgroundColorLiteral);
    #pragma warning restore CS8602
    set => BackgroundColorLiteral = "#" + (value.ToArgb() & 0xFFFFFF).ToString("X6");
  }

  /// <summary>The label name. This is the only text that appears in the selecting interface.</summary>
  [DataMember(Name = "name", EmitDefaultValue = false, IsRequired = true)]
  public string? Name { get; set; }
}

/// <summary>
/// Request form, where Sys_ID fields are plain strings.
/// </summary>
[DataContract(Name = "label")]
public class TagRequest : Tag<string>
{

}

[DataContract(Name = "label")]
public class TagResponse : Tag<Reference>
{

}
