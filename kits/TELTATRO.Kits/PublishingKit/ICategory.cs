namespace TELTATRO.PublishingKit
{
    /// <summary>
    /// A category of a destination's category tree (or its group): its display name and its
    /// unique (API) name.
    /// </summary>
    public interface ICategory
    {
        string Name { get; }

        string FullName { get; }
    }

    /// <summary>
    /// How published topics get their categories: the destination's default categories for every
    /// topic, or the categories whose names (or unique names) match the topic's TOC path.
    /// </summary>
    public enum CategoryMappingType
    {
        Default,
        Name,
        UniqueName
    }
}
