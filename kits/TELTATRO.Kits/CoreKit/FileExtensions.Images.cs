/*
 * Exposes CorePcl's list of raster image extensions under the CoreKit class.
 */
namespace TELTATRO.CoreKit
{
    public static partial class FileExtensions
    {
        public static string NonVectorImageExtensionList => TELTATRO.CorePcl.FileExtensions.NonVectorImageExtensionList;
    }
}
