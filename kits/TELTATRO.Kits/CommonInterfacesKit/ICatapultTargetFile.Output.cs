using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit
{
    public partial interface ICatapultTargetFile
    {
        /// <summary>
        /// The target's comment (its description).
        /// </summary>
        string Comment { get; }

        /// <summary>
        /// The folder the target's output is built into.
        /// </summary>
        IUrl OutputFolder { get; }

        /// <summary>
        /// A folder for the files a publish writes on the side.
        /// </summary>
        IUrl TempFolder { get; }

        /// <summary>
        /// The folder of the build's publishing metadata (FullToc.xml) for the language (null: the
        /// output's own language).
        /// </summary>
        IUrl GetPublishMetadataFolder(string language);

        /// <summary>
        /// What the build of the language (null: the output's own) produced; null when it has
        /// not been built.
        /// </summary>
        ICatapultTargetOutputFile LoadOutputFile(string language);
    }

    /// <summary>
    /// What a build of a target produced.
    /// </summary>
    public interface ICatapultTargetOutputFile
    {
        /// <summary>
        /// The languages the output holds, one folder each ("de-de/"); empty for an output of one
        /// language.
        /// </summary>
        StringList Languages { get; }

        /// <summary>
        /// The output's start file (Default.htm).
        /// </summary>
        IUrl GeneratedTarget { get; }

        string CustomTopicFileExtension { get; }
    }
}
