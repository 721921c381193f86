/*
 * Join row between a user and a project. It carries the user's ProjectRole in that project, a
 * dashboard-settings string and the report tiles chosen for that pairing.
 */
using System.Collections;
using System.Collections.Generic;
using TELTATRO.CloudApiKit.Domain.Identity;

namespace TELTATRO.CloudApiKit.Domain.Projects
{
    public class ProjectUser
    {
        public string UserId { get; set; }
        public User User { get; set; }
        public int ProjectId { get; set; }
        public Project Project { get; set; }
        public ProjectRole Role { get; set; }
        public string ProjectDashBoardSettings { get; set; }

        public virtual ICollection<ProjectUserReportTile> ReportTiles { get; set; }
    }
}
