using System;
using System.IO;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A filter that rewrites a file's content on its way out (to an archive, an upload).
    /// </summary>
    public interface IFilter
    {
        /// <summary>
        /// Whether the filter has anything to do for the file.
        /// </summary>
        bool Relevant(Uri file);

        /// <summary>
        /// Rewrites the content in place: the stream holds the filtered content afterwards,
        /// positioned at its start.
        /// </summary>
        void FilterInline(Stream content);

        /// <summary>
        /// The filtered content as a new stream, positioned at its start.
        /// </summary>
        Stream Filter(Stream content);
    }
}
