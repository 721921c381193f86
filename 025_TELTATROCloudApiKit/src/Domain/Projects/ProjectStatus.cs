namespace TELTATRO.CloudApiKit.Domain.Projects
{
    /// <summary>
    /// Explicit values; Archived is 0 and so is the default of an unset field.
    /// </summary>
    public enum ProjectStatus
    {
        /// <summary>
        /// Would mean the project was only retrieved by the Owner, but not be listed to others.
        /// An "Archived" project will only be visible to the Owner.
        /// Trumps the state of a locked project.
        /// </summary>
        Archived = 0,

        /// <summary>
        /// Means the project is accessible depending on the project-user-role and not locked.
        /// </summary>
        Activated = 1,

        /// <summary>
        /// A project that is activated but is set to read-only.
        /// This will prevent from pushing changes to its "master" branch
        /// </summary>
        Locked = 2
    }
}
