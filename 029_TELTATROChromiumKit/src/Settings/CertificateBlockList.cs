using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace TELTATRO.ChromiumKit.Settings
{
    public static class CertificateBlockList
    {
        #region Constants

        // Name of the file produced and consumed by Chromium. It is internally used by Chromium.
        private const string FileName = "BlockedCertificates.crlset";

        /// <summary>
        /// Value 2 is the error level in the engine's severity enumeration.
        /// </summary>
        private const int ChromiumLogSeverityError = 2; // From cef_log_severity_t

        // Alphabetically sorted list of base64-encoded SPKI hashes of blocked public keys.
        private static readonly string[] BlockedPublicKeyHashes =
        {
            "jUF9st2L9eMITR4/GW1YOEnYG91MAMcLnTk2npa4x4I=",
        };

        #endregion

        #region UnsafeNativeMethods

        /// <summary>
        /// Loads the list of blocked certificates.
        /// </summary>
        /// <param name="path">Path to the block list.</param>
        [DllImport(
            "libcef.dll",
            CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "cef_load_crlsets_file",
            ExactSpelling = false)]
        private static extern void cef_load_crlsets_file(ref CefStringUtf16 path);

        /// <summary>
        /// Writes a message to the Chromium log.
        /// </summary>
        /// <param name="file">Name of the source file reporting the message.</param>
        /// <param name="line">Line number in the source file.</param>
        /// <param name="severity">Severity of the message.</param>
        /// <param name="message">Message to write.</param>
        [DllImport(
            "libcef.dll",
            CallingConvention = CallingConvention.Cdecl,
            CharSet = CharSet.Ansi,
            EntryPoint = "cef_log",
            ExactSpelling = false)]
        private static extern void cef_log(
            [MarshalAs(UnmanagedType.LPUTF8Str)] string file,
            int line,
            int severity,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string message);

        #endregion

        #region Interop

        /// <summary>
        /// https://magpcss.org/ceforum/viewtopic.php?p=14407#14407
        /// </summary>
        private struct CefStringUtf16
        {
            public IntPtr Str;
            public UIntPtr Length;
            public IntPtr Dtor;
        }
        #endregion

        public static void Load(string folder)
        {
            // The file is rewritten on every call and loaded afterwards; a write failure still
            // lets a previously written file be loaded.
            var path = Path.Combine(folder, FileName);

            // Write the deny list (this is the format internally used by Chromium)
            try
            {
                WriteFile(path);
            }
            catch (Exception ex)
            {
                LogError($"Failed to write the certificate block list: {ex}");
            }

            // Load the deny list into Chromium
            try
            {
                // A file that could neither be written now nor existed before leaves nothing to
                // load.
                if (!File.Exists(path))
                    return;

                LoadFile(path);
                Trace.TraceInformation($"Loaded the certificate block list from '{path}'.");
            }
            catch (Exception e)
            {
                LogError($"Failed to load the certificate block list: {e}");
            }
        }
        private static void LogError(string message)
        {
            // Log to the console
            Trace.TraceError(message);

            // Log to the Chromium log
            // This writes to the CefSharp.BrowserSubprocess.0.log file, typically in the same folder as the executable.
            try
            {
                // Logging to the engine can fail if the native library is unavailable, so it is
                // guarded and falls back to Trace.
                cef_log(nameof(CertificateBlockList) + ".cs", 0, ChromiumLogSeverityError, message);
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Failed to write to the Chromium log: {ex}");
            }
        }

        /// <summary>
        /// Creates a file in the internal Chromium format.
        /// </summary>
        /// <remarks>
        /// Based on verification done in Chromium:
        /// 
        /// https://source.chromium.org/chromium/chromium/src/+/refs/heads/main:net/cert_net/cert_net_fetcher_url_request.cc;l=988
        /// https://source.chromium.org/chromium/chromium/src/+/refs/heads/main:base/json/json_writer.cc;l=54
        /// https://source.chromium.org/chromium/chromium/src/+/refs/heads/main:base/json/json_parser.cc;l=43
        /// https://source.chromium.org/chromium/chromium/src/+/refs/heads/main:crypto/signature_verifier.cc;l=41
        /// </remarks>
        private static byte[] CreateFileContents()
        {
            var json = "{" +
                "\"Version\":0," + // Unsure of the meaning of this property
                "\"ContentType\":\"CRLSet\"," + // Verified
                "\"Sequence\":1," + // Unsure of the meaning of this property, but it cannot be 0 (code throws CertErrorCode::kFetchingCRLSetFailed under that condition)
                "\"BlockedSPKIs\":[" + string.Join(",", BlockedPublicKeyHashes.Select(hash => "\"" + hash + "\"")) + "]" +
                "}";

            // Create the file contents (2 byte header followed by the JSON data)
            var fileContents = Encoding.UTF8.GetBytes(json);
            // The header stores this length in two little-endian bytes, so the JSON must stay
            // under 65536 bytes; for 300 bytes the header is 0x2C, 0x01.
            var jsonLength = fileContents.Length;

            var contents = new byte[2 + jsonLength];
            contents[0] = (byte)(jsonLength);
            contents[1] = (byte)(jsonLength >> 8);
            Array.Copy(fileContents, 0, contents, 2, jsonLength);
            return contents;
        }
        /// <summary>
        /// Writes the block list file to the output directory.
        /// </summary>
        private static void WriteFile(string path)
        {
            var contents = CreateFileContents();
            // Skipping an identical file avoids rewriting while other processes may be reading it.
            if (HasContents(path, contents))
                return;

            Directory.CreateDirectory(Path.GetDirectoryName(path));

            try
            {
                File.WriteAllBytes(path, contents);
            }
            catch (IOException) when (HasContents(path, contents))
            {
                // There's a race between checking if the file exists and writing it.
                // But if another BrowserSubprocess writes the file and assigns the same contents while this one
                // is writing, then the result it the same anyway, so there's no need to throw.
            }
        }

        private static bool HasContents(string path, byte[] contents)
        {
            return File.Exists(path)
                && File.ReadAllBytes(path).SequenceEqual(contents);
        }

        /// <summary>
        /// Loads the block list file.
        /// </summary>
        private static void LoadFile(string path)
        {
            // Marshal the path to native memory
            IntPtr unmanagedPath = Marshal.StringToHGlobalUni(path);

            try
            {
                // Call the unmanaged code to load the file containing the blocked certificates 
                var pathStruct = new CefStringUtf16
                {
                    Str = unmanagedPath,
                    Length = (UIntPtr)path.Length,
                    Dtor = IntPtr.Zero
                };
                cef_load_crlsets_file(ref pathStruct);
            }
            finally
            {
                // Free the unmanaged path
                Marshal.FreeHGlobal(unmanagedPath);
            }
        }
    }
}
