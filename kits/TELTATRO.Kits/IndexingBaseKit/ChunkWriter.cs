using System;
using System.IO;
using System.Text;
using TELTATRO.CoreKit;

namespace TELTATRO.IndexingBaseKit
{
    /// <summary>
    /// Writes text into numbered chunk files ("Name.js" gives Name0.js, Name1.js, ...), each
    /// started by the header and ended by the footer of the moment. NumberOfChunks counts the
    /// current chunk (1 from the start; the current one is NumberOfChunks - 1). A write that may split starts a new chunk first when it would make the
    /// current one longer than chunkSize characters; a chunkSize below 1 never splits.
    /// </summary>
    public class ChunkWriter : IDisposable
    {
        private readonly IUrl _url;
        private readonly int _chunkSize;
        private readonly Func<string> _header;
        private readonly Func<string> _footer;
        private StreamWriter _writer;
        private int _length;

        public ChunkWriter(IUrl url, int chunkSize, Func<string> header, Func<string> footer)
        {
            _url = url;
            _chunkSize = chunkSize;
            _header = header;
            _footer = footer;
            NumberOfChunks = 1;
        }

        public int NumberOfChunks { get; private set; }

        /// <summary>
        /// Whether the chunk files start with a UTF-8 byte order mark.
        /// </summary>
        public bool SaveWithBOM { get; set; }

        public void Write(string s, bool split, bool allowSplitBefore = true)
        {
            if (split && allowSplitBefore && _chunkSize > 0 && _writer != null && _length > 0 && _length + s.Length > _chunkSize)
            {
                CloseChunk();
                NumberOfChunks++;
            }
            OpenChunk();
            _writer.Write(s);
            _length += s.Length;
        }

        /// <summary>
        /// Opens the current chunk's file, when it is not open yet, with the header of the moment.
        /// </summary>
        private void OpenChunk()
        {
            if (_writer != null)
                return;
            Url chunk = _url.ToUrl().Clone();
            chunk.Name = StringHelpers.FormatInvariant("{0}{1}.{2}", chunk.NameWithoutExtension, NumberOfChunks - 1, chunk.Extension);
            string path = chunk.ToFileSystemPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            _writer = new StreamWriter(path, false, new UTF8Encoding(SaveWithBOM));
            _writer.Write(_header());
            _length = 0;
        }

        private void CloseChunk()
        {
            _writer.Write(_footer());
            _writer.Dispose();
            _writer = null;
        }

        /// <summary>
        /// Closes the current chunk; a writer that wrote nothing still leaves one (empty) chunk.
        /// </summary>
        public void Dispose()
        {
            OpenChunk();
            CloseChunk();
        }
    }
}
