using TELTATRO.CloudApiKit.Domain.Licenses;

namespace TELTATRO.CloudApiKit.Domain.SourceControl
{
    /// <summary>
    /// This class is responsible for holding some basic information about 
    /// the project from source control repository.
    /// </summary>
    public class ScmProjectProperties : Entity
    {
        /// <summary>
        /// The project this repository data belongs to.
        /// </summary>
        public int ProjectId { get; set; }
        public string Name { get; set; }
        public string RepoSshUrl { get; set; }
        public string RepoHttpUrl { get; set; }
    }
}
