using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A file and the last write time it had when it was recorded.
    /// </summary>
    public class UrlTimeStamp
    {
        public UrlTimeStamp(Url url, DateTime timeStamp)
        {
            Url = url;
            TimeStamp = timeStamp;
        }

        public Url Url { get; set; }
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Whether the file was written since it was recorded (a missing file has not).
        /// </summary>
        public bool IsChanged
        {
            get
            {
                string path = Url.ToFileSystemPath();
                return File.Exists(path) && File.GetLastWriteTimeUtc(path) != TimeStamp.ToUniversalTime();
            }
        }
    }

    /// <summary>
    /// Files with the write times they had when they were produced, so that a later run can tell
    /// which of them someone changed since (the generated files of an import).
    /// </summary>
    public class UrlTimeStampList : List<UrlTimeStamp>
    {
        public UrlTimeStampList()
        {
        }

        /// <summary>
        /// Records each file with its current write time.
        /// </summary>
        public UrlTimeStampList(IEnumerable<IUrl> urls)
        {
            foreach (var url in urls)
            {
                string path = url.ToFileSystemPath();
                Add(new UrlTimeStamp(url.ToUrl(), File.Exists(path) ? File.GetLastWriteTime(path) : DateTime.MinValue));
            }
        }

        public UrlList ToUrlList()
        {
            return new UrlList(this.Select(item => (IUrl)item.Url));
        }

        /// <summary>
        /// The files written since they were recorded.
        /// </summary>
        public UrlTimeStampList ToChangedList()
        {
            var list = new UrlTimeStampList();
            list.AddRange(this.Where(item => item.IsChanged));
            return list;
        }

        /// <summary>
        /// Each file below the old folder is moved to the same place below the new one; the times
        /// are kept.
        /// </summary>
        public void ReplacePrefix(IUrl oldFolder, IUrl newFolder)
        {
            foreach (var item in this)
            {
                if (oldFolder.IsPrefixOf(item.Url))
                    item.Url = item.Url.ToRelative(oldFolder).ToAbsolute(newFolder).ToUrl();
            }
        }
    }
}
