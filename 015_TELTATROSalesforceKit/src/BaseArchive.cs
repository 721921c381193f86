/*
 * Shared base for archive builders. Callers register source files with AddFile, each mapped to a
 * target field name, then call Close, which each subclass implements to write the zip held in
 * Archive and set CompressionRatio. GetMedia lets subclasses find the images and media sources
 * that an XHTML file references.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.SalesforceKit
{
    public abstract class BaseArchive : Controller
    {
        /// <summary>
        /// Keyed by source file path, with the field the file's content belongs to as the value.
        /// Adding the same path again replaces its field.
        /// </summary>
        protected Dictionary<string, string> Files { get; set; } = new Dictionary<string, string>();

        protected ZipArchive Archive { get; set; }

        protected string ArchivePath { get; set; }

        public double CompressionRatio { get; protected set; }

        public SalesforceFileTransporter FileTransporter { get; set; }

        public IFilter[] Filters { get; set; } = new IFilter[0];

        protected BaseArchive(SalesforceFileTransporter fileTransporter)
        {
            FileTransporter = fileTransporter;
        }

        public void AddFile(string file, string field)
        {
            Files[file] = field;
        }

        public abstract void Close();

        /// <summary>
        /// Loads the file as XML, so HTML that is not well-formed XML makes Load throw, the assert
        /// fires and the exception is rethrown. Each img or source src is resolved against the
        /// file's folder. For example, folder C:\a and src img/x.png give C:\a\img\x.png.
        /// </summary>
        protected string[] GetMedia(string file)
        {
            List<string> results = new List<string>();

            FileInfo info = new FileInfo(file);
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                foreach (XmlNode node in document.SelectNodes("//img/@src|//source/@src"))
                {
                    Uri innerUri = new Uri(new Uri(info.DirectoryName + "\\"), node.Value);
                    results.Add(innerUri.LocalPath);
                }
            }
            catch (Exception x)
            {
                Trace.Assert(false, x.Message, x.StackTrace);
                throw x;
            }
            return results.ToArray();
        }
    }
}
