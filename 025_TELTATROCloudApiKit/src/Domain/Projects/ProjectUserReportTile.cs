/*
 * Links one project-user entry to one report tile, using ProjectUserId and ReportTileId.
 */
using TELTATRO.CloudApiKit.Domain.ReportTiles;

namespace TELTATRO.CloudApiKit.Domain.Projects
{
    public class ProjectUserReportTile : Entity
    {
        public int ProjectUserId { get; set; }
        public ProjectUser ProjectUser { get; set; }
        public int ReportTileId { get; set; }
        public ReportTile ReportTile { get; set; }
    }
}
