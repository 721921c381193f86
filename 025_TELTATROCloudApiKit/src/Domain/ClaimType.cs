namespace TELTATRO.CloudApiKit.Domain
{
    // This replaces the UserRole Enum, we cache this after login
    public enum ClaimType
    {
        /// <summary>
        /// Exclusive to ProjectRoleType.Owner
        /// </summary>
        ProjectOwner,
        // License Claims
        Administrative,
        /// <summary>
        /// Claims up to UploadNewProjects apply at licence level; from UploadContent on at project
        /// level.
        /// </summary>
        Projects,
        Builds,
        UserAdministration,
        ManageTeamsProjects,
        ServerManagement,
        Purchasing,
        ManageAllLicenseKeys,
        EditAllTasks,
        DeleteUser,
        DeleteProjects,
        DeleteTeams,
        UploadNewProjects,
        // Project Claims
        UploadContent,
        DownloadContent,
        RunOrScheduleBuilds,
        ManageBuilds,
        DeleteBuilds,
        DownloadBuilds,
        SlackIntegration,
        /// <summary>
        /// A claim with ClaimType = 'ManageOutputAnalyticsKeys' and Value = 'The Api Key Guid of the Output Analytics key'
        /// </summary>
        ManageOutputAnalyticsKeys
    }
}
