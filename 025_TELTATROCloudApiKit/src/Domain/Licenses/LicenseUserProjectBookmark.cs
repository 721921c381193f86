/*
 * Join between a license user and a project, keyed by both ids, with no Entity base.
 */
namespace TELTATRO.CloudApiKit.Domain.Licenses
{
    using Projects;

    public class LicenseUserProjectBookmark
    {
        public int LicenseUserId { get; set; }

        public LicenseUser LicenseUser { get; set; }

        public int ProjectId { get; set; }

        public Project Project { get; set; }
    }
}
