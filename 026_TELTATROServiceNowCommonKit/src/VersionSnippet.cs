using System;
using System.Net.Http.Headers;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.ServiceNowCommonKit;

/// <summary>Supported states of the transfer engine (TET) endpoint</summary>
public enum VersioningStatus
{
  /// <summary>Transfer engine entry missing in registry</summary>
  EndpointRegistryUnavailable,
  /// <summary>The endpoint has not been configured to be supported</summary>
  EndpointNotRegistered,

  /// <summary>
  /// Entry exists but its state could not be used.
  /// </summary>
  EndpointInvalidState,

  /// <summary>Plugin (API) not active</summary>
  PluginInactive,
  /// <summary>The service is off</summary>
  FeatureDisabled,

  /// <summary>Plugin (API) active and working plugin properly</summary>
  Available
}

/// <summary>
/// Resolves localized texts keyed by this type; s is passed along with the id to StringManager.
/// </summary>
internal abstract class S : StringManager
{
  public static String Get(Int32 id, String s)
  {
    return StringManager.Get(typeof(S), id, s);
  }

  /// <summary>
  /// Variant that resolves against an explicit list of languages.
  /// </summary>
  public static String Get(StringList langs, Int32 id, String s)
  {
    return StringManager.Get(langs, typeof(S), id, s);
  }

  /// <summary>
  /// new hides the base GetSL so lookups are made against typeof(S).
  /// </summary>
  public static new String GetSL(Int32 id, String s)
  {
    return StringManager.GetSL(typeof(S), id, s);
  }
}
