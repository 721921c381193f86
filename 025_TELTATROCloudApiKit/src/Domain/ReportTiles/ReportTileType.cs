/*
 * Named kind of report tile, referenced by ReportTile's ReportTileTypeId.
 */
namespace TELTATRO.CloudApiKit.Domain.ReportTiles
{
    public class ReportTileType : Entity
    {
        public string Name { get; set; }
    }
}
