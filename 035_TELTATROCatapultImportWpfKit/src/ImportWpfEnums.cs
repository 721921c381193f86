/*
 * Enumerations that classify wizard pages, output categories and the kinds of style that importers
 * group and map.
 */
namespace TELTATRO.CatapultImportWpfKit
{
    public enum PageType
    {
        Required,
        Optional,
        Filter
    }

    public enum OutputCategoryType
    {
        Online,
        Print,
        Other,
        Legacy
    }

    public enum StyleCategory
    {
        Block,
        Character,
        DefinitionList,
        Inline,
        List,
        Paragraph,
    }
}
