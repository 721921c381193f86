namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Whether a copy replaces existing target files.
    /// </summary>
    public enum FileCopy
    {
        /// <summary>Existing writable targets are replaced, read-only ones kept.</summary>
        Copy,
        /// <summary>Existing targets are replaced, read-only ones too.</summary>
        OverwriteReadonly,
        /// <summary>Same as OverwriteReadonly.</summary>
        AlwaysOverwrite
    }

    /// <summary>
    /// Which folders a tree copy creates.
    /// </summary>
    public enum FolderCopy
    {
        All,
        NonEmptyFoldersOnly,
        IncludeIfNotRootNotEmpty
    }

    /// <summary>
    /// What a copy does with a read-only source's flag.
    /// </summary>
    public enum ReadOnlyAction
    {
        Nothing,
        Ignore,
        MaintainAndCopy
    }

    /// <summary>
    /// What is done to each copied file afterwards.
    /// </summary>
    public enum PostCopyAction
    {
        None,
        ClearAttributes,
        ClearFlags,
        MakeWritableOnWindows
    }
}
