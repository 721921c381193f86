/*
 * Describes a named build output target in a project. It can link to a type, a schedule and a
 * parent folder through nullable ids, and it can belong to any number of target groups.
 */
namespace TELTATRO.CloudApiKit.Domain.Builds
{
    using System.Collections.Generic;

    using TELTATRO.CloudApiKit.Domain.Projects;

    public class OutputTarget : Entity
    {
        public string Name { get; set; }

        /// <summary>
        /// A null type, schedule or folder id means the target has none of that kind.
        /// </summary>
        public int? OutputTargetTypeId { get; set; }

        public OutputTargetType OutputTargetType { get; set; }

        public int? BuildScheduleId { get; set; }

        public BuildSchedule BuildSchedule { get; set; }

        public int? ParentOutputTargetFolderId { get; set; }

        public OutputTargetFolder ParentOutputTargetFolder { get; set; }

        public ICollection<OutputTargetGroup> OutputTargetGroups { get; set; }

        public ICollection<ProjectUser> ProjectUsersForBuildLogWidget { get; set; }

        public Project Project { get; set; }

        /// <summary>
        /// Gets or Sets the page to display first for the project preview
        /// </summary>
        public string PublishStartupFile { get; set; }
    }
}
