/*
 * Carries a v_plugin record as the raw strings the platform returns, with read-only typed views
 * over some of them. Each serialized field is a string? named by its DataMember. Its matching view
 * is marked IgnoreDataMember, so it is never written out and is recomputed from its literal on
 * every read. The views have no setters, so changing a value means assigning the literal text.
 * SysPluginResponse fixes the Sys_ID type to Reference for reading responses.
 */
using System;
using System.Runtime.Serialization;
using TELTATRO.CoreKit;

namespace TELTATRO.ServiceNowCommonKit;

/// <summary>Representation of the common data for a certain ServiceNow plugin (v_plugin)</summary>
/// <typeparam name="T">Type of the Sys_ID fields (usually either Reference or string)</typeparam>
[DataContract(Name = "v_plugin")]
public class SysPlugin<T> : SysCommon<T>
{
  /// <summary>
  /// EmitDefaultValue = false leaves a null literal out of the serialized output, and IsRequired =
  /// false lets a payload without this key deserialize, leaving the property null.
  /// </summary>
  [DataMember(Name = "entitled", EmitDefaultValue = false, IsRequired = false)]
  public string? EntitledLiteral { get; set; }
  [IgnoreDataMember]
  public Entitlement Entitled => EntitledLiteral.GetEnum<Entitlement>();

  [DataMember(Name = "description", EmitDefaultValue = false, IsRequired = false)]
  public string? Description { get; set; }

  [DataMember(Name = "supports_rollback", EmitDefaultValue = false, IsRequired = false)]
  public string? SupportsRollbackLiteral { get; set; }
  [IgnoreDataMember]
  public bool SupportsRollback => Convert.ToBoolean(SupportsRollbackLiteral);

  [DataMember(Name = "type", EmitDefaultValue = false, IsRequired = false)]
  public string? PluginTypeLiteral { get; set; }
  [IgnoreDataMember]
  public PluginType PluginType => PluginTypeLiteral.GetEnum<PluginType>();

  [DataMember(Name = "license_category", EmitDefaultValue = false, IsRequired = false)]
  public string? SubscriptionCategoryLiteral { get; set; }
  [IgnoreDataMember]
  public SubscriptionCategory SubscriptionCategory => SubscriptionCategoryLiteral.GetEnum<SubscriptionCategory>();

  [DataMember(Name = "licenseable", EmitDefaultValue = false, IsRequired = false)]
  public string? LicensableLiteral { get; set; }
  [IgnoreDataMember]
  public bool Licensable => Convert.ToBoolean(LicensableLiteral);

  [DataMember(Name = "has_demo_data", EmitDefaultValue = false, IsRequired = false)]
  public string? HasDemoDataLiteral { get; set; }
  [IgnoreDataMember]
  public bool HasDemoData => Convert.ToBoolean(HasDemoDataLiteral);

  [DataMember(Name = "provider", EmitDefaultValue = false, IsRequired = false)]
  public string? Provider { get; set; }

  [DataMember(Name = "scope", EmitDefaultValue = false, IsRequired = false)]
  public string? Scope { get; set; }

  [DataMember(Name = "definition", EmitDefaultValue = false, IsRequired = false)]
  public string? Definition { get; set; }

  [DataMember(Name = "id", EmitDefaultValue = false, IsRequired = false)]
  public string? Id { get; set; }

  [DataMember(Name = "state", EmitDefaultValue = false, IsRequired = false)]
  public string? State { get; set; }

  [DataMember(Name = "trackable", EmitDefaultValue = false, IsRequired = false)]
  public string? TrackableLiteral { get; set; }
  [IgnoreDataMember]
  public bool Trackable => Convert.ToBoolean(TrackableLiteral);

  [DataMember(Name = "guided_setup_guid", EmitDefaultValue = false, IsRequired = false)]
  public string? GuidedSetupGuid { get; set; }

  [DataMember(Name = "active", EmitDefaultValue = false, IsRequired = false)]
  public string? ActiveLiteral { get; set; }
  [IgnoreDataMember]
  public ActiveState Active => ActiveLiteral.GetEnum<ActiveState>();

  [DataMember(Name = "license_model", EmitDefaultValue = false, IsRequired = false)]
  public string? LicenseModelLiteral { get; set; }
  [IgnoreDataMember]
  public LicenseModel LicenseModel => LicenseModelLiteral.GetEnum<LicenseModel>();

  [DataMember(Name = "version", EmitDefaultValue = false, IsRequired = false)]
  public string? Version { get; set; }

  [DataMember(Name = "help", EmitDefaultValue = false, IsRequired = false)]
  public string? Help { get; set; }

  [DataMember(Name = "name", EmitDefaultValue = false, IsRequired = false)]
  public string? Name { get; set; }

  [DataMember(Name = "requires", EmitDefaultValue = false, IsRequired = false)]
  public string? Requires { get; set; }
}

/// <summary>
/// It has the same contract name as the base, so it reads the same v_plugin payload, with Sys_ID
/// fields typed as Reference.
/// </summary>
[DataContract(Name = "v_plugin")]
public class SysPluginResponse : SysPlugin<Reference>
{

}
