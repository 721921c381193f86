using System.Collections.Generic;
using System.Text.RegularExpressions;
using TELTATRO.CommonInterfacesKit.Translation;
using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// The formats a Word document is saved in.
    /// </summary>
    public enum MsWordFileFormat
    {
        Docx,
        WordFloppy,
        WordML2003,
        Pdf,
        XPS,
        Rtf,
        HtmlFiltered,
    }

    /// <summary>
    /// The kinds of Word field that can be updated on their own.
    /// </summary>
    public enum MsWordFieldType
    {
        TOC,
        Index,
        PageRef,
    }

    /// <summary>
    /// Word releases.
    /// </summary>
    public enum MsWordVersion
    {
        Word2003,
        Word2007,
        Word2010,
        Word2013,
    }

    /// <summary>
    /// A Word document opener: open, convert and save documents, their language, fields and
    /// tables, and the translation round trip on the open document.
    /// </summary>
    public interface IMsWordWrapper
    {
        string GetVersionNumber();

        string GetBuildNumber();

        void OpenCurrentDocument(IUrl url, bool readOnly);

        void SaveCurrentDocumentAs(IUrl targetUrl, MsWordFileFormat ff);

        void SaveCurrentDocumentAs(IUrl targetUrl, MsWordFileFormat ff, bool retainDocument);

        void SaveAsXml(IUrl saveUrl, IUrl targetUrl);

        void CloseCurrentDocument(bool trackRevision);

        void Quit(bool saveChanges);

        string DetectLanguage();

        void SetDocumentLanguage(string langCode, bool convertingD2h);

        void SetFilter(IDictionary<string, string> filterSettings);

        void UpdateField(MsWordFieldType fieldType);

        void UpdateFields(string language);

        void UpdateTables();

        void JoinRunsWithSameFormatting();

        void ReplaceOldSkeletonStrings(string idpattern, string newSklString);

        void ReplaceRunTexts(List<string> replacements, Regex idfinder, Dictionary<int, List<ITagToken>> theToks, int createdInLingoVersion);

        void UpdateDocToHelpImageLinks(Dictionary<string, string> dirtyLinks);

        Dictionary<int, string> GetEquations(IUrl doc);

        List<string> GetTableStyles(IUrl url);
    }
}
