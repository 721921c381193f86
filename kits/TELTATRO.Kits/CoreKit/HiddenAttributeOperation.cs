namespace TELTATRO.CoreKit
{
    /// <summary>
    /// How hidden files and folders are treated when they are listed: None leaves the attribute
    /// out of account (they are listed like the others), Include lists them, Exclude leaves them
    /// out.
    /// </summary>
    public enum HiddenAttributeOperation
    {
        None,
        Include,
        Exclude
    }
}
