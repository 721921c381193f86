/*
 * Base class for style importers that turn CSS into grouped preview items for a mapping UI and
 * later report the mappings the user chose. GenerateStyleGroup cascades the lazily loaded factory
 * preview stylesheet with an optional imported stylesheet. It then lets the subclass's
 * BuildImportStyleListBoxItemsList build a StyleGroup and puts that group into StyleGroups,
 * replacing any group of the same category. GetImportStyleListItem derives preview font, colours,
 * margins and alignment from a computed style through TryGetFont and TryGetUnits, which fall back
 * instead of throwing. The remaining methods read or set StartNewTopic and target names across
 * StyleGroups, and Dispose or CleanUp releases the shared font manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.XmlKit;
using System.Linq;

namespace TELTATRO.CatapultImportWpfKit
{
    public abstract class StylesImporter : IStylesImporter, IDisposable
    {
        /// <summary>
        /// The source of every preview font returned by TryGetFont. It is released only on the
        /// Dispose(true) path.
        /// </summary>
        protected SharedResourcesManager _sharedResourcesManager = new SharedResourcesManager();

        /// <summary>
        /// Filled through GenerateStyleGroup, which keeps at most one group per StyleCategory by
        /// replacing in place. The public setter can swap in a whole collection, though.
        /// </summary>
        ObservableCollection<StyleGroup> _styleGroups = new ObservableCollection<StyleGroup>();

        public abstract bool ProcessStyles(IUrlList files);

        /// <summary>
        /// IsMappedToFlareStyles parses the Value of the returned pair as a StyleMappingType.
        /// </summary>
        public abstract KeyValuePair<String, String> AutoMapStyle(String style, StyleCategory elementType, DocumentType documentType);

        /// <summary>
        /// Generates the style list box items.
        /// </summary>
        /// <param name="flareComputedStyleSheet">The flare computed style sheet.</param>
        /// <param name="factoryStyleSheetLink">The factory style sheet link.</param>
        /// <param name="associatedStyleSheetLink">The associated style sheet link.</param>
        /// <returns></returns>
        public abstract StyleGroup BuildImportStyleListBoxItemsList<T>(CssComputedStylesheet flareComputedStyleSheet, CssStylesheetLink factoryStyleSheetLink, CssStylesheetLink associatedStyleSheetLink, List<String> usedStyles, StyleCategory elementType, IOperationManager operationManager = null)
            where T : ImportCssStyle, new();

        /// <summary>
        /// A new list is built on every read, so a caller can change the result without affecting
        /// later reads. Subclasses override this property to change the set.
        /// </summary>
        protected virtual List<String> SupportedParagraphTags
        {
            get
            {
                return new List<String>
                    {
                    StyleTags.Paragraph,
                    StyleTags.Heading1,
                    StyleTags.Heading2,
                    StyleTags.Heading3,
                    StyleTags.Heading4,
                    StyleTags.Heading5,
                    StyleTags.Heading6,
                    StyleTags.Div,
                    StyleTags.Blockquote,
                    StyleTags.CodeBlock
                    };
            }
        }

        /// <summary>
        /// Mixes StyleTags constants with literal tags that have no StyleTags member.
        /// </summary>
        protected virtual List<String> SupportedCharacterTags
        {
            get
            {
                return new List<String>
                {
                    StyleTags.Span,
                    StyleTags.Hyperlink,
                    StyleTags.Bold,
                    StyleTags.Embossed,
                    StyleTags.Italic,
                    "u",
                    "sub",
                    "sup",
                    StyleTags.Code,
                    "cite",
                    StyleTags.Strong,
                    "big",
                    "small"
                };
            }
        }

        public virtual String ImportStyle => S.Get(50, "Import Style");

        public virtual String ImportStylePreview => S.Get(91, "Import Style Preview");

        private CssStylesheet _factoryStylesheet;
        /// <summary>
        /// Created and loaded once, on first access, from the built-in preview schema. The instance
        /// is kept even if loading fails; GenerateStyleGroup checks its ExecContext.LastException
        /// and returns null in that case.
        /// </summary>
        protected CssStylesheet FactoryStylesheet
        {
            get
            {
                if (_factoryStylesheet == null)
                {
                    _factoryStylesheet = new CssStylesheet();
                    _factoryStylesheet.TryLoad(new Url("resources:Schemas/xhtml-preview.css"));
                }
                return _factoryStylesheet;
            }
        }

        public StringList Stylesheets { get; private set; } = new StringList();

        public ObservableCollection<StyleGroup> StyleGroups
        {
            get { return _styleGroups; }
            set { _styleGroups = value; }
        }

        /// <summary>
        /// The Paragraph group decides topic splitting. This is null until a Paragraph group has
        /// been generated, unless a subclass overrides it.
        /// </summary>
        public virtual StyleGroup NewTopicStyles
        {
            get { return StyleGroups.FirstOrDefault(x => x.StyleCategory == StyleCategory.Paragraph); }
        }

        protected IImportFile ImportFile { get; set; }

        protected IUrl TempFolder { get; set; }

        public Boolean OpenedFromEditor { get; set; }

        /// <summary>
        /// InitializeDefaultStyleMapping is virtual and called here, so an override runs before the
        /// derived constructor body. It must not depend on anything that body sets.
        /// </summary>
        public StylesImporter(IImportFile importFile, IUrl tempFolder, Boolean openedFromEditor)
        {
            ImportFile = importFile;
            TempFolder = tempFolder;
            OpenedFromEditor = openedFromEditor;

            InitializeDefaultStyleMapping();
        }

        public virtual void InitializeDefaultStyleMapping()
        {
        }

        /// <summary>
        /// Returns true unless some entry's stored mapping type differs from what AutoMapStyle
        /// proposes for its source style. Entries where either value fails to parse as a
        /// StyleMappingType are skipped, so an empty map counts as mapped. For example, if the
        /// auto-map value parses to type A and the stored value parses to type B, with A ≠ B, the
        /// result is false at the first such entry.
        /// </summary>
        public virtual Boolean IsMappedToFlareStyles(ImportStyleMap stylesMap, StyleCategory elementType)
        {
            foreach (KeyValuePair<String, KeyValuePair<String, String>> mapStyle in stylesMap)
            {
                var sourceStyle = mapStyle.Key;
                // The comparison is always against the DocumentType.Flare auto-mapping, whatever
                // elementType is.
                var autoMapStyle = AutoMapStyle(sourceStyle, elementType, DocumentType.Flare);
                StyleMappingType autoMapStyleMappingType;
                if (Enum.TryParse<StyleMappingType>(autoMapStyle.Value, out autoMapStyleMappingType))
                {
                    StyleMappingType stylesMapStyleMappingType;
                    if (Enum.TryParse<StyleMappingType>(mapStyle.Value.Value, out stylesMapStyleMappingType) &&
                        autoMapStyleMappingType != stylesMapStyleMappingType)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public virtual StyleGroup GenerateStyleGroup<T>(Url styleSheet, List<String> usedStyles, StyleCategory styleCategory, IOperationManager operationManager = null)
            where T : ImportCssStyle, new()
        {
            // A factory sheet whose load left an exception ends generation with null and leaves
            // StyleGroups unchanged.
            if (FactoryStylesheet?.ExecContext?.LastException != null)
            {
                return null;
            }

            var factoryStyleSheetLink = new CssStylesheetLink(FactoryStylesheet);

            CssStylesheetLink importedStyleSheetLink = null;
            // A missing or unloadable imported sheet is skipped without error. The group is then
            // built from factory styles only, and the imported link is passed on as null.
            if (!Url.IsNullOrEmpty(styleSheet))
            {
                var importedStyleSheet = new CssStylesheet();
                if (importedStyleSheet.TryLoad(styleSheet))
                {
                    importedStyleSheetLink = new CssStylesheetLink(importedStyleSheet);
                }
            }

            var styleSheetLinkList = new CssStylesheetLinkList();
            styleSheetLinkList.Add(factoryStyleSheetLink);

            if (importedStyleSheetLink != null)
            {
                styleSheetLinkList.Add(importedStyleSheetLink);
            }

            // After reversing, the list is [imported, factory] when both exist, or just [factory]
            // otherwise; Compute receives them in that order.
            styleSheetLinkList.Reverse();

            var computedStyleSheet = new CssComputedStylesheet();
            computedStyleSheet.Compute(styleSheetLinkList);

            var styleGroup = BuildImportStyleListBoxItemsList<T>(computedStyleSheet, factoryStyleSheetLink, importedStyleSheetLink, usedStyles, styleCategory, operationManager);

            // The group is replaced at the same index, so group order stays stable. For example,
            // regenerating Character when the groups are [Paragraph, Character] gives [Paragraph,
            // new Character]. Only the first group of that category is replaced; a new category is
            // appended.
            var existingStyleGroup = StyleGroups.FirstOrDefault(x => x.StyleCategory == styleCategory);
            var styleGroupIndex = 0;
            if (existingStyleGroup != null)
            {
                styleGroupIndex = StyleGroups.IndexOf(existingStyleGroup);
                StyleGroups.Remove(existingStyleGroup);
                StyleGroups.Insert(styleGroupIndex, styleGroup);
            }
            else
            {
                StyleGroups.Add(styleGroup);
            }

            return styleGroup;
        }

        /// <summary>
        /// Builds a preview item for a style name of the form tag or tag.class by styling a
        /// temporary element through the computed sheet. For example, "p.Note" becomes a p element
        /// with class "Note". Any text after a second dot is ignored.
        /// </summary>
        public ImportStyleListBoxItem GetImportStyleListItem(
            CssComputedStylesheet computedStylesheet,
            StyleMappingType styleMappingType,
            String styleName,
            Object multipleDef = null)
        {
            var styleNameParts = styleName.Split('.');
            var elementTag = styleNameParts[0];
            String elementClass = null;

            var node = new XmlNodeCreator(elementTag).Node;

            if (styleNameParts.Length >= 2)
            {
                elementClass = styleNameParts[1];
                node.SetAttribute("class", elementClass);
            }

            var item = new ImportStyleListBoxItem(styleMappingType, styleName);

            // A MultiplePropertyValue definition gives the item the "$multiple$" marker and
            // returns before any formatting is computed.
            if (multipleDef is MultiplePropertyValue)
            {
                item.NameValue = "$multiple$";

                return item;
            }

            var computedStyle = computedStylesheet.GetStyle(node);

            // Formatting is applied only when both a computed style and a font are available;
            // otherwise the item keeps its constructor defaults.
            if (computedStyle != null)
            {
                var fontInterface = this.TryGetFont(computedStyle);
                if (fontInterface != null)
                {
                    item.FontInterface = fontInterface;
                    item.Font = fontInterface.SystemFont;
                    // An empty colour falls back to black. The background colour is taken as
                    // computed, with no fallback.
                    item.ForeColor = computedStyle.Color.IsEmpty ? (Color)CssColor.FromCssString("#000000") : (Color)computedStyle.Color;
                    item.BackColor = (Color)computedStyle.BackgroundColor;
                    item.LeftMargin = Value.GetIntValue(computedStyle.MarginLeft);
                    item.RightMargin = Value.GetIntValue(computedStyle.MarginRight);
                    item.TextIndent = Value.GetIntValue(computedStyle.TextIndent);

                    // Alignments other than these four leave TextAlign at its default.
                    if (computedStyle.TextAlign == CssTextAlign.Center)
                    {
                        item.TextAlign = TextAlignment.Center;
                    }
                    else if (computedStyle.TextAlign == CssTextAlign.Left)
                    {
                        item.TextAlign = TextAlignment.Left;
                    }
                    else if (computedStyle.TextAlign == CssTextAlign.Right)
                    {
                        item.TextAlign = TextAlignment.Right;
                    }
                    else if (computedStyle.TextAlign == CssTextAlign.Justify)
                    {
                        item.TextAlign = TextAlignment.Justify;
                    }
                }
            }

            return item;
        }

        /// <summary>
        /// Returns null instead of throwing when the font lookup fails. An empty first font family
        /// falls back to Arial, and the size comes from TryGetUnits.
        /// </summary>
        protected IFont TryGetFont(CssComputedStyle style)
        {
            IFont font = null;
            try
            {
                var fontFamily = String.IsNullOrEmpty(style.FontFamily1) ? "Arial" : style.FontFamily1;

                font = _sharedResourcesManager.GetFont(fontFamily, TryGetUnits(style), Value.GetFloatValue(style.LineHeight), style.FontWeight, style.FontStyle, style.TextDecorationUnderline, style.TextDecorationLineThrough, style.TextDecorationOverline, null);
            }
            catch
            {
                //ignore
            }
            return font;
        }

        /// <summary>
        /// Converts the computed font-size to points. The result starts at 12 and keeps that value
        /// on any exception or unmatched keyword. Absolute units and ex go through GetPointValue.
        /// Keywords xx-small to xx-large become FontSizeUnit values 7, 9, 12, 13, 18, 22 and 36
        /// before conversion. Keyword larger multiplies style.Height by 1.2 and smaller by 0.8. Em
        /// scales style.Height by the number, so 2em on a height of 10 gives 20.
        /// </summary>
        private float TryGetUnits(CssComputedStyle style)
        {
            float fontSize = 12;
            try
            {
                // A null FontSize is treated as 0 pt instead of keeping the 12 default.
                var fs = style.FontSize ?? new Value(0, Unit.Pt);
                switch (fs.Unit)
                {
                    case Unit.Ex:
                    case Unit.Pt:
                        fontSize = fs.GetPointValue();
                        break;
                    case Unit.Token:
                        if (fs.Token == "xx-small")
                        {
                            fs = new Value(7, Unit.FontSizeUnit);
                            fontSize = fs.GetPointValue();
                        }
                        else if (fs.Token == "x-small")
                        {
                            fs = new Value(9, Unit.FontSizeUnit);
                            fontSize = fs.GetPointValue();

                        }
                        else if (fs.Token == "small")
                        {
                            fs = new Value(12, Unit.FontSizeUnit);
                            fontSize = fs.GetPointValue();

                        }
                        else if (fs.Token == "medium")
                        {
                            fs = new Value(13, Unit.FontSizeUnit);
                            fontSize = fs.GetPointValue();

                        }
                        else if (fs.Token == "large")
                        {
                            fs = new Value(18, Unit.FontSizeUnit);
                            fontSize = fs.GetPointValue();

                        }
                        else if (fs.Token == "x-large")
                        {
                            fs = new Value(22, Unit.FontSizeUnit);
                            fontSize = fs.GetPointValue();

                        }
                        else if (fs.Token == "xx-large")
                        {
                            fs = new Value(36, Unit.FontSizeUnit);
                            fontSize = fs.GetPointValue();

                        }
                        else if (fs.Token == "larger")
                        {
                            fontSize = Value.GetFloatValue(style.Height) * 1.2f;

                        }
                        else if (fs.Token == "smaller")
                        {
                            fontSize = Value.GetFloatValue(style.Height) * .8f;
                        }
                        break;
                    case Unit.Percentage:
                        // For example, a NumberValue of 150 multiplies GetPointValue's result by
                        // 1.5.
                        fontSize = fs.GetPointValue() * (fs.NumberValue / 100);
                        break;
                    case Unit.Ch:
                        // Unit.Ch multiplies by 11.95, while Unit.CH is grouped with cm below and
                        // converted directly.
                        fontSize = fs.GetPointValue() * 11.95f;
                        break;
                    case Unit.Em:
                        fontSize = Value.GetFloatValue(style.Height) * fs.NumberValue;
                        break;
                    case Unit.Cm:
                    case Unit.CH:
                        fontSize = fs.GetPointValue();
                        break;
                    case Unit.Mm:
                    case Unit.In:
                    case Unit.Pc:
                    case Unit.Px:
                        fontSize = fs.GetPointValue();
                        break;
                    case Unit.FontSizeUnit:
                        // Non-length values in these branches leave fontSize at 12.
                        if (fs.IsLength)
                        {
                            fontSize = fs.GetPointValue();
                        }

                        break;
                    case Unit.Vw:
                        // The viewport unit is resolved against style.Height as its reference
                        // length.
                        fontSize = fs.GetPointValue(Value.GetFloatValue(style.Height));
                        break;
                    default:
                        if (fs.IsLength)
                        {
                            fontSize = fs.GetPointValue();
                        }
                        break;
                }
            }
            catch
            {
                //ignore
            }
            return fontSize;
        }

        /// <summary>
        /// Collects distinct names of styles marked StartNewTopic across every group, not only the
        /// Paragraph group. The result is empty when NewTopicStyles is null. getNameProp chooses
        /// the name; for example, the parameterless overload uses TargetTagName.
        /// </summary>
        public ValueStringList GetNewTopicStyles(Func<MappedStyle, String> getNameProp)
        {
            var styleList = new ValueStringList();
            if (NewTopicStyles != null)
            {
                foreach (StyleGroup styleGroup in StyleGroups)
                {
                    foreach (MappedStyle style in styleGroup.MappedStyles)
                    {
                        if (style.StartNewTopic)
                        {
                            styleList.AddUnique(getNameProp(style));
                        }
                    }
                }
            }
            return styleList;
        }

        public virtual ValueStringList GetNewTopicStyles()
        {
            return this.GetNewTopicStyles(s => s.TargetTagName);
        }

        /// <summary>
        /// Maps SourceStyleTag to TargetStyleName for styles of the given category that have a
        /// target. Two such styles with the same source tag make Dictionary.Add throw
        /// ArgumentException. The result is typed as object.
        /// </summary>
        public virtual object GetMappedStyles(StyleCategory styleCategory)
        {
            Dictionary<String, String> styleDictionary = new Dictionary<String, String>();

            foreach (StyleGroup styleGroup in StyleGroups.Where(x => x.StyleCategory == styleCategory))
            {
                foreach (MappedStyle style in styleGroup.MappedStyles)
                {
                    if (!String.IsNullOrEmpty(style.TargetStyleName))
                    {
                        styleDictionary.Add(style.SourceStyleTag, style.TargetStyleName);
                    }
                }
            }

            return styleDictionary;
        }

        /// <summary>
        /// Sets StartNewTopic on every style in every group at once.
        /// </summary>
        public void StartNewTopics(Boolean startNewTopics = true)
        {
            foreach (StyleGroup styleGroup in StyleGroups)
            {
                foreach (MappedStyle style in styleGroup.MappedStyles)
                {
                    style.StartNewTopic = startNewTopics;
                }
            }
        }

        /// <summary>
        /// Sets the Paragraph group's StartNewTopics to true only when all of its styles start new
        /// topics. For example, 3 of 4 gives false, and an empty group gives true because 0 == 0.
        /// It throws NullReferenceException when NewTopicStyles is null.
        /// </summary>
        public void StartNewTopic()
        {
            NewTopicStyles.StartNewTopics = NewTopicStyles.MappedStyles.Select(x => x.StartNewTopic).Where(z => z.Equals(true)).Count() == NewTopicStyles.MappedStyles.Count;
        }

        #region Cleaning up

        /// <summary>
        /// A public cleanup entry point with the same effect as Dispose.
        /// </summary>
        public virtual void CleanUp()
        {
            Dispose();
        }

        /// <summary>
        /// Ensures the manager is disposed at most once, however many times Dispose or CleanUp
        /// runs.
        /// </summary>
        Boolean disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposed)
                return;

            // Only the Dispose() path releases the manager; the finalizer passes false and skips
            // it.
            if (disposing)
            {
                _sharedResourcesManager.Dispose();
            }

            disposed = true;
        }

        #endregion

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        ~StylesImporter()
        {
            Dispose(false);
        }
    }
}
