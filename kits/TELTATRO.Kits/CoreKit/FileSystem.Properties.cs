namespace TELTATRO.CoreKit
{
    public partial class FileSystem
    {
        /// <summary>
        /// The extension of a file's property file (a.htm has a.htm.props beside it).
        /// </summary>
        public static string PropertyFileExtension => "props";

        /// <summary>
        /// The property file of a file (whether or not it exists); null for a folder.
        /// </summary>
        public IUrl GetFilePropertyFile(IUrl file)
        {
            if (file == null || file.ToUrl().IsFolder)
                return null;
            return file.ToFolder().AddFile(file.FileName + "." + PropertyFileExtension);
        }
    }
}
