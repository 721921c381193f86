/*
 * Ensures a directory exists, creating it when absent, and returns the same path so calls can be
 * chained.
 */
using System.IO;

namespace TELTATRO.CorePcl
{
    public class FileSystem
    {
        public static string AcquireDirectory(string directory)
        {
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            return directory;
        }
    }
}
