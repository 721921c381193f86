using System;
using TELTATRO.CloudApiKit.Domain.Licenses;

namespace TELTATRO.CloudApiKit.Domain.Projects
{
    /// <summary>
    /// Stored figures for a project. They are not computed from the project's collections here.
    /// </summary>
    public class ProjectInfo : Entity
    {
        public int ProjectId { get; set; }

        //All builds count related to this project.
        public int TotalBuilds { get; set; }

        //Live builds count related to this project.
        public int TotalLiveBuilds { get; set; }

        //Output targets count related to this project.
        public int TotalTargets { get; set; }

        //Total Git files size of this project in bytes.
        public long TotalGitFilesSize { get; set; }

        //Total azure files size of this project in bytes.
        public long TotalAzureFilesSize { get; set; }

        //Total file count inside this project including all builds, target and drafts.
        public int TotalFilesCount { get; set; }

        //Total teams count of this project.
        public int TotalTeamsCount { get; set; }

        //Total users count mapped with this project.
        public int TotalMembers { get; set; }

        //Last time the data of this model was updated.
        public DateTime UpdatedOn { get; set; }

        public Project Project { get; set; }
    }
}
