namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// A project file (a target, say) as the parts see it: the attributes of its root element.
    /// </summary>
    public interface ICatapultFile
    {
        /// <summary>
        /// The value of an attribute of the file's root element; null when it is not set.
        /// </summary>
        string LookupAttribute(string name);
    }
}
