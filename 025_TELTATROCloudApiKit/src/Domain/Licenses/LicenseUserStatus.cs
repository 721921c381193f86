/*
 * License user states; each Description attribute holds a display label, such as Deactivated for
 * Deactivate.
 */
namespace TELTATRO.CloudApiKit.Domain.Licenses
{
    using System.ComponentModel;

    public enum LicenseUserStatus
    {
        [Description("Deactivated")]
        Deactivate,

        [Description("Active")]
        Active,

        [Description("Invited")]
        Invite
    }
}
