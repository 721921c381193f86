/*
 * Builds an import zip from registered article files. Close collects each distinct field name into
 * a CSV header that starts with Title. It adds one row per article holding its title and its path
 * relative to BaseFolder, and gathers the media each article references. It then writes a
 * .properties entry copied from a resource, the import.csv entry, and every article and media file
 * under its relative path, optionally passed through Filters first. Instances come from Create,
 * which opens the zip and sets ArchivePath, and Close needs BaseFolder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using TELTATRO.CoreKit;

namespace TELTATRO.SalesforceKit
{
    [Obsolete("Maintained in the event that importer leveraging is ever requested for sf plugin.")]
    public class ImportArchive : BaseArchive
    {
        public string BaseFolder { get; set; }

        protected ImportArchive(SalesforceFileTransporter fileTransporter)
            : base(fileTransporter)
        {

        }

        /// <summary>
        /// FileMode.Create truncates any existing file at path.
        /// </summary>
        public static ImportArchive Create(SalesforceFileTransporter fileTransporter, string path)
        {
            return new ImportArchive(fileTransporter)
            {
                Archive = new ZipArchive(File.Open(path, FileMode.Create), ZipArchiveMode.Create),
                ArchivePath = path
            };
        }

        public override void Close()
        {
            List<string> properties = new List<string>(new[] { "Title" });

            long total = 0L;

            Dictionary<string, string> files = new Dictionary<string, string>();
            List<string> order = new List<string>();

            // The trailing separator makes MakeRelativeUri treat BaseFolder as a directory. C:\kb
            // and C:\kb\en\a.htm then give en/a.htm, where without it they would give kb/en/a.htm.
            Uri articleUri = new Uri(BaseFolder + @"\");

            // Title stays first and each field name appears once, however many files share it.
            foreach (string file in Files.Values)
            {
                if (!properties.Contains(file))
                {
                    properties.Add(file);
                }
            }
            CSVFile.CSVData props = CSVFile.Create(properties.ToArray());

            // Here we find all media references (this is ham and unreliable ... somehow a security hole)
            // and make them part of our archive.  Each article can link to media which is in the target locale,
            // for simplicity we just include all media since this is an edge case
            foreach (KeyValuePair<string, string> file in Files)
            {
                string title = FileTransporter.GetTitle(new Url(file.Key));

                Uri fileUri = new Uri(file.Key);
                Uri local = articleUri.MakeRelativeUri(fileUri);

                CSVFile.CSVRow row = props.New();
                row["Title"] = title;

                // The relative path is URL-decoded so characters such as spaces appear literally.
                // The same string is the CSV cell for the file's field and the entry name inside
                // the zip.
                files[file.Key] = row[file.Value] = System.Web.HttpUtility.UrlDecode(local.ToString());
                order.Add(file.Key);
                // Media shared by several articles is listed in order only once, and its entry
                // name is simply set again to the same relative path.
                foreach (string dependicy in GetMedia(file.Key))
                {
                    local = articleUri.MakeRelativeUri(new Uri(dependicy));
                    files[dependicy] = System.Web.HttpUtility.UrlDecode(local.ToString());
                    if (!order.Contains(dependicy))
                    {
                        order.Add(dependicy);
                    }
                }
            }

            using (Stream propstream = Archive.CreateEntry(".properties").Open())
            {
                byte[] croot = FileSystem.Shared.ReadBytesFromDisk(new Url(@"resources:Salesforce\Properties.txt"));
                propstream.Write(croot, 0, croot.Length);
            }

            // The CSV's byte count goes into total, the uncompressed size that CompressionRatio is
            // divided by.
            using (Stream propstream = Archive.CreateEntry("import.csv").Open())
            using (Stream docstream = CSVFile.Save(props))
            {
                total += docstream.Length;
                byte[] buffer = new byte[docstream.Length];
                docstream.Read(buffer, 0, buffer.Length);
                propstream.Write(buffer, 0, buffer.Length);
            }

            foreach (string file in order)
            {
                try
                {
                    // Relevant filters are chained. Each one receives the previous stream, which
                    // the using disposes once the filter has returned its replacement.
                    if (Filters.Length > 0)
                    {
                        Uri currentUri = new Uri(file);
                        Stream stream = File.Open(file, FileMode.Open, FileAccess.Read);
                        foreach (IFilter filter in Filters)
                        {
                            if (filter.Relevant(currentUri))
                            {
                                using (Stream str = stream)
                                {
                                    stream = filter.Filter(str);
                                }
                            }
                        }
                        using (Stream str = stream)
                        {
                            // The filtered bytes go through a temporary file because
                            // CreateEntryFromFile takes a path, and that file is deleted after the
                            // entry is written.
                            string tpath = Path.GetTempFileName();
                            using (FileStream target = File.Open(tpath, FileMode.OpenOrCreate, FileAccess.Write))
                            {
                                total += str.Length;
                                byte[] buffer = new byte[str.Length];
                                str.Read(buffer, 0, buffer.Length);
                                target.Write(buffer, 0, buffer.Length);
                            }
                            Archive.CreateEntryFromFile(tpath, files[file]);
                            File.Delete(tpath);
                        }
                    }
                    else
                    {
                        // Without filters, each file is copied straight into the zip under its
                        // relative entry name.
                        Archive.CreateEntryFromFile(file, files[file]);
                    }
                }
                catch (Exception x)
                {
                    Trace.Assert(false, x.Message, x.StackTrace);
                    throw x;
                }
            }
            // Zip size on disk over counted bytes. For example, 300 bytes on disk against 1200
            // counted gives 0.25.
            long infoLength = new FileInfo(ArchivePath).Length;
            CompressionRatio = (double)infoLength / total;
            Archive.Dispose();
        }
    }
}
