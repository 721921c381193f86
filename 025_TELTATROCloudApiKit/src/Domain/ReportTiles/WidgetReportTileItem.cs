/*
 * Report tile variant that adds a count. It is internal, so only this assembly can use it.
 */
namespace TELTATRO.CloudApiKit.Domain.ReportTiles
{
    internal class WidgetReportTileItem: ReportTile
    {
        public int Count { get; set; }
    }
}
