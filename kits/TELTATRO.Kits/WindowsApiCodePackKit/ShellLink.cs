using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TELTATRO.CoreKit;

namespace TELTATRO.WindowsApiCodePackKit
{
    /// <summary>
    /// Reads the target of a Windows shortcut (.lnk): the local path of its LinkInfo.
    /// </summary>
    public static class ShellLink
    {
        private const int HasLinkTargetIdList = 0x1, HasLinkInfo = 0x2;

        /// <summary>
        /// The shortcut's target path, or null when the file is no shortcut to a local file.
        /// </summary>
        public static string TryGetTarget(string path)
        {
            try
            {
                byte[] data = File.ReadAllBytes(path);
                if (data.Length < 0x4C || BitConverter.ToInt32(data, 0) != 0x4C)
                    return null;
                int flags = BitConverter.ToInt32(data, 0x14);
                int offset = 0x4C;
                if ((flags & HasLinkTargetIdList) != 0)
                    offset += 2 + BitConverter.ToUInt16(data, offset);
                if ((flags & HasLinkInfo) == 0)
                    return null;
                int localBasePathOffset = BitConverter.ToInt32(data, offset + 16);
                int start = offset + localBasePathOffset;
                int end = Array.IndexOf(data, (byte)0, start);
                return localBasePathOffset == 0 || end < 0 ? null : Encoding.Default.GetString(data, start, end - start);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

namespace TELTATRO.WindowsApiCodePackKit.Extensions
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// The urls with each shortcut (.lnk) replaced by its target.
        /// </summary>
        public static IEnumerable<Url> ToResolvedShortcuts(this IEnumerable<Url> urls)
        {
            return urls.Select(url =>
            {
                string target = url.HasExtensionIn("lnk") ? ShellLink.TryGetTarget(url.ToFileSystemPath()) : null;
                return target != null ? new Url(target) : url;
            }).ToList();
        }
    }
}
