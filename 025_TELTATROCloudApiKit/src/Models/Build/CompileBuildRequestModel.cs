/*
 * Request bodies for starting or canceling a compile or analyzer run from a repository into a
 * container, plus a view that bundles a build with one notification and one progress entry for
 * display.
 */
using TELTATRO.CloudApiKit.Models.Project;

namespace TELTATRO.CloudApiKit.Models.Build
{
    /// <summary>
    /// CancelBuild and IsTargetSyncOnly ride on the same request shape, so one model serves both
    /// for starting a build and for stopping it.
    /// </summary>
    public class CompileBuildRequestModel
    {
        public int Id { get; set; }
        
        public int SourceControlProjectId { get; set; }

        public string PublishKey { get; set; }

        public string RepoHttpUrl { get; set; }

        public string OutputTargetName { get; set; }

        public int ProjectId { get; set; }

        public string ContainerName { get; set; }

        public bool IsTargetSyncOnly { get; set; }

        public bool CancelBuild { get; set; }
    }

    /// <summary>
    /// Has the same repository, project and container fields as CompileBuildRequestModel, without
    /// the publish key, output target or sync flag.
    /// </summary>
    public class AnalyzerRequestModel
    {
        public int Id { get; set; }

        public int SourceControlProjectId { get; set; }

        public string RepoHttpUrl { get; set; }

        public int ProjectId { get; set; }

        public string ContainerName { get; set; }

        public bool CancelAnalyzer { get; set; }
    }
    
    /// <summary>
    /// Any of the three parts may be null, because they are independent properties.
    /// </summary>
    public class DisplayBuildNotificationModel
    {
        public BuildModel Build { get; set; }

        public BuildNotificationModel BuildNotification { get; set; }

        public BuildProgressNotificationModel BuildProgressNotification { get; set; }
    }
}
