namespace TELTATRO.CommonInterfacesKit.SourceControl
{
    /// <summary>
    /// A project's binding to a distributed source-control system (a local repository with a
    /// remote), as the cloud provider hands it back once the working folder is assigned.
    /// </summary>
    public interface IDistributedProvider
    {
    }

    /// <summary>
    /// A project of a source-control service.
    /// </summary>
    public interface ISourceControlProject
    {
    }
}
