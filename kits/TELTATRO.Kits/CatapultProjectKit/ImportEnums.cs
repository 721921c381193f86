using System.Collections.Generic;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// Where an import puts the images and other local files its sources link to: the project's
    /// resource folders, or the import file's ResourceFolder (below the content folder).
    /// </summary>
    public enum ImportResourcesLocation
    {
        ProjectResourcesLocation,
        SpecifiedFolder
    }

    /// <summary>
    /// What an import does to its tables: leave them as they are, or apply the import file's
    /// table stylesheet.
    /// </summary>
    public enum TableStyleOption
    {
        UseDefault,
        UseCustom
    }

    /// <summary>
    /// Whether an imported style maps to a paragraph (block) or a character (inline) style.
    /// </summary>
    public enum StyleMappingType
    {
        Paragraph,
        Character
    }

    /// <summary>
    /// Source style to (target style, mapping type).
    /// </summary>
    public class ImportStyleMap : Dictionary<string, KeyValuePair<string, string>>
    {
    }
}
