using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultImportUserInterfaceKit
{
    /// <summary>
    /// Runs an importer while it shows progress ("Importing MS Excel files...").
    /// </summary>
    public class ImportProgressDialog : ThreadProgressDialog
    {
        public ImportProgressDialog(string importType)
        {
            Text = string.Format(StringManager.Get(typeof(ImportProgressDialog), 1, "Importing {0} files..."), importType);
            BackgroundJob += (sender, e) => Importer.ImportAsync().GetAwaiter().GetResult();
        }

        public IImporter Importer { get; set; }
    }
}
