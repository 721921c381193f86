/*
 * Packages a folder as a zip file. RunDialog asks for a target file and hands it to CreatePackage,
 * which builds the archive from SourceFolder, records TargetUrl on success and reports the outcome
 * to the context when one is given.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A package creator that zips every file below SourceFolder (paths kept relative to it).
    /// </summary>
    public class ZipFilePackageCreator : IFilePackageCreator
    {
        /// <summary>
        /// The extension has no dot; it fills both the dialog's filter label and its pattern, e.g.
        /// "zip|*.zip".
        /// </summary>
        public ZipFilePackageCreator(string packageExtension = "zip")
        {
            PackageExtension = packageExtension;
        }

        public IUrl SourceFolder { get; set; }

        public string PackageExtension { get; set; }

        public IUrl TargetUrl { get; private set; }

        public bool RunDialog(Control owner)
        {
            using (var dialog = new SaveFileDialog { Filter = PackageExtension + "|*." + PackageExtension, DefaultExt = PackageExtension })
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return false;
                return CreatePackage(new Url(dialog.FileName), owner);
            }
        }

        public bool CreatePackage(IUrl target, Control owner)
        {
            // Passes no context, so a failure shows only as the false result.
            return CreatePackage(target, (ExecContext)null);
        }

        public bool CreatePackage(IUrl target, ExecContext context)
        {
            try
            {
                string path = target.ToFileSystemPath();
                // The folder must exist and any old file must be removed first, because
                // CreateFromDirectory throws when the archive already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (File.Exists(path))
                    File.Delete(path);
                ZipFile.CreateFromDirectory(SourceFolder.ToFileSystemPath(), path);
                // Set only after the archive is written; a failure keeps the previous value.
                TargetUrl = target;
                context?.LogOutput(path);
                return true;
            }
            catch (Exception e)
            {
                context?.LogException(e);
                return false;
            }
        }
    }
}
