/*
 * Builds the style-mapping data for a Markdown import, pairing each Markdown tag with the Flare
 * styles it can map to. The constructor reads a resource XML file into four tag dictionaries
 * (block, inline, list and definition list), which feed auto-mapping and the dropdown candidates.
 * BuildImportStyleListBoxItemsList produces one StyleGroup per category. For each tag it gathers
 * candidate Flare styles, adds special entries for code blocks, equations and the empty "None"
 * choice, and picks the default and selected target. It also attaches formatting from a Markdown
 * preview stylesheet that is loaded on first use. Lookups of earlier choices go through the import
 * document, so ImportFile must be a CatapultImportMarkdownFile.
 */
using System.Collections.Generic;
using TELTATRO.CatapultProjectKit;
using TELTATRO.XmlKit;
using System.Windows.Forms;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.ControlsKit;
using System.Drawing;
using System;
using System.Linq;
using System.Xml;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using System.Xml.XPath;


namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
  public class MarkdownStylesImporter : StylesImporter
  {
    /// <summary>
    /// Resource XML whose elements carry comma-separated "Tags" attributes, read once per
    /// ParseSupportedStyleTags call.
    /// </summary>
    private Url MarkdownStyleTagsFile = new Url("resources:MarkdownImport/MarkdownStyleTags.xml");

    /// <summary>
    /// Cache behind MarkdownFactoryStylesheet; null until first access.
    /// </summary>
    CssStylesheet _markdownFactoryStylesheet;

    #region Properties

    /// <summary>
    /// Each dictionary maps a Markdown tag to its default Flare target tag, filled by
    /// GetDefaultStyleTags.
    /// </summary>
    public Dictionary<string, string> DefaultBlockStyles { get; private set; }
    public Dictionary<string, string> DefaultInlineStyles { get; private set; }
    public Dictionary<string, string> DefaultListStyles { get; private set; }
    public Dictionary<string, string> DefaultDefinitionListStyles { get; private set; }

    public override string ImportStyle
    {
      get
      {
        return S.Get(16, "Markdown Style");
      }
    }

    public override string ImportStylePreview
    {
      get
      {
        return S.Get(17, "Markdown Preview");
      }
    }

    public override StyleGroup NewTopicStyles
    {
      get
      {
        // Only Paragraph groups built here set AllowStartNewTopics, so this yields the paragraph
        // group, or null if none has been added.
        return StyleGroups.FirstOrDefault(x => x.AllowStartNewTopics);
      }
    }

    #endregion

    #region Utility Properties

    protected CatapultImportMarkdownFile ImportDocument
    {
      get
      {
        // Null when ImportFile is another kind of file; GetTargetStyleTag and the StartNewTopic
        // rule dereference it without a check.
        return ImportFile as CatapultImportMarkdownFile;
      }
    }

    protected CssStylesheet MarkdownFactoryStylesheet
    {
      get
      {
        // Loaded once, then reused by every BuildImportStyleListBoxItemsList call.
        if (_markdownFactoryStylesheet == null)
        {
          _markdownFactoryStylesheet = new CssStylesheet();
          _markdownFactoryStylesheet.TryLoad(new Url("resources:Schemas/xhtml-markdown-preview.css"));
        }

        return _markdownFactoryStylesheet;
      }
    }
    #endregion

    #region Constructor

    public MarkdownStylesImporter(TELTATRO.CommonInterfacesKit.IImportFile importFile, IUrl tempFolder, bool openedFromEditor) : base(importFile, tempFolder, openedFromEditor)
    {
      // The default dictionaries must exist before AutoMapStyle or GetDropdownStyleTags run, so
      // they are filled here.
      ParseSupportedStyleTags(openedFromEditor);
    }

    #endregion


    public void ParseSupportedStyleTags(bool openedFromEditor)
    {
      var mdStyleTagsFile = new XmlDocument();
      XmlDocumentWrapper.Load(mdStyleTagsFile, MarkdownStyleTagsFile);

      // Each name selects a descendant element of the XML root whose "Tags" attribute lists that
      // category's tags.
      DefaultBlockStyles = GetDefaultStyleTags(mdStyleTagsFile, "BlockTags");
      DefaultInlineStyles = GetDefaultStyleTags(mdStyleTagsFile, "InlineTags");
      DefaultListStyles = GetDefaultStyleTags(mdStyleTagsFile, "ListTags");
      DefaultDefinitionListStyles = GetDefaultStyleTags(mdStyleTagsFile, "DefinitionListTags");
    }

    private Dictionary<string, string> GetDefaultStyleTags(XmlDocument targetDoc, string tagsAttribute)
    {
      // A null or empty element name gives an empty dictionary instead of a lookup.
      if (string.IsNullOrEmpty(tagsAttribute))
        return new Dictionary<string, string>();

      // Each tag maps to itself, except "pre", which maps to StyleTags.TorbeTraCodeSnippet; for
      // example "h1,pre" gives {h1→h1, pre→TorbeTraCodeSnippet}. A tag listed twice makes
      // ToDictionary throw.
      return XmlNodeWrapper.GetAttributeStringList(XmlNodeWrapper.LookupDecendant(targetDoc.DocumentElement, tagsAttribute), "Tags",',').ToDictionary(x => x, x => (x == "pre" ? StyleTags.TorbeTraCodeSnippet : x));
    }

    public override bool ProcessStyles(IUrlList files)
    {
      // Reports success without doing any work.
      return true;
    }

    public override StyleGroup BuildImportStyleListBoxItemsList<T>(CssComputedStylesheet flareComputedStyleSheet, CssStylesheetLink factoryStyleSheetLink, CssStylesheetLink associatedStyleSheetLink, List<string> usedStyles, StyleCategory styleCategory, IOperationManager operationManager = null)
    {
      // Create the mfmd factory stylesheet link from the stylesheet file.
      CssStylesheetLink mfmdFactoryStylesheetLink = new CssStylesheetLink(MarkdownFactoryStylesheet);
      // The preview stylesheet is computed on its own, so the Markdown side's formatting comes
      // only from its rules.
      var tmpStylesheetLinkList = new CssStylesheetLinkList();
      tmpStylesheetLinkList.Add(mfmdFactoryStylesheetLink);

      var md = new CssComputedStylesheet();
      md.Compute(tmpStylesheetLinkList);

      // Create the StyleGroup.
      T supportedStyles = new T();
      // Only the Paragraph category may start new topics; the display name splits the enum name by
      // casing.
      StyleGroup styleGroup = new StyleGroup()
      {
        StyleCategory = styleCategory,
        StyleName = styleCategory.ToString().ToSplitCasing(),
        Styles = supportedStyles.LoadImportCss(usedStyles),
        MappedStyles = new List<MappedStyle>(),
        AllowStartNewTopics = styleCategory == StyleCategory.Paragraph,
        StartNewTopics = false
      };



      // These are the Flare styles in the flare stylesheet that match the dropdown tags for this
      // category.
      List<string> flareStyles = supportedStyles.LoadFlareCss(flareComputedStyleSheet, GetDropdownStyleTags(styleCategory), DocumentType.Markdown);

      // Add MappedStyles
      foreach (var markdownTag in styleGroup.Styles)
      {
        IEnumerable<string> infTags;
        // Paragraph and character tags may map to any loaded Flare style. Other categories keep
        // styles starting with the tag, e.g. "ol" keeps "ol" and "ol.steps".
        switch (styleCategory)
        {
          case StyleCategory.Paragraph:
          case StyleCategory.Character:
            infTags = flareStyles;
            break;
          default:
            infTags = flareStyles.Where(x => x.StartsWith(markdownTag));
            break;
        }

        // A fresh copy, so the per-tag additions below do not leak into flareStyles for the next
        // tag.
        var infTmpTags = new StringList(infTags);

        // The target saved earlier in the import document, or empty when there is none.
        var targetTag = GetTargetStyleTag(styleCategory, markdownTag);
        string styleName = GetStyleName(markdownTag, styleCategory);
        // A tag starts a new topic if the document lists it in NewTopicStyles. "h1" also does by
        // default, unless the importer was opened from the editor and files were already
        // generated.
        MappedStyle mappedStyle = new MappedStyle(StyleMappingType.Paragraph, false)
        {
          DisplaySourceStyleName = (!string.IsNullOrEmpty(styleName) ? styleName : markdownTag),
          SourceStyleTag = markdownTag,
          StyleCategory = styleCategory,
          TargetTag = AutoMapStyle(markdownTag, styleCategory, DocumentType.Flare),
          DefaultTargetTag = AutoMapStyle(markdownTag, styleCategory, DocumentType.Flare),
          StartNewTopic = ((!OpenedFromEditor || ImportDocument.GeneratedFiles.Count == 0) && markdownTag == "h1") || ImportDocument.NewTopicStyles.Contains(markdownTag)
        };

        ImportStyleListBoxItem selectedFlareStyle = null;
        List<ImportStyleListBoxItem> importStyleList = new List<ImportStyleListBoxItem>();
        //workaround for 2 tags with the same mapping vs 2 different tags
        if (markdownTag == StyleTags.CodeBlock)
        {
          // Code blocks also offer the snippet style that "pre" maps to by default.
          infTmpTags.Add(StyleTags.TorbeTraCodeSnippet);
        }

        if (markdownTag == StyleTags.Equation && styleCategory == StyleCategory.Paragraph)
        {
          // A paragraph-level equation offers only the div and equation tags, whatever the Flare
          // stylesheet holds.
          infTmpTags.Clear();
          infTmpTags.Add(StyleTags.Div);
          infTmpTags.Add(StyleTags.Equation);
        }
        // Handle "None", equation and hyperlink styles differently for character styles
        if (styleCategory == StyleCategory.Character)
        {
          // Inline equations offer only the equation tag. Hyperlinks get no extra entry, and every
          // other character tag gets an empty "None" entry.
          if (markdownTag == StyleTags.Equation)
          {
            infTmpTags.Clear();
            infTmpTags.Add(StyleTags.Equation);
          }
          else if (markdownTag != StyleTags.Hyperlink)
          {
            infTmpTags.AddUnique(string.Empty);
          }
        }

        // Sorting puts the empty "None" entry first for character styles.
        infTmpTags.Sort();
        // Load Flare Styles
        foreach (string flareStyle in infTmpTags)
        {
          ImportStyleListBoxItem flareStyleListBoxItem = null;
          // Styles with a matching rule get their formatting from it; any other style, such as the
          // empty entry, gets a bare item.
          if (flareComputedStyleSheet.Rules.FirstOrDefault(x => x.SelectorString == flareStyle) != null)
          {
            flareStyleListBoxItem = GetImportStyleListItem(flareComputedStyleSheet, StyleMappingType.Paragraph, flareStyle);
          }
          else
          {
            flareStyleListBoxItem = new ImportStyleListBoxItem(StyleMappingType.Paragraph, flareStyle);
          }

          // Sets the default Flare style when the candidate name equals the auto-mapped target tag
          // name.
          if (flareStyle == mappedStyle.TargetTagName)
          {
            mappedStyle.DefaultFlareStyle = flareStyleListBoxItem;
          }

          // The auto-mapped default becomes both the initial selection and the default target.
          if (flareStyle == mappedStyle.DefaultTargetStyleName)
          {
            mappedStyle.SourceStyle = flareStyleListBoxItem;
            mappedStyle.DefaultTargetStyle = flareStyleListBoxItem;

            selectedFlareStyle = flareStyleListBoxItem;
          }

          importStyleList.Add(flareStyleListBoxItem);
        }
        // Load Markdown Styles
        mappedStyle.SourceStyle = GetMarkdownImportStyleListItem(md, StyleMappingType.Paragraph, markdownTag);
        // SourceStyle, set above, now holds the Markdown preview item, and StyleList holds the
        // Flare candidates in sorted order.
        mappedStyle.StyleList = importStyleList;

        // From the editor, a stored target overrides the default. For character styles an empty
        // stored target matches the empty "None" entry, which selects None.
        if (OpenedFromEditor && (!string.IsNullOrEmpty(targetTag) || (string.IsNullOrEmpty(targetTag) && styleCategory == StyleCategory.Character)))
        {
          foreach (var item in mappedStyle.StyleList)
          {
            if (item.Name == targetTag)
            {
              // Returns the first item with that name, which is item itself unless two entries
              // share the name.
              ImportStyleListBoxItem importStyleListBoxItem = mappedStyle.StyleList.Find(x => x.Name == item.Name);
              selectedFlareStyle = importStyleListBoxItem != null ? importStyleListBoxItem : item;
              break;
            }
          }
        }
        // Stays null when no candidate matched the default target and no stored target matched.
        mappedStyle.TargetStyle = selectedFlareStyle;
        styleGroup.MappedStyles.Add(mappedStyle);

        mappedStyle.OperationManager = operationManager;
      }


      return styleGroup;
    }

    /// <summary>
    /// Maps the Markdown Tag to its style name.
    /// </summary>
    /// <param name="tagName"> The markdown tag to map</param>
    /// <param name="styleCategory">The category the tag falls under</param>
    public string GetStyleName(string tagName, StyleCategory styleCategory)
    {
      // Gives a display name for known tags. An unknown tag is returned as is, and the caller also
      // falls back to the tag when the result is empty.
      switch (tagName)
      {
        case "blockquote":
          return WizardStrings.Blockquote;
        case "h1":
          return WizardStrings.Heading1;
        case "h2":
          return WizardStrings.Heading2;
        case "h3":
          return WizardStrings.Heading3;
        case "h4":
          return WizardStrings.Heading4;
        case "h5":
          return WizardStrings.Heading5;
        case "h6":
          return WizardStrings.Heading6;
        case "p":
          return WizardStrings.Paragraph;
        case "pre":
          return WizardStrings.CodeBlock;
        case "a":
          return WizardStrings.Hyperlink;
        case "b":
          return WizardStrings.Bold;
        case "code":
          return WizardStrings.Code;
        case "TorbeTra:equation":
          // The same equation tag reads as a block or inline equation depending on the category.
          if (styleCategory == StyleCategory.Paragraph)
          {
            return WizardStrings.EquationBlock;
          }
          return WizardStrings.Equation;
        case "em":
          return WizardStrings.Emphasis;
        case "i":
          return WizardStrings.Italic;
        case "span":
          return WizardStrings.Span;
        case "strong":
          return WizardStrings.Strong;
        case "li":
          return WizardStrings.ListItem;
        case "ol":
          return WizardStrings.OrderedList;
        case "ul":
          return WizardStrings.UnorderedList;
        case "dl":
          return WizardStrings.DefinitionList;
        case "dt":
          return WizardStrings.DefinitionTerm;
        case "dd":
          return WizardStrings.Definition;
        default:
          return tagName;
      }
    }

    /// <summary>
    /// Retrieves the style information for the markdown tags.
    /// </summary>
    public ImportStyleListBoxItem GetMarkdownImportStyleListItem(CssComputedStylesheet computedStylesheet, StyleMappingType styleMappingType, string styleName)
    {
      // The computed style is always taken for a paragraph node, so styleName only labels the item
      // and does not choose its formatting.
      var pNode = new XmlNodeCreator(StyleTags.Paragraph).Node;
      ImportStyleListBoxItem styleListItem = new ImportStyleListBoxItem(styleMappingType, styleName);
      CssComputedStyle style = computedStylesheet.GetStyle(pNode);
      if (style != null)
      {
        // Without a resolvable font the item keeps only its name and mapping type.
        IFont font = TryGetFont(style);
        if (font != null)
        {
          styleListItem.FontInterface = font;
          styleListItem.Font = font.SystemFont;
          // An empty color falls back to black; the margins and indent fall back to 0 when they
          // cannot be read as integers.
          styleListItem.ForeColor = style.Color.IsEmpty ? CssColor.FromCssString("#000000") : style.Color;
          styleListItem.BackColor = style.BackgroundColor;
          styleListItem.LeftMargin = Value.GetIntValue(style.MarginLeft, 0);
          styleListItem.RightMargin = Value.GetIntValue(style.MarginRight, 0);
          styleListItem.TextIndent = Value.GetIntValue(style.TextIndent, 0);

          // Text alignments other than these four leave the item's default alignment.
          if (style.TextAlign == CssTextAlign.Left)
          {
            styleListItem.TextAlign = TextAlignment.Left;
          }
          else if (style.TextAlign == CssTextAlign.Center)
          {
            styleListItem.TextAlign = TextAlignment.Center;
          }
          else if (style.TextAlign == CssTextAlign.Right)
          {
            styleListItem.TextAlign = TextAlignment.Right;
          }
          else if (style.TextAlign == CssTextAlign.Justify)
          {
            styleListItem.TextAlign = TextAlignment.Justify;
          }
        }
      }
      return styleListItem;
    }

    public List<string> GetDropdownStyleTags(StyleCategory elementType)
    {
      // Paragraph and character dropdowns use the inherited supported tag lists. List and
      // definition-list dropdowns use the keys of the XML defaults, and other categories get an
      // empty list.
      if (elementType == StyleCategory.Paragraph)
      {
        return SupportedParagraphTags;
      }

      if (elementType == StyleCategory.Character)
      {
        return SupportedCharacterTags;
      }

      if (elementType == StyleCategory.List)
      {
        return DefaultListStyles.Keys.ToList();
      }

      if (elementType == StyleCategory.DefinitionList)
      {
        return DefaultDefinitionListStyles.Keys.ToList();

      }

      return new List<string>();
    }

    public string GetTargetStyleTag(StyleCategory elementType, string markdownStyle)
    {
      string targetTag = string.Empty;
      // Only the dictionary for the given category is queried; a missing tag or another category
      // returns an empty string.
      if ((elementType == StyleCategory.Paragraph && ImportDocument.BlockStyles.TryGetValue(markdownStyle, out targetTag)) ||
          (elementType == StyleCategory.Character && ImportDocument.InlineStyles.TryGetValue(markdownStyle, out targetTag)) ||
          (elementType == StyleCategory.List && ImportDocument.ListStyles.TryGetValue(markdownStyle, out targetTag)) ||
          (elementType == StyleCategory.DefinitionList && ImportDocument.DefinitionListStyles.TryGetValue(markdownStyle, out targetTag)))
      {
        return targetTag;
      }

      return string.Empty;
    }

    #region Auto Mapping
    public override KeyValuePair<string, string> AutoMapStyle(string style, StyleCategory elementType, DocumentType documentType)
    {
      // A category not handled below returns this default pair with a null key and null value.
      KeyValuePair<string, string> mapping = new KeyValuePair<string, string>();
      if (elementType == StyleCategory.Paragraph)
      {
        // Unknown block tags map to StyleTags.Paragraph, and unknown inline tags map to empty, the
        // None choice.
        return GetAutoMappedImportStyle(DefaultBlockStyles, style, StyleTags.Paragraph);
      }

      if (elementType == StyleCategory.Character)
      {
        // Use empty as the default value for character styles
        return GetAutoMappedImportStyle(DefaultInlineStyles, style, string.Empty);
      }

      if (elementType == StyleCategory.List)
      {
        // Unknown list and definition-list tags map to themselves.
        return GetAutoMappedImportStyle(DefaultListStyles, style);
      }

      if (elementType == StyleCategory.DefinitionList)
      {
        return GetAutoMappedImportStyle(DefaultDefinitionListStyles, style);
      }

      return mapping;
    }

    public KeyValuePair<string, string> GetAutoMappedImportStyle(Dictionary<string, string> styles, string style, string defValue = null)
    {
      string targetTag;
      // The key is the target tag and the value is always "Paragraph". For example, "pre" in the
      // block defaults gives (StyleTags.TorbeTraCodeSnippet, "Paragraph"), while an unlisted block
      // tag gives (StyleTags.Paragraph, "Paragraph").
      if (styles.TryGetValue(style, out targetTag))
      {
        return new KeyValuePair<string, string>(targetTag, StyleMappingType.Paragraph.ToString());
      }
      // If the input is just text, the HTML automatically assumes it is <p>. We want to map it automatically to p.
      return new KeyValuePair<string, string>(defValue != null ? defValue : style, StyleMappingType.Paragraph.ToString());
    }
    #endregion
  }
}
