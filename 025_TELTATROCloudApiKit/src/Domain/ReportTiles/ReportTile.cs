/*
 * A titled report tile, classified by a required, non-nullable ReportTileType reference.
 */
namespace TELTATRO.CloudApiKit.Domain.ReportTiles
{
    public class ReportTile : Entity
    {
        public string Title { get; set; }

        public int ReportTileTypeId { get; set; }
        public ReportTileType ReportTileType { get; set; }
    }
}
