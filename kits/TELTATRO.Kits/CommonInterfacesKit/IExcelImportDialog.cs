using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// The Excel import wizard as the program sees it: its preview file and the open project's
    /// stylesheets it offers.
    /// </summary>
    public interface IExcelImportDialog
    {
        IUrl TempUrl { get; set; }
        UrlList CollectStylesheets();
    }
}
