/*
 * Closed value sets for ServiceNow choice fields. Each member is tied by EnumMember to the
 * lowercase string the platform uses, such as "app_use" for AppUse or "scheduled_publish" for
 * ScheduledPublish. Data contract serialization reads and writes these strings instead of member
 * names or numbers. Members keep implicit values counting up from 0 in the listed order.
 */
using System.Runtime.Serialization;

namespace TELTATRO.ServiceNowCommonKit;

/// <summary>
/// default(LicenseModel) is None, the first member at 0, so an unset field of this type reads as
/// None.
/// </summary>
public enum LicenseModel
{
  [EnumMember(Value = "none")] None,
  [EnumMember(Value = "fulfiller")] Fullfiller,
  [EnumMember(Value = "producer")] Producer,
  [EnumMember(Value = "capacity")] Capacity,
  [EnumMember(Value = "mixed")] Mixed,
  [EnumMember(Value = "app_use")] AppUse
}

public enum Entitlement
{
  [EnumMember(Value = "not_applicable")] NotApplicable,
  [EnumMember(Value = "yes")] Yes,
  [EnumMember(Value = "no")] No
}

/// <summary>
/// default(ActiveState) is Active, not Inactive, because Active is listed first at value 0.
/// </summary>
public enum ActiveState
{
  [EnumMember(Value = "active")] Active,
  [EnumMember(Value = "upgradable")] Upgradable,
  [EnumMember(Value = "inactive")] Inactive
}

public enum PluginType
{
  [EnumMember(Value = "application")] Application,
  [EnumMember(Value = "core")] Core,
  [EnumMember(Value = "demo")] Demo,
  [EnumMember(Value = "feature_set")] FeatureSet,
  [EnumMember(Value = "integration")] Integration,
  [EnumMember(Value = "internal")] Internal
}

public enum SubscriptionCategory
{
  [EnumMember(Value = "none")] None,
  [EnumMember(Value = "general")] General,
  [EnumMember(Value = "beta")] Beta
}

/// <summary>
/// Html's wire string is "text", so the member name does not match what is serialized.
/// </summary>
public enum ArticleType
{
  /// <summary>Rich text article</summary>
  [EnumMember(Value = "text")] Html,
  /// <summary>Wiki format article</summary>
  [EnumMember(Value = "wiki")] Wiki
}

public enum WorkflowState
{
  [EnumMember(Value = "draft")] Draft,
  [EnumMember(Value = "review")] Review,
  [EnumMember(Value = "scheduled_publish")] ScheduledPublish,
  [EnumMember(Value = "published")] Published,
  [EnumMember(Value = "pending_retirement")] PendingRetirement,
  [EnumMember(Value = "retired")] Retired,
  [EnumMember(Value = "outdated")] Outdated,
  [EnumMember(Value = "review_accepted")] ReviewAccepted
}
