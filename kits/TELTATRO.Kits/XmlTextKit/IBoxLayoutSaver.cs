using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlTextKit
{
    /// <summary>
    /// Writes a laid-out document to an output file (PowerPoint, ...); a target's settings are
    /// loaded first.
    /// </summary>
    public interface IBoxLayoutSaver
    {
        void LoadTargetSettings(XmlNode targetNode);
        void Save(BoxLayout layout);
        void Save(BoxLayout layout, IUrl url);
    }
}
