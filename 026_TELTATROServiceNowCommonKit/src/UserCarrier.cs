using System.Runtime.Serialization;

namespace TELTATRO.ServiceNowCommonKit;

/// <summary>Representation of the common data for a certain user (sys_user)</summary>
/// <typeparam name="T">Type of the Sys_ID fields (usually either Reference or string)</typeparam>
[DataContract(Name = "sys_user")]
public class User<T>: SysCommon<T>
{
  /// <summary>
  /// Without EmitDefaultValue = false, null values are sent as explicit nulls.
  /// </summary>
  [DataMember(Name = "user_name")]
  public string? UserName { get; set; }

  [DataMember(Name = "roles")]
  public string? Roles { get; set; }
}

/// <summary>
/// Request form with string Sys_IDs; the response form uses Reference.
/// </summary>
[DataContract(Name = "sys_user")]
public class UserRequest : User<string>
{

}

[DataContract(Name = "sys_user")]
public class UserResponse : User<Reference>
{

}
