/*
 * Reads a whole file as bytes, stores it as Base64 text in Content and marks the content as
 * encoded.
 */
using System;
using System.IO;

namespace TELTATRO.ElasticPcl
{
    public class BinaryFileContent : FileContent
    {
        public BinaryFileContent(string fullPath, string targetPath) : base(fullPath, targetPath)
        {
            Encoded = true;
            Content = Convert.ToBase64String(File.ReadAllBytes(fullPath));
        }
    }
}
