using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// A project's target (the settings a build and a publish run with), as the publishing code
    /// reads it.
    /// </summary>
    public partial interface ICatapultTargetFile
    {
        /// <summary>
        /// The target's name (its file name without extension).
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The output type, e.g. "CleanXHTML".
        /// </summary>
        string Type { get; }

        /// <summary>
        /// The root element of the target file.
        /// </summary>
        XmlNode XmlRoot { get; }

        bool UseCustomTopicFileExtension { get; }

        string CustomTopicFileExtension { get; }

        /// <summary>
        /// Whether the output places the project's Content folder at the output's root.
        /// </summary>
        bool MoveOutputContentToRoot { get; }

        /// <summary>
        /// The project the target belongs to.
        /// </summary>
        ICatapultProject Project { get; }

        /// <summary>
        /// The value of an attribute of the target's root element; null when it is not set.
        /// </summary>
        string LookupAttribute(string name);

        /// <summary>
        /// Where a project-relative link ("/Content/a.htm") lands in the output below
        /// targetFolder.
        /// </summary>
        IUrl ToPatchedPath(IUrl targetFolder, IUrl link, bool absolute, bool keepExtension, bool keepSpaces);
    }

    /// <summary>
    /// A project as the publishing code reads it.
    /// </summary>
    public interface ICatapultProject
    {
        /// <summary>
        /// The project's condition tags as "Set.Tag".
        /// </summary>
        StringList GetConditionTags();
    }
}
