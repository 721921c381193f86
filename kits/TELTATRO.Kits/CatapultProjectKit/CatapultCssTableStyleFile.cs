using TELTATRO.CoreKit;
using TELTATRO.CssKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// A table stylesheet of the project (a .css file in Content/Resources/TableStyles).
    /// </summary>
    public class CatapultCssTableStyleFile : CatapultFile
    {
        public CatapultCssTableStyleFile(CatapultProject project) : base(project)
        {
        }

        /// <summary>
        /// The stylesheet read by Load; null when it could not be read.
        /// </summary>
        public CssStylesheet Stylesheet { get; private set; }

        public override void Load(IUrl url)
        {
            SourceUrl = url;
            var stylesheet = new CssStylesheet();
            Stylesheet = stylesheet.TryLoad(url) ? stylesheet : null;
        }
    }
}
