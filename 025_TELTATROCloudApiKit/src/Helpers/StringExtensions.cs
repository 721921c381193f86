using Microsoft.Win32;

namespace TELTATRO.CloudApiKit.Helpers
{
    public static class StringExtensions
    {
        /// <summary>
        /// Reads a MIME type for the given file extension, theoretically. Don't rely on the accuracy.
        /// </summary>
        public static string GetMimeTypeFromExtension(this string extension)
        {
            // A null extension throws here. "pdf" and ".pdf" both look up the key ".pdf".
            if (!extension.StartsWith("."))
            {
                extension = "." + extension;
            }
            // Reads HKEY_CLASSES_ROOT. "unknown" is returned when the key or its "Content Type"
            // value is missing.
            RegistryKey rk = Registry.ClassesRoot.OpenSubKey(extension);
            object contentType = rk == null ? null : rk.GetValue("Content Type");

            return contentType == null ? "unknown" : contentType.ToString();
        }
    }
}
