namespace TELTATRO.CoreKit
{
    public static partial class FileExtensions
    {
        /// <summary>
        /// The image types an AR (metaio) project takes.
        /// </summary>
        public static string MetaioSupportedImageExtensionList => TELTATRO.CorePcl.FileExtensions.MetaioSupportedImageExtensionList;
    }
}
