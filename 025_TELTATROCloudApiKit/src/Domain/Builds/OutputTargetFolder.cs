/*
 * Forms a folder tree of output targets within one project: ParentOutputTargetFolderId is null for
 * a root folder, and each folder lists its child folders and its targets.
 */
namespace TELTATRO.CloudApiKit.Domain.Builds
{
    using System.Collections.Generic;

    using TELTATRO.CloudApiKit.Domain.Projects;

    public class OutputTargetFolder : Entity
    {
        public string Name { get; set; }

        /// <summary>
        /// Representation of the parent project.
        /// </summary>
        public int ProjectId { get; set; }

        public Project Project { get; set; }

        public int? ParentOutputTargetFolderId { get; set; }

        public OutputTargetFolder ParentOutputTargetFolder { get; set; }

        public ICollection<OutputTarget> OutputTargets { get; set; }

        public ICollection<OutputTargetFolder> OutputTargetFolders { get; set; }
    }
}
