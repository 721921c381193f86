/*
 * Folder picker over an RfsSyndicate that shows its tree in a SyndicateFileBrowser.
 */
using TELTATRO.FileBrowserKit;
using TELTATRO.ReplicatedFileSystemKit;

namespace TELTATRO.MitaFen
{
    public class SyndicateFolderDialog : CustomFolderDialog
    {
        public SyndicateFolderDialog(RfsSyndicate rfs) : base(rfs)
        {
        }

        protected override FileBrowser CreateFileBrowser()
        {
            return new SyndicateFileBrowser();
        }
    }
}
