/*
 * Declares what the WPF import pages need from a styles importer. It processes a list of files and
 * builds style groups from a stylesheet and the styles that are actually used. It also auto-maps a
 * source style to a target for a given document type and tracks which styles start new topics.
 * IStylesImporterProvider lets another object expose its importer, which the settings page uses
 * when it reads NewTopicStyles.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;

namespace TELTATRO.CatapultImportWpfKit
{
    public enum DocumentType
    {
        Confluence,
        Flare,
        Markdown,
        Word,
        None
    }

    public interface IStylesImporter
    {
        string ImportStyle { get; }
        string ImportStylePreview { get; }
        StyleGroup NewTopicStyles { get; }

        ObservableCollection<StyleGroup> StyleGroups { get; set; }


        bool ProcessStyles(IUrlList files);
        /// <summary>
        /// The new() constraint lets implementations create entries of type T themselves. The
        /// operation manager is optional and defaults to null.
        /// </summary>
        StyleGroup GenerateStyleGroup<T>(Url styleSheet, List<string> usedStyles,
            StyleCategory elementType, IOperationManager operationManager = null) where T : ImportCssStyle, new();


        KeyValuePair<string, string> AutoMapStyle(string style, StyleCategory styleCategory, DocumentType documentType);


        StyleGroup BuildImportStyleListBoxItemsList<T>(CssComputedStylesheet flareComputedStyleSheet,
            CssStylesheetLink factoryStyleSheetLink,
            CssStylesheetLink associatedStyleSheetLink,
            List<string> usedStyles,
            StyleCategory elementType,
            IOperationManager operationManager = null
            ) where T : ImportCssStyle, new();

        ValueStringList GetNewTopicStyles();
        bool IsMappedToFlareStyles(ImportStyleMap stylesMap, StyleCategory styleCategory);
        object GetMappedStyles(StyleCategory styleCategory);
        void StartNewTopics(bool startNewTopics = true);
        void StartNewTopic();
    }

    public interface IStylesImporterProvider
    {
        IStylesImporter StylesImporter { get; set; }
    }
}
