namespace TELTATRO.AppKit
{
    public partial class Application
    {
        /// <summary>
        /// Whether pictures are scaled to the output's resolution (72 dpi per 96 dpi) when
        /// they are put into a document.
        /// </summary>
        public bool ResizeImages { get; set; } = true;
    }
}
