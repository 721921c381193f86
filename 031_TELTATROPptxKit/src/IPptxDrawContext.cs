using TELTATRO.AppKit;

namespace TELTATRO.PptxKit
{
    /// <summary>
    /// The PowerPoint output device: a draw context whose boxes become slide shapes, and which
    /// says whether pages keep their header and footer.
    /// </summary>
    public interface IPptxDrawContext : IDrawContext
    {
        bool SupportsHeaderFooter { get; set; }
    }
}
