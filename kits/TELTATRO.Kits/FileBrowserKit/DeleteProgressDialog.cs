using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.ReplicatedFileSystemKit;

namespace TELTATRO.FileBrowserKit
{
    /// <summary>
    /// Deletes files of a file system (to the recycle bin with Recycle) while it shows progress;
    /// it fails (Abort) when a file could not be deleted.
    /// </summary>
    public class DeleteProgressDialog : ThreadProgressDialog
    {
        public DeleteProgressDialog()
        {
            BackgroundJob += (sender, e) =>
            {
                foreach (var url in SourceUrls ?? new UrlList())
                {
                    if (!(Recycle ? Rfs.Recycle1(url) : Rfs.Delete1(url)))
                        throw new System.IO.IOException(string.Format(StringManager.Get(typeof(DeleteProgressDialog), 1, "Unable to delete {0}."), url.ToFileSystemPath()));
                }
            };
        }

        public UrlList SourceUrls { get; set; }

        public RfsFileSystem Rfs { get; set; }

        public bool Recycle { get; set; } = true;
    }
}
