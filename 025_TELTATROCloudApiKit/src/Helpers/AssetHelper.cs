using System.IO;
using System.Threading.Tasks;
using TELTATRO.CloudApiKit.Interfaces;
using TELTATRO.CoreKit;

namespace TELTATRO.CloudApiKit.Helpers
{
    public static class AssetHelper
    {
        /// <summary>
        /// Downloads a stored file to a local path. Returns false only when the provider returns no
        /// data; a null here is never written to disk.
        /// </summary>
        public static async Task<bool> DownloadCentralDataAsync(IUrl sourcePath, IUrl targetPath, IMadCloudProvider provider)
        {
            // Get rid of the server name and scheme as we just want to ask for 'path/file/extension'
            var centralVirtualUrl = '/' + sourcePath.ToNoScheme().TrimStart('/');

            // Get the binary from the remote server
            var binaryData = await provider.GetBinaryDataAsync(centralVirtualUrl);
            // No data means nothing is written and any existing file is left untouched.
            if (binaryData == null)
                return false;

            // Write it to disk 
            File.WriteAllBytes(targetPath.ToFileSystemPath(), binaryData);

            // Any existing file at the target is overwritten, and write failures are thrown rather
            // than returned as false.
            return true;
        }
    }
}
