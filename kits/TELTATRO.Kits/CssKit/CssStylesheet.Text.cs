using System;
using System.IO;
using System.Text;
using TELTATRO.CoreKit;

namespace TELTATRO.CssKit
{
    public partial class CssStylesheet
    {
        /// <summary>
        /// Reads the stylesheet from its text, with a failure kept in ExecContext.LastException.
        /// </summary>
        public bool TryLoad(string text)
        {
            try
            {
                LoadFromString(text);
                return true;
            }
            catch (Exception e)
            {
                ExecContext.LastException = e;
                return false;
            }
        }

        /// <summary>
        /// Writes the stylesheet to the file (UTF-8 unless an encoding is given, with a byte order
        /// mark only when asked).
        /// </summary>
        public void Save(IUrl url, bool relativeLinks, Encoding encoding, bool writeByteOrderMark)
        {
            FileSystem.Shared.CreateDirectory(url.ToBaseUrl());
            File.WriteAllText(url.ToFileSystemPath(), ToCssString(), encoding ?? new UTF8Encoding(writeByteOrderMark));
            SourceUrl = url;
        }
    }
}
