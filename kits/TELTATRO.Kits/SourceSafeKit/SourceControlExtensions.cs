using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit.SourceControl;

namespace TELTATRO.SourceSafeKit.Extensions
{
    /// <summary>
    /// A project's source-control binding (the SourceControl* properties of the project file)
    /// as the exporter checks and removes it.
    /// </summary>
    public static class SourceControlExtensions
    {
        public static bool HasSourceControl(this CatapultProject project)
        {
            return project.SourceControlBound;
        }

        /// <summary>
        /// The project's provider; null when it is not bound or none is loaded.
        /// </summary>
        public static ISourceControlProvider AcquireSourceControlProvider(this CatapultProject project, object owner)
        {
            return project.SourceControlBound ? project.SourceControlProvider : null;
        }

        /// <summary>
        /// Removes the binding from the project file (saved by the caller); with localOnly the
        /// server side is left alone, which is all this build does.
        /// </summary>
        public static void RemoveSourceControl(this CatapultProject project, bool localOnly)
        {
            var root = project.Document?.DocumentElement;
            if (root == null)
                return;
            foreach (string name in new[] { "SourceControlBound", "SourceControlProviderType", "SourceControlDatabase", "SourceControlDatabaseRoot", "SourceControlProvider" })
                root.RemoveAttribute(name);
        }
    }
}
