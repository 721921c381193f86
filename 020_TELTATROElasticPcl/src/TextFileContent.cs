/*
 * Reads a whole file as text into Content and leaves Encoded false, unlike BinaryFileContent.
 */
using System.IO;

namespace TELTATRO.ElasticPcl
{
    public class TextFileContent : FileContent
    {
        public TextFileContent(string fullPath, string targetPath) : base(fullPath, targetPath)
        {
            Content = File.ReadAllText(fullPath);
        }
       
    }
}
