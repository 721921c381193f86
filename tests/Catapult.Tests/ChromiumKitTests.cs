using System;
using System.IO;
using System.Text;
using TELTATRO.ChromiumKit.Settings;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// The Chromium kit (029): its certificate block list, the one class that runs without WPF
    /// and the Chromium engine.
    /// </summary>
    [Collection("Console")]
    public class ChromiumKitTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "chromium-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void TheBlockListIsWrittenAsACrlSetWithATwoByteLengthHeader()
        {
            // Without the engine the load is reported and skipped; the file is written first.
            CertificateBlockList.Load(_dir);

            byte[] file = File.ReadAllBytes(Path.Combine(_dir, "BlockedCertificates.crlset"));
            string json = Encoding.UTF8.GetString(file, 2, file.Length - 2);
            Assert.Equal(file.Length - 2, file[0] | file[1] << 8);
            Assert.Equal("{\"Version\":0,\"ContentType\":\"CRLSet\",\"Sequence\":1,\"BlockedSPKIs\":[\"jUF9st2L9eMITR4/GW1YOEnYG91MAMcLnTk2npa4x4I=\"]}", json);
        }
    }
}
