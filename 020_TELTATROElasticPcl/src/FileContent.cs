/*
 * Carries a file's source path, destination path and content; OriginalPath and FullPath start
 * equal, and subclasses fill Content and Encoded.
 */
namespace TELTATRO.ElasticPcl
{
    public class FileContent
    {
        public string OriginalPath { get; set; }
        public string FullPath { get; set; }
        public string TargetPath { get; set; }
        public string Content { get; set; }
        public bool Encoded { get; set; }

        public FileContent(string fullPath, string targetPath)
        {
            OriginalPath = fullPath;
            FullPath = fullPath;
            TargetPath = targetPath;
        }
    }
}
