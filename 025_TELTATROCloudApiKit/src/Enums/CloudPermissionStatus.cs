/*
 * Outcomes of a cloud permission check; None is 0, so it is also the value of an unset field.
 */
namespace TELTATRO.CloudApiKit.Enums
{
    public enum CloudPermissionStatus
    {
        None,

        OK,

        LoginFailed,

        DeniedByLicense,

        DeniedByProject,

        ProjectArchived,

        ProjectLocked,

        ProjectDeleted,

        UserNotOnProject,

        InsufficientStorage,

        ExpiredLicense
    }
}
