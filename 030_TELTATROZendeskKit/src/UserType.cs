using System.ComponentModel;

namespace TELTATRO.ZendeskKit
{
	/// <summary>
	/// Gets the list of valid <see cref="UserSegment.UserType"/> filter values
	/// </summary>
	public enum UserType
	{
		/// <summary>
		/// Administrator and Agents
		/// </summary>
		[Description("staff")]
		Staff,
		/// <summary>
		/// End users
		/// </summary>
		[Description("signed_in_users")]
		SignedInUsers
	}

}
