/*
 * Binds a user to a license group with a status, and links that membership to bookmarked projects
 * and report tile projects. IsCountedUser is derived from the status alone.
 */
namespace TELTATRO.CloudApiKit.Domain.Licenses
{
    using System.Collections.Generic;

    using Identity;
    using Projects;

    public class LicenseUser : Entity
    {
        public string UserId { get; set; }

        public User User { get; set; }

        public LicenseUserStatus Status { get; set; }

        public LicenseGroup LicenseGroup { get; set; }

        public ICollection<LicenseUserProjectBookmark> ProjectsBookmarks { get; set; }

        public ICollection<LicenseUserProjectReportTiles> ReportTileProjects { get; set; }

        /// <summary>
        /// Only Deactivate returns false; Active, Invite and any other value, including an
        /// undefined cast, fall to the default and return true.
        /// </summary>
        public bool IsCountedUser
        {
            get
            {
                switch (Status)
                {
                    case LicenseUserStatus.Deactivate:
                        return false;
                    default:
                        return true;
                }
            }
		}
    }
}
