using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// Writes a package (a zip file) of a folder's files: at a given place, or where the user
    /// picks in a save dialog.
    /// </summary>
    public interface IFilePackageCreator
    {
        /// <summary>
        /// The extension of the packages it writes, without the dot.
        /// </summary>
        string PackageExtension { get; }

        /// <summary>
        /// The package last written.
        /// </summary>
        IUrl TargetUrl { get; }

        bool RunDialog(Control owner);

        bool CreatePackage(IUrl target, ExecContext context);

        bool CreatePackage(IUrl target, Control owner);
    }
}
