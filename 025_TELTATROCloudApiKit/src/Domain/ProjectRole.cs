namespace TELTATRO.CloudApiKit.Domain
{
    /// <summary>
    /// Ordered from least to most rights.
    /// </summary>
    public enum ProjectRole
    {
        ContributorReviewer, // or "Viewer" as it goes

        Author,

        Admin, // or "Editor" as it goes

        Owner
    }
}
