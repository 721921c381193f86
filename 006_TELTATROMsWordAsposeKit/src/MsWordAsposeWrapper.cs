namespace TELTATRO.MsWordAsposeKit
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using TELTATRO.CommonInterfacesKit;
    using TELTATRO.CommonInterfacesKit.Translation;
    using TELTATRO.CoreKit;
    using TELTATRO.AppKit;
    using TELTATRO.TextUtilitiesKit;
    using Aspose.Words;
    using System.Text;
    using Aspose.Words.Tables;
    using TELTATRO.XmlKit;
    using System.Drawing;
    using Aspose.Words.Fields;
    using System.Linq;
    using Aspose.Words.Layout;
    using Font = Aspose.Words.Font;
    using Border = Aspose.Words.Border;

    /// <summary>
    /// An implementation of the MS Word wrapper which uses
    /// Aspose to directly manipulate ('wrap') MS Word documents.
    /// </summary>
    public partial class MsWordAsposeWrapper : Controller, IMsWordWrapper
    {
        /// <summary>
        /// A difference in character spacing below this many points is not treated as a formatting
        /// change.
        /// </summary>
        private double SPACING_THRESHOLD = 0.5;

        /// <summary>
        /// Token locations above this value belong to close tags.
        /// </summary>
        private const int CLOSE_TAG_LOCATION_OFFSET = 1000000000;

        /// <summary>
        /// The current document loaded in Aspose MS Word.
        /// </summary>
        private Document mCurrentDocument;

        /// <summary>
        /// A dictionary of filter settings as passed in
        /// by caller.  Key is filter key (set of values
        /// is known to client and server).  Value is an
        /// indication of what to do with tags that will
        /// be hidden from client (and translators).  We
        /// should tag them using illegal XML chars, send
        /// them to client, and then untag them when exporting
        /// try (because there's nothing we want to do with
        /// the tags, we get a match on round trip if we
        /// leave markers in export).
        /// </summary>
        private IDictionary<string, string> mFilterSettings;

        /// <summary>
        /// The nodes that represent where to start and end exclusion of nodes
        /// between two bookmarks or just one.
        /// </summary>
        private IList<Node> mExclusionBookmarkers;

        /// <summary>
        /// The nodes between bookmarks that are to be excluded.
        /// </summary>
        private IList<Node> mExcludedCommentsAndFootnotes;

        /// <summary>
        /// The nodes between hiddentext tags that are to be excluded.
        /// </summary>
        private IList<Node> mExcludedHiddentext;

        /// <summary>
        /// The nodes between index tags that are to be excluded.
        /// </summary>
        private IList<Node> mExcludedIndex;

        /// <summary>
        /// Check if there are otherTexts belonging to the results that have been excluded
        /// </summary>
        private bool mOtherTextIsExcluded;

        /// <summary>
        /// Check for the amount of results holders we have created so far
        /// </summary>
        private int mResultsPlaceholdersCount;

        /// <summary>
        /// Whether generating d2h-comment results to be excluded from processing.
        /// </summary>
        private bool mExcludingD2hCommentHtml;

        /// <summary>
        /// Whether presently inside a d2h comment.
        /// </summary>
        private bool mInsideD2hComment;

        /// <summary>
        /// Regex to find a word character that is not punctuation.
        /// </summary>
        Regex _alpha = new Regex(@"\w(?<![\.,:\\])", RegexOptions.Compiled);

        /// <summary>
        /// Regex to read the run id attribute of a tag.
        /// </summary>
        private Regex _rid = new Regex("rid=\"([0-9]+)\"", RegexOptions.Compiled);

        /// <summary>
        /// The default constructor for this class, The Init method
        /// needs to be called separately.
        /// </summary>
        public MsWordAsposeWrapper()
            : this(null)
        {
        }

        // ***** CONSTRUCTORS & DESTRUCTORS *****

        public MsWordAsposeWrapper(IDictionary<string, string> filterSettings)
        {
            // The license is set on every construction, before any document is opened.
            Aspose.Words.License aspLic = new Aspose.Words.License();

            using (System.IO.Stream stream = ResourceLoader.GetAsposeLicenseStream())
            {
                aspLic.SetLicense(stream);
            }

            mFilterSettings = filterSettings;
        }
        // ***** PUBLIC METHODS *****



        public string GetVersionNumber()
        {
            return "13.0";
        }

        public string GetBuildNumber()
        {
            return "13.0.6502";
        }

        /// <summary>
        /// Is the minimum version add-in required to read Pdf files installed.
        /// </summary>
        public bool IsPdfAddInInstalled()
        {
            return true;
        }

        /// <summary>
        /// Is the minimum version add-in required to read XPS files installed.
        /// </summary>
        public bool IsXpsAddInInstalled()
        {
            return true;
        }

        /// <summary>
        /// Are the minimum version of WordML required to open WordML
        /// </summary>
        /// <returns></returns>
        /// <param name="refW">Used to determine the application version instead of current.
        /// This Control reference should be on the UI thread so we can access the Wordversion and
        /// this needs to be a global function as it will be used by the ClientGlue as well</param>
        public bool IsMinimumWordMLVersionInstalled(System.Windows.Forms.Control refW)
        {
            return true;
        }

        /// <summary>
        /// Is the minimum version of docx required to open docx
        /// </summary>
        /// <returns></returns>
        /// <param name="refW">Used to determine the application version instead of current.
        /// This Control reference should be on the UI thread so we can access the Wordversion and
        /// this needs to be a global function as it will be used by the ClientGlue as well</param>        
        public bool IsMinimumDocxVersionInstalled(System.Windows.Forms.Control refW)
        {
            return true;
        }

        public void SaveAsXml(IUrl saveUrl, IUrl targetUrl)
        {
            this.OpenCurrentDocument(saveUrl, true);
            if (this.mCurrentDocument == null)
            {
                return;
            }
            FileSystem.Shared.TryCreateDirectory(targetUrl.ToFolder());

            string mainDocFilePath = targetUrl.ToFileSystemPath();

            // Save as XML format
            SaveFormat format = SaveFormat.WordML;

            // The document is saved in WordML format, and the cache is cleared afterwards.
            this.mCurrentDocument.Save(mainDocFilePath, format);

            // Remove current document from cache
            this.mCurrentDocument = null;
        }

        public void OpenCurrentDocument(IUrl url, bool readOnly)
        {
            if (this.mCurrentDocument != null &&
                this.mCurrentDocument.OriginalFileName != url.ToFileSystemPath())
            {
                throw new MsWordAsposeException(S.Get(4, "A current document is already loaded."));
            }

            if (this.mCurrentDocument != null && this.mCurrentDocument.OriginalFileName != url.ToFileSystemPath())
            {
                return;
            }

            string path = url.ToFileSystemPath();

            this.mCurrentDocument = new Aspose.Words.Document(path);
        }

        /// <summary>
        /// Sorts through the document and determines the language the text is
        /// written in and returns it.
        /// </summary>
        /// <returns>string representation of document language.</returns>
        public string DetectLanguage()
        {
            if (this.mCurrentDocument == null)
            {
                return null;
            }

            int locale = 1033;

            // The last run with a font decides the language. A document without runs gives the
            // default locale.
            foreach (Aspose.Words.Run run in this.mCurrentDocument.GetChildNodes(NodeType.Run, true))
            {
                if (run.Font != null)
                {
                    if (run.Font.Bidi)
                    {
                        locale = run.Font.LocaleIdBi;
                    }
                    else if (run.Font.NameFarEast != run.Font.Name || (run.Font.LocaleIdBi == run.Font.LocaleId && run.Font.LocaleIdFarEast != run.Font.LocaleId))
                    {
                        locale = run.Font.LocaleIdFarEast;
                    }
                    else
                    {
                        locale = run.Font.LocaleId;
                    }
                }
            }

            try
            {
                // An LCID that CultureInfo does not know throws, and null is returned.
                return new System.Globalization.CultureInfo(locale).TwoLetterISOLanguageName;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Takes a string representation of the new document language and uses
        /// it to determine the appropriate locale and bidi settings to be applied
        /// to the document and makes the changes.
        /// </summary>
        /// <param name="langCode">string representation of the document language.</param>
        /// <param name="convertingD2h">flag to indicate whether the language is
        /// being switched as part of the d2h conversion process.</param>
        public void SetDocumentLanguage(string langCode, bool convertingD2h)
        {
            if (this.mCurrentDocument == null)
            {
                return;
            }

            System.Globalization.CultureInfo newCulture = new System.Globalization.CultureInfo(langCode);

            bool newIsBidi = newCulture.TextInfo.IsRightToLeft;

            foreach (Style style in this.mCurrentDocument.Styles)
            {
                if (style.ParagraphFormat != null)
                {
                    style.ParagraphFormat.Bidi = newIsBidi;
                }

                if (style.Font != null && style.Font.Bidi != newIsBidi)
                {
                    style.Font.Bidi = newIsBidi;

                    if (newIsBidi && convertingD2h)
                    {
                        //if converting from d2h, because we have aggregated runs together that
                        //might have had different font sizes there was no way to know whether they
                        //needed to be a size-bi or just a size so we make them all bi just in case
                        //and here we need to set sizebi and all the others to match their non-Bi
                        //counterpart or when the settings are swapped they can't be seen.
                        style.Font.SizeBi = style.Font.Size;
                        style.Font.BoldBi = style.Font.Bold;
                        style.Font.ItalicBi = style.Font.Italic;
                        style.Font.NameBi = style.Font.Name;
                    }
                }
            }

            foreach (Aspose.Words.Run run in this.mCurrentDocument.GetChildNodes(NodeType.Run, true))
            {
                if (run.Font != null)
                {
                    run.Font.Bidi = newIsBidi;
                    // Every run gets the new LCID and the new direction, and so does its
                    // paragraph.
                    run.Font.LocaleId = newCulture.LCID;
                }

                if (run.ParentParagraph.ParagraphFormat != null)
                {
                    run.ParentParagraph.ParagraphFormat.Bidi = newIsBidi;
                }
            }
        }

        /// <summary>
        /// Saves the currently open MsWord document to the specified target url.
        /// </summary>
        /// <param name="targetUrl">The URL of the pre-translated skeleton document.</param>
        public void SaveCurrentDocumentAs(IUrl targetUrl, MsWordFileFormat ff)
        {
            SaveCurrentDocumentAs(targetUrl, ff, false);

            // Having saved, remove the current document from the cache
        }

        public void SaveCurrentDocumentAs(IUrl targetUrl, MsWordFileFormat ff, bool retainDocument)
        {
            if (this.mCurrentDocument == null)
            {
                throw new MsWordAsposeException(S.Get(5, "No current document."));
            }

            // Automatic-width tables lose autofit before saving so that they keep their layout
            // when opened.
            DisableAutoFitOnAutoWidthTables();

            FileSystem.Shared.TryCreateDirectory(targetUrl.ToFolder());

            string mainDocFilePath = targetUrl.ToFileSystemPath();

            // Default to Docx format
            SaveFormat format = SaveFormat.Docx;

            switch (ff)
            {
                case MsWordFileFormat.WordFloppy:
                    format = SaveFormat.Doc;
                    break;
                case MsWordFileFormat.Docx:
                    format = SaveFormat.Docx;
                    break;
                case MsWordFileFormat.WordML2003:
                    format = SaveFormat.WordML;
                    break;
                case MsWordFileFormat.Pdf:
                    format = SaveFormat.Pdf;
                    break;
                case MsWordFileFormat.XPS:
                    format = SaveFormat.Xps;
                    break;
                case MsWordFileFormat.Rtf:
                    format = SaveFormat.Rtf;
                    break;
                case MsWordFileFormat.HtmlFiltered:
                    format = SaveFormat.Html;
                    break;
            }

            SaveFormat theFormat = format;

            if (format == SaveFormat.Docx)
            {
                var opts = new Aspose.Words.Saving.OoxmlSaveOptions
                {
                    SaveFormat = theFormat,
                    Compliance = Aspose.Words.Saving.OoxmlCompliance.Iso29500_2008_Transitional
                };

                var opts2 = new Aspose.Words.Saving.OoxmlSaveOptions
                {
                    SaveFormat = theFormat,
                    Compliance = Aspose.Words.Saving.OoxmlCompliance.Iso29500_2008_Strict
                };

                // The document is optimized for Word 2013 before the DOCX save.
                this.mCurrentDocument.CompatibilityOptions.OptimizeFor(Aspose.Words.Settings.MsWordVersion.Word2013);
                // A transitional save is tried first. If it fails, the document is passed through
                // Strict compliance in memory and saved as transitional. If that also fails, it is
                // saved as Strict.
                try
                {
                    this.mCurrentDocument.Save(mainDocFilePath, opts);
                }
                catch (Exception ex)
                {
                    ExecContext.LogStandard("Transitional docx save failed, converting through Strict compliance: {0}", new object[] { ex.Message });
                    try
                    {
                        using (var ms = new System.IO.MemoryStream())
                        {
                            this.mCurrentDocument.Save(ms, opts2);
                            ms.Position = 0;
                            var strictDoc = new Document(ms);
                            strictDoc.Save(mainDocFilePath, opts);
                        }
                    }
                    catch (Exception ex2)
                    {
                        ExecContext.LogStandard("Strict conversion failed, saving as Strict: {0}", new object[] { ex2.Message });
                        this.mCurrentDocument.Save(mainDocFilePath, opts2);
                    }
                }
            }
            else
            {
                this.mCurrentDocument.Save(mainDocFilePath, format);
            }

            // Unless retainDocument is set, the cached document is released, and the next
            // operation must open one again.
            if (!retainDocument)
            {
                this.mCurrentDocument = null;
            }
        }

        public void SetFilter(IDictionary<string, string> filterSettings)
        {
            this.mFilterSettings = filterSettings;
        }

        /// <summary>
        /// Test to see if the given version of Word is installed
        /// </summary>
        /// <param name="version">The version to test</param>
        /// <returns>True if the target version of Word is installed;
        /// false if it is not installed</returns>
        public static bool IsWordVersionInstalled(MsWordVersion version)
        {
            // Hard code this because ClickOnce doesn't allow us access to test
            // dependencies, so assume they are present so we at least do not 
            // crash the setup when ClickOnce is detecting versions of Word
            return true;
        }

        /// <summary>
        /// Updates the specified fields in the document
        /// </summary>
        /// <param name="fieldType">The field type to update.</param>
        public void UpdateField(MsWordFieldType fieldType)
        {
            // Unsupported field types leave the value 0 and return without checking for a
            // document.
            FieldType selectedField = 0;

            if (fieldType == MsWordFieldType.TOC)
            {
                selectedField = FieldType.FieldTOC;
            }

            if (fieldType == MsWordFieldType.Index)
            {
                selectedField = FieldType.FieldIndex;
            }

            if (fieldType == MsWordFieldType.PageRef)
            {
                selectedField = FieldType.FieldPageRef;
            }

            if (selectedField == 0)
            {
                return;
            }

            if (this.mCurrentDocument == null)
            {
                throw new MsWordAsposeException(S.Get(5, "No current document."));
            }

            NodeList fieldNodes = this.mCurrentDocument.SelectNodes("//FieldStart");

            foreach (FieldStart fieldNode in fieldNodes)
            {
                if (fieldNode.FieldType == selectedField)
                {
                    // The range of each matching field start is updated.
                    fieldNode.Range.UpdateFields();
                }
            }
        }

        public void UpdateFields(string language)
        {
            if (this.mCurrentDocument == null)
            {
                throw new MsWordAsposeException(S.Get(5, "No current document."));
            }

            // Page layout can fail for some DOCX files; the fields are updated regardless.
            try
            {
                // A failed page layout is ignored, and the fields are still updated.
                this.mCurrentDocument.UpdatePageLayout();
            }
            catch
            {
            }

            // Fonts of field results are saved before UpdateFields and restored after it, because
            // updating the fields rewrites their result runs.
            List<List<FontProperties>> runProps = GetFieldResultNodeFonts();

            try
            {
                this.mCurrentDocument.UpdateFields();
            }
            catch
            {
            }

            RestoreFieldResultNodeFonts(runProps);

            // Table of contents paragraphs are set to right-to-left when either the document
            // language or the requested language is right-to-left.
            if ((DetectLanguage() != null &&
               new System.Globalization.CultureInfo(DetectLanguage()).TextInfo.IsRightToLeft) ||
               (!string.IsNullOrEmpty(language) &&
               new System.Globalization.CultureInfo(language).TextInfo.IsRightToLeft))
            {
                foreach (Aspose.Words.Fields.FieldStart firstNode in this.mCurrentDocument.GetChildNodes(NodeType.FieldStart, true))
                {
                    if (firstNode.FieldType == FieldType.FieldTOC && firstNode.ParentParagraph != null)
                    {
                        firstNode.ParentParagraph.ParagraphFormat.Bidi = true;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the size of all cells in a table tor each table in the document
        /// </summary>
        public void UpdateTables()
        {
            if (this.mCurrentDocument == null)
            {
                throw new MsWordAsposeException(S.Get(5, "No current document."));
            }
            
            foreach (var unit in this.mCurrentDocument.GetChildNodes(NodeType.Table, true))
            {
                foreach (var row in (NodeCollection)((Aspose.Words.Tables.Table)unit).Rows)
                {
                    foreach (var cell in (NodeCollection)((Aspose.Words.Tables.Row)row).Cells)
                    {
                        // Cells with an explicit preferred width are fixed at their current width
                        // in points. Auto cells keep their automatic width.
                        if (((Aspose.Words.Tables.Cell)cell).CellFormat.PreferredWidth.Type != PreferredWidthType.Auto)
                        {
                            ((Aspose.Words.Tables.Cell)cell).CellFormat.PreferredWidth = PreferredWidth.FromPoints(((Aspose.Words.Tables.Cell)cell).CellFormat.Width);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disable autofit on tables that have their width set to be automatic. This prevents the tables from resizing themselves 
        /// when you open them in word after the conversion
        /// </summary>
        private void DisableAutoFitOnAutoWidthTables()
        {
            foreach (Table docTable in this.mCurrentDocument.GetChildNodes(NodeType.Table, true))
            {
                if (docTable.PreferredWidth.Type == PreferredWidthType.Auto)
                {
                    docTable.AllowAutoFit = false;
                }
            }
        }

        /// <summary>
        /// Closes the current doc in Aspose MsWord.
        /// </summary>
        /// <param name="trackRevision">Boolean value whether to track the changes made to document</param>
        public void CloseCurrentDocument(bool trackRevision)
        {
            if (this.mCurrentDocument == null)
            {
                throw new MsWordAsposeException(S.Get(5, "No current document."));
            }

            // The document is saved back to the path it was opened from.
            this.mCurrentDocument.TrackRevisions = trackRevision;
            this.mCurrentDocument.Save(this.mCurrentDocument.OriginalFileName);
            this.mCurrentDocument = null;
        }

        /// <summary>
        /// quit the current document from Aspose MsWord without saving it.
        /// </summary>
        /// <param name="saveChanges">Save any changes made before exit or throw changes away</param>
        public void Quit(bool saveChanges)
        {
        }

        /// <summary>
        /// Handler for document level join of runs with same formatting. Defers to the Aspose document model function
        /// </summary>
        public void JoinRunsWithSameFormatting()
        {
            if (mCurrentDocument != null)
            {
                try
                {
                    // Reading PageCount forces the page layout to be built, and any failure is
                    // ignored, before smart tags are removed and runs are joined.
                    int pageCount = this.mCurrentDocument.PageCount; // see if the document model is accessible
                }
                catch
                {
                }
                mCurrentDocument.RemoveSmartTags();
                mCurrentDocument.JoinRunsWithSameFormatting();            
            }
        }

        /// <summary>
        /// Iterates through the individual paragraphs of the Word document searching for
        /// the runs and adding initial processing (ie, segmentation) to them as well as basic
        /// metadata (bold, underline, etc) using the appropriate tag formats. If the results
        /// left in the runs are empty save for tags, they will be excluded from processing but
        /// reinserted into the translated skeleton during import.
        /// </summary>
        /// <param name="kIDFormatString">The pattern/format to use when generating resulting RID's</param>
        /// <param name="create">Unit generator.</param>
        /// <param name="d2hLinksText">List of strings that can be a hyperlink's link address or display text.</param>
        /// <returns>A list of results to be sent to the web service for processing</returns>
        public IList<object> GetFormattedRuns(string kIDFormatString, MsWordAsposeWrapper.CreateUnit create, List<string> d2hLinksText)
        {
            IList<object> resultStrings = new List<object>();
            IList<int> runsFound = new List<int>();
            bool lastTagInsert = false; // was a <tab> or <softbreak> inserted on the last loop
            bool lastIsExcluded = false; // was the last result held for exclusion
            Aspose.Words.Fields.FieldType currentFieldType = 0;
            // The exclusion lists are recreated on each call, so state from an earlier extraction
            // is not carried over.
            mExclusionBookmarkers = new List<Node>();
            mExcludedCommentsAndFootnotes = new List<Node>();
            mExcludedHiddentext = new List<Node>();
            mExcludedIndex = new List<Node>();

            // for tracking page numbers
            LayoutCollector layoutCollector = new LayoutCollector(this.mCurrentDocument);
            int lastPageReported = 0;
            int paraCounter = 0;
            bool pageBreakCalculationsFailed = false;

            foreach (Paragraph para in this.mCurrentDocument.GetChildNodes(NodeType.Paragraph, true))
            {
                try
                {
                    // The starting page is checked only on every tenth paragraph, and after the
                    // first failure it is no longer checked.
                    if (paraCounter++ % 10 == 0 && !pageBreakCalculationsFailed)
                    {
                        int currentPageIndex = layoutCollector.GetStartPageIndex(para);
                        if (currentPageIndex != lastPageReported)
                        {
                            lastPageReported = currentPageIndex;
                            while (lastPageReported < currentPageIndex)
                            {
                                ExecContext.LogStandard(S.Get(7, "Processing page {0}..."), lastPageReported++);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // these calculations fail a lot, turn it off
                    pageBreakCalculationsFailed = true;
                }
                ProcessParagraph(ref lastTagInsert, ref lastIsExcluded, para, runsFound, resultStrings, kIDFormatString, ref currentFieldType, d2hLinksText, create);
            }
            return resultStrings;
        }

        private void AddToResults(IList<object> results, StringBuilder textBuilder, List<ITagToken> tokens, Node current, bool wholeParaHidden, List<string> d2hLinksText, ref int runId, ref int hiddentextId, ref int id, ref bool lastTagInsert, MsWordAsposeWrapper.CreateUnit create)
        {
            // add result to results and update placeholder count if excluded for this loop
            ITokenizedString res = new TokenizedString(textBuilder.ToString(), tokens);
            bool isExcludedCommentOrFootnote = false;
            bool isExcludedHiddentext = false;
            bool isHiddenPlaceholder = false;
            if (mExcludedCommentsAndFootnotes.Contains(current))
            {
                isExcludedCommentOrFootnote = true;
            }
            else if (mExcludedHiddentext.Contains(current))
            {
                // Hidden text that forms the whole paragraph becomes a numbered excluded unit.
                // Partial hidden text becomes an unnumbered placeholder.
                isHiddenPlaceholder = !wholeParaHidden;
                isExcludedHiddentext = true;
            }

            // Index entries are always unnumbered placeholders, and they are flagged both as
            // excluded and as hidden text.
            if (mExcludedIndex.Contains(current))
            {
                isHiddenPlaceholder = true;
                isExcludedCommentOrFootnote = isExcludedHiddentext = true;
            }

            if (isExcludedCommentOrFootnote || isExcludedHiddentext)
            {
                if (isHiddenPlaceholder)
                {
                    mResultsPlaceholdersCount++;
                    // A placeholder gets index -1 and is counted, so the following units keep
                    // their numbers.
                    results.Add(create(res, "word", -1, isExcludedCommentOrFootnote, isExcludedHiddentext));
                }
                else
                {
                    results.Add(create(res, "word", results.Count - mResultsPlaceholdersCount, isExcludedCommentOrFootnote, isExcludedHiddentext));
                }
            }
            else
            {
                ParseHiddenLinksAndAddToResults(results, tokens, textBuilder, d2hLinksText, ref runId, ref hiddentextId, ref id, ref lastTagInsert, create);
            }
        }

        /// <summary>
        /// Checks internal paragraph text block for hidden links to add.
        /// Adds results to results with hiddentext tags.
        /// </summary>
        /// <param name="results">A list of results to be sent to the web service for processing</param>
        /// <param name="tokens">List of internal html tags of this paragraph.</param>
        /// <param name="textBuilder">Text from the paragraph.</param>
        /// <param name="d2hLinksText">D2H Help hidden text hyperlinks from the paragraph.</param>
        /// <param name="runId">Run id for tagging.</param>
        /// <param name="hiddentextId">Hiddentext id for tagging.</param>
        /// <param name="id">Token id for tagging.</param>
        /// <param name="lastTagInsert">Was the last tag inserted a softbreak or tab?</param>
        /// <param name="create">Unit generator.</param>
        private void ParseHiddenLinksAndAddToResults(IList<object> results, List<ITagToken> tokens, StringBuilder textBuilder, List<string> d2hLinksText, ref int runId, ref int hiddentextId, ref int id, ref bool lastTagInsert, MsWordAsposeWrapper.CreateUnit create)
        {
            CheckBalancedTags(tokens, textBuilder);
            string inwardText = textBuilder.ToString();
            Dictionary<int, string> subResultStarts = new Dictionary<int, string>();

            if (mExcludingD2hCommentHtml)
            {
                ParseExcludedD2hComment(results, tokens, inwardText, ref runId, ref hiddentextId, ref id, ref lastTagInsert, create);
                return;
            }

            if (d2hLinksText != null)
            {
                // sort which ones are to be hidden
                foreach (string l in d2hLinksText)
                {
                    // Only entries that contain a '|' and occur in this paragraph are hidden. When
                    // two entries start at the same index, the longer one is kept.
                    if (l.Contains("|") && inwardText.Contains(l))
                    {
                        if (subResultStarts.ContainsKey(inwardText.IndexOf(l)))
                        {
                            // insert longest link in this area
                            if (subResultStarts[inwardText.IndexOf(l)].Length < l.Length)
                            {
                                subResultStarts[inwardText.IndexOf(l)] = l;
                            }
                        }
                        else
                        {
                            subResultStarts.Add(inwardText.IndexOf(l), l);
                        }
                    }
                }

                // completely ignore some conditional links and scrap the result without processing if we find them
                if (subResultStarts.Count == 0 && new Regex("D2HML\\|C1H Conditional\\|").IsMatch(inwardText))
                {
                    ITokenizedString conditionalRes = new TokenizedString(inwardText, tokens);
                    if (conditionalRes.Trim().DisplayString.Trim() != TokenizedString.Empty.DisplayString)
                    {
                        // only keep and add it if it has content
                        results.Add(create(conditionalRes, "word", results.Count - mResultsPlaceholdersCount, true, false));
                    }

                    return;
                }
            }

            List<int> visibleStarts = new List<int>(subResultStarts.Keys);
            visibleStarts.Sort();

            foreach (int theStart in visibleStarts)
            {
                // process front of text
                string theResultText = subResultStarts[theStart];
                // Entries are "address|display". The display part keeps its leading '|', so its
                // length includes it. Example: "a.htm|Go" gives address "a.htm" and display "|Go".
                string theLinkAddress = theResultText.Substring(0, theResultText.IndexOf("|"));
                string theDisplayText = theResultText.Substring(theLinkAddress.Length, theResultText.Length - theLinkAddress.Length);

                // insert a hiddentext atomic tag where the display text of the link begins; the
                // display text is replaced by an atomic marker and later tags are shifted back
                ITagToken theAtomicHiddenTag = new TagToken(theStart + theLinkAddress.Length, "<hiddentext rid=\"" + runId.ToString() + "\" hiddentextId=\"" + hiddentextId.ToString() + "\"/>", TagType.Standalone, id);

                // emplace result text as a tag, add it to results and replace it with an atomic in inwardText
                inwardText = inwardText.Replace(theDisplayText, TagHelpers.AtomicMarker);

                // The locations shift by the display length minus one, because that many
                // characters were removed when the text was collapsed into a single atomic marker.
                InsertTagTokenAndUpdateLocations(theAtomicHiddenTag, theDisplayText.Length - 1, tokens, inwardText);

                id++;
                lastTagInsert = true;
                hiddentextId++;
            }

            ITokenizedString unitResult = new TokenizedString(inwardText, tokens);
            // A unit is kept if it has visible text, if it has any tags, or if it hides links,
            // because tag-only units still have to round-trip into the skeleton.
            if (unitResult.Trim().DisplayString.Trim() != TokenizedString.Empty.DisplayString || unitResult.Tags.Count > 0 || visibleStarts.Count > 0)
            {

                // only keep and add it if it has content
                results.Add(create(unitResult, "word", results.Count - mResultsPlaceholdersCount, false, false));

                // insert <type> results with the link display texts, excluded from processing and remerged later
                foreach (int cstart in visibleStarts)
                {
                    string theResultText = subResultStarts[cstart];
                    string theDisplayText = theResultText.Substring(theResultText.IndexOf("|"));
                    int linkStart = cstart + subResultStarts[cstart].IndexOf("|");
                    List<ITagToken> theSpans = GetSpansForLink(tokens, linkStart);
                    // The spans come as open tags followed by their closes, so half the count is
                    // the number of nesting levels to wrap around the display text.
                    int spanCount = theSpans.Count / 2;
                    for (int counter = 0; counter < spanCount; counter++)
                    {
                        theDisplayText = theDisplayText.Insert(0, TagHelpers.StartMarker);
                        theDisplayText += TagHelpers.EndMarker;
                    }
                    ITokenizedString displayResult = new TokenizedString(theDisplayText, theSpans);
                    // Link display texts go out as excluded "type" units with index -1. They are
                    // counted as placeholders so that later unit numbers stay aligned.
                    results.Add(create(displayResult, "type", -1, true, true));
                    mResultsPlaceholdersCount++;
                }
            }
        }

        /// <summary>
        /// Builds a list of span tag identifiers that belong to a specific hyperlink.
        /// </summary>
        /// <param name="allTokens">All tokens of this paragraph.</param>
        /// <param name="linkLocation">The hyperlink the series of spans belongs to.</param>
        /// <returns>List of tag ids.</returns>
        private List<ITagToken> GetSpansForLink(IEnumerable<ITagToken> allTokens, int linkLocation)
        {
            List<ITagToken> resultTags = new List<ITagToken>();
            ITagToken link = allTokens.Where(tok => tok.Location == linkLocation).FirstOrDefault();
            if (link != null)
            {
                // spans fall into 2 groups, those who are opened inside the link, and already closed
                // or those who are opened and closed per character AFTER the link element

                // iterate over the characters in the link, adding opener and subsequent closing spans of that link, which may be none, to the collection
                List<ITagToken> internalOpenSpans = new List<ITagToken>();
                foreach (ITagToken token in allTokens)
                {
                    // Only tokens before the link are examined. A span whose open and close both
                    // appear there cancels out, so what remains are spans still open at the link.
                    if (token == link)
                    {
                        break;
                    }

                    // this is a closed internal span
                    if (token.Name == "span")
                    {
                        ITagToken matchingSpan = internalOpenSpans.Where(openSpan => openSpan.ID == token.ID).FirstOrDefault();
                        if (matchingSpan != null)
                        {
                            internalOpenSpans.Remove(matchingSpan);
                        }
                        else
                        {
                            internalOpenSpans.Add(token);
                        }
                    }
                }

                // at this point, back insert the open spans in reverse order, from allTokens, adding their matching close tags in the stack place
                List<ITagToken> closeSpans = new List<ITagToken>();
                foreach (ITagToken openSpan in internalOpenSpans)
                {
                    // The matching close is any other token with the same ID. It is inserted at
                    // the front so the closes come out in reverse order of the opens.
                    ITagToken closeTag = allTokens.Where(tok => tok.ID == openSpan.ID && tok != openSpan).FirstOrDefault();
                    closeSpans.Insert(0, closeTag);
                }

                // begin by adding the closed internal span tokens in order to the return list
                foreach (ITagToken ctok in internalOpenSpans)
                {
                    resultTags.Add(ctok);
                }

                // continue by adding the open tokens, with no character range, in order to the return list
                foreach (ITagToken otok in closeSpans)
                {
                    resultTags.Add(otok);
                }
            }

            return resultTags;
        }

        /// <summary>
        /// Searches for where in mergedTokens a new tag would belong and inserts it there.
        /// Updates locations for all tokens changed by insert
        /// </summary>
        /// <param name="tok">The tag to move.</param>
        /// <param name="locationOffset">The location to move it to.</param>
        /// <param name="tokens">The list of current tokens in the results.</param>
        /// <param name="text">The results text.</param>
        private void InsertTagTokenAndUpdateLocations(ITagToken tok, int locationOffset, List<ITagToken> tokens, string text)
        {
            // figure out where in tokens and place tok, ugh
            bool insertTokenAtIndex = false;
            foreach (ITagToken orig in tokens)
            {
                // Open and standalone tokens hold real positions; close tokens hold positions
                // above CLOSE_TAG_LOCATION_OFFSET. A close token is therefore placed by counting
                // end markers in the text rather than by its own Location.
                if ((orig.Location <= CLOSE_TAG_LOCATION_OFFSET && orig.Location > tok.Location) ||
                    ((orig.Location > CLOSE_TAG_LOCATION_OFFSET) && CloseTagComesAfterThisTag(tok, orig, tokens, text)))
                {
                    tokens.Insert(tokens.IndexOf(orig), tok);

                    foreach (ITagToken toReturn in tokens)
                    {
                        // Only real positions after the new tag are moved. Close tokens above the
                        // offset keep their values, so they are never shifted into the range of
                        // real positions.
                        if (toReturn.Location > tok.Location && toReturn.Location < CLOSE_TAG_LOCATION_OFFSET)
                        {
                            // The display text, which was n characters long, was collapsed into
                            // one atomic marker, so later tokens move back by n - 1. Example:
                            // display text "|abc" of length 4 shifts later tags back by 3.
                            toReturn.Location -= locationOffset; // back to this <hiddentext/> token
                        }
                    }

                    insertTokenAtIndex = true;
                    break;
                }
            }

            if (!insertTokenAtIndex)
            {
                // No later token was found, so the tag goes at the end and the token list stays
                // ordered by position.
                tokens.Add(tok);
            }
        }

        /// <summary>
        /// Checks against tags that had a close during the loop in which previous go to adjust their index.
        /// </summary>
        /// <param name="thisTag">The start tag to check.</param>
        /// <param name="closeTag">The atomic end tag to check.</param>
        /// <param name="allTags">The list of tags for current paragraph so far.</param>
        /// <param name="text">Text of the results.</param>
        /// <returns>Whether thisTag is between the start and end of closeTag.</returns>
        private bool CloseTagComesAfterThisTag(ITagToken thisTag, ITagToken closeTag, List<ITagToken> allTags, string text)
        {
            // How many close tags seen before the one we're checking?
            int closeTagsBefore = 0;
            foreach (ITagToken tok in allTags)
            {
                if (tok == closeTag)
                {
                    break;
                }

                if (tok.Location > CLOSE_TAG_LOCATION_OFFSET)
                {
                    closeTagsBefore++;
                }
            }

            // Guess where the close tag will actually be from patterns
            int theTagPosition = 0;
            int indexFound = -1;
            // This finds the end marker that matches the close tag by its order among the close
            // tokens. Example: if two close tokens precede it, the third end marker in the text is
            // taken.
            while ((text.IndexOf(TagHelpers.EndMarker, theTagPosition)) >= 0)
            {
                indexFound = text.IndexOf(TagHelpers.EndMarker, theTagPosition);
                theTagPosition = indexFound + 1;
                // The count is tested before it is decremented, so a count of 0 stops at the first
                // marker.
                if (closeTagsBefore-- == 0)
                {
                    break;
                }
            }

            // If the text has no end marker, indexFound stays -1 and the close tag is treated as
            // coming before the new tag.
            return indexFound > thisTag.Location;
        }

        /// <summary>
        /// Calculates the default paragraph values of font, color, and size for the paragraph.
        /// </summary>
        /// <param name="para">The paragraph to calculate properties for.</param>
        /// <param name="paraFont">Paragraph font.</param>
        /// <param name="paraColor">Paragraph text color.</param>
        /// <param name="paraHighlight">Paragraph text highlight color.</param>
        private void CalculateParaDefaults(Paragraph para, ref Font paraFont, ref Color paraColor, ref Color paraHighlight)
        {
            // Get paragraph's dominant font
            IDictionary<Font, int> paraFonts = new Dictionary<Font, int>();

            Font possibleParaFont = null;

            int highestCount = 0;
            foreach (Node n in para.GetChildNodes(NodeType.Any, true))
            {
                // Only runs that belong to this paragraph are counted, not runs in nested
                // paragraphs.
                if (n is Aspose.Words.Run &&
                   (n.ParentNode == null ||
                    n.ParentNode.NodeType != NodeType.Paragraph ||
                    n.ParentNode == para))
                {
                    Aspose.Words.Run curRun = n as Aspose.Words.Run;
                    Aspose.Words.Font sameFont = null;

                    foreach (Aspose.Words.Font paraL in paraFonts.Keys)
                    {
                        if (AreFontsSame(paraL, curRun.Font))
                        {
                            sameFont = paraL;
                            break;
                        }
                    }

                    if (sameFont != null)
                    {
                        paraFonts[sameFont]++;
                        if (paraFonts[sameFont] > highestCount)
                        {
                            highestCount = paraFonts[sameFont];
                            possibleParaFont = sameFont;
                        }
                    }
                    else
                    {
                        paraFonts.Add(curRun.Font, 1);
                        if (paraFonts[curRun.Font] > highestCount)
                        {
                            highestCount = paraFonts[curRun.Font];
                            possibleParaFont = curRun.Font;
                        }
                    }
                }
            }

            // Set paragraph variables to dominant font
            paraFont = possibleParaFont;
            // A paragraph with no direct runs leaves possibleParaFont null, so this line throws.
            paraColor = possibleParaFont.Color;
            paraHighlight = possibleParaFont.HighlightColor;
        }

        /// <summary>
        /// Finds imbalanced tags and removes them from the results.
        /// We can ignore imblalanced tags in the results that did not
        /// have matching partner tokens to close or open them. This
        /// is rare but happens on occasion and we should not send
        /// they to the server in such a state.
        /// </summary>
        /// <param name="tokens">List of results tags.</param>
        /// <param name="paraText">Paragraph text.</param>
        private void CheckBalancedTags(List<ITagToken> tokens, StringBuilder paraText)
        {
            int locationDecrement = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                if (tokens[i].Type == TagType.Open || tokens[i].Type == TagType.Close)
                {
                    ITagToken test = tokens[i];
                    bool foundMatch = false;
                    for (int j = 0; j < tokens.Count; j++)
                    {
                        if (tokens[j].IsPartnerOf(test))
                        {
                            foundMatch = true;
                            break;
                        }
                    }

                    if (!foundMatch)
                    {
                        // Each removed marker shortens the text by one, so the positions of later
                        // unmatched tags are reduced by the number of markers already removed.
                        paraText = paraText.Remove(test.Location - locationDecrement, 1);
                        locationDecrement++;
                        tokens.Remove(test);
                        // The list shrank at i, so i is decremented to revisit the element that
                        // moved into that slot.
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Determines style markers for a run, adds them to the output with
        /// the proper output styles.
        /// </summary>
        /// <param name="curNode">The current node of the result.</param>
        /// <param name="para">The paragraph that this run belongs to.</param>
        /// <param name="paraFont">The paragraph's dominant font.</param>
        /// <param name="str">The tag to add the result to.</param>
        /// <param name="paraText">The string to append the result text to.</param>
        /// <param name="tokens">The tags to add additional tags from this run to.</param>
        /// <param name="id">Current number of tags in the result.</param>
        /// <param name="paraColor">The paragraph color.</param>
        /// <param name="paraHighlight">The highlight color for the paragraph.</param>
        /// <param name="paraSize">The size of the paragraph</param>
        /// <param name="endToken">The end tag of this run for addition to tags if necessary.</param>
        /// <param name="styles">The styles to give the tags.</param>
        /// <param name="runId">The id of this run.</param>
        /// <param name="resultsCount">The result we're parsing.</param>
        /// <param name="kIDFormatString">The pattern to use at export time for result id's.</param>
        /// <param name="lastTagInsert">Whether the last tag insert was softbreak or tab.</param>
        /// <param name="nodesWithoutStyling">Nodes that ended up not needing custom styling.</param>
        public void GetRunStylesAndText(Node curNode, Paragraph para, /*returns */ref Font paraFont, /*returns*/ ITokenizedString str, /*returns*/ StringBuilder paraText, /*returns */ List<ITagToken> tokens, /*returns */ref int id, /*returns */ref Color paraColor, /*returns */ref Color paraHighlight, /*returns */ref double paraSize, /*returns */ ITagToken endToken, List<string> styles, int runId, int resultsCount, string kIDFormatString, ref bool lastTagInsert, List<Node> nodesWithoutStyling)
        {
            Aspose.Words.Run curRun = curNode as Aspose.Words.Run;
            bool cvToken = false;
            // A paragraph whose text so far is empty or holds only tag markers counts as still
            // being at its first run.
            bool firstRunInPara = string.IsNullOrEmpty(paraText.ToString()) || string.IsNullOrEmpty(new TokenizedString(paraText.ToString()).DisplayString.Trim());
            string orig = paraText.ToString();
            // These copies are taken before the run is processed, so the catch below can restore
            // them.
            var origTokens = new System.Collections.Generic.List<ITagToken>(tokens);
            // ignore empy-string runs (though any embedded tabs or breaks will be respected)
            if (!string.IsNullOrEmpty(curRun.Text))
            {
                if (paraFont == null)
                {
                    CalculateParaDefaults(para, ref paraFont, ref paraColor, ref paraHighlight);
                }

                // A run that differs from the paragraph's dominant font in one of these properties
                // is wrapped in a <run> tag instead of a styled <span>. Hidden runs always get the
                // tag.
                if (curRun.Font.Hidden || curRun.Font.AllCaps != paraFont.AllCaps
                   || curRun.Font.Bidi != paraFont.Bidi
                   || curRun.Font.Border.IsVisible != paraFont.Border.IsVisible
                   || curRun.Font.ComplexScript != paraFont.ComplexScript
                   || curRun.Font.DoubleStrikeThrough != paraFont.DoubleStrikeThrough
                   || curRun.Font.Emboss != paraFont.Emboss
                   || curRun.Font.Engrave != paraFont.Engrave
                   || curRun.Font.Hidden != paraFont.Hidden
                   || curRun.Font.Kerning != paraFont.Kerning
                   || curRun.Font.LocaleId != paraFont.LocaleId
                   || curRun.Font.LocaleIdBi != paraFont.LocaleIdBi
                   || curRun.Font.LocaleIdFarEast != paraFont.LocaleIdFarEast
                   || (curRun.Font.NameOther != paraFont.NameOther && curRun.Font.Name != paraFont.Name)
                   || curRun.Font.Outline != paraFont.Outline
                   || curRun.Font.Position != paraFont.Position
                   || curRun.Font.Scaling != paraFont.Scaling
                   || curRun.Font.Shading.BackgroundPatternColor != paraFont.Shading.BackgroundPatternColor
                   || curRun.Font.Shadow != paraFont.Shadow
                   || curRun.Font.SmallCaps != paraFont.SmallCaps
                   || Math.Abs(curRun.Font.Spacing - paraFont.Spacing) >= SPACING_THRESHOLD
                   || curRun.Font.StrikeThrough != paraFont.StrikeThrough
                   || (curRun.Font.Style.BaseStyleName != paraFont.Style.BaseStyleName && curRun.Font.Style.BaseStyleName != "" &&  curRun.Font.Style.BaseStyleName != "Default Paragraph Font")
                   || curRun.Font.TextEffect != paraFont.TextEffect
                   || curRun.Font.UnderlineColor != paraFont.UnderlineColor)
                {

                    // When minor formatting is excluded, only the stronger differences listed in
                    // the second test still produce a <run> tag. With no filter settings, minor
                    // formatting is included.
                    if ((mFilterSettings != null) ? bool.Parse(mFilterSettings["includeMinorFormatting"]) : true)
                    {
                        string openTag = curRun.Font.Hidden ? "<run rid=\"" + runId.ToString() + "\" type=\"hidden\">" : "<run rid=\"" + runId.ToString() + "\">";
                        ITagToken typeTag = new TagToken(paraText.Length, openTag, TagType.Open, id);
                        paraText.Append(TagHelpers.StartMarker);
                        tokens.Add(typeTag);
                        // The balancing close token is created now and appended after the run
                        // text.
                        endToken = TagToken.CreateBalancedToken(typeTag);
                        id++;
                    }
                    else if (
                        curRun.Font.Hidden || curRun.Font.AllCaps != paraFont.AllCaps
                        || curRun.Font.Bidi != paraFont.Bidi
                        || curRun.Font.Border.IsVisible != paraFont.Border.IsVisible
                        || curRun.Font.DoubleStrikeThrough != paraFont.DoubleStrikeThrough
                        || curRun.Font.Hidden != paraFont.Hidden
                        || (curRun.Font.NameOther != paraFont.NameOther && curRun.Font.Name != paraFont.Name)
                        || curRun.Font.Shading.BackgroundPatternColor != paraFont.Shading.BackgroundPatternColor
                        || curRun.Font.Shadow != paraFont.Shadow
                        || curRun.Font.SmallCaps != paraFont.SmallCaps
                        || Math.Abs(curRun.Font.Spacing - paraFont.Spacing) >= SPACING_THRESHOLD
                        || curRun.Font.StrikeThrough != paraFont.StrikeThrough
                        || curRun.Font.UnderlineColor != paraFont.UnderlineColor
                        )
                    {
                        string openTag = curRun.Font.Hidden ? "<run rid=\"" + runId.ToString() + "\" type=\"hidden\">" : "<run rid=\"" + runId.ToString() + "\">";
                        ITagToken typeTag = new TagToken(paraText.Length, openTag, TagType.Open, id);
                        paraText.Append(TagHelpers.StartMarker);
                        tokens.Add(typeTag);
                        endToken = TagToken.CreateBalancedToken(typeTag);
                        id++;
                    }
                }
                else
                {
                    // Color.Tomato is the "unset" sentinel: the first run fixes the paragraph
                    // highlight instead of being styled against it.
                    if (curRun.Font.HighlightColor != paraHighlight && paraHighlight != Color.Tomato)
                    {
                        styles.Add("background-color:" + ColorTranslator.ToHtml(curRun.Font.HighlightColor));
                    }
                    if (paraHighlight == Color.Tomato)
                    {
                        paraHighlight = curRun.Font.HighlightColor;
                    }
                    if (curRun.Font.Bold || curRun.Font.BoldBi)
                    {
                        styles.Add("font-weight:bold");
                    }
                    else if (curRun.Font.Bold != paraFont.Bold || curRun.Font.BoldBi != paraFont.BoldBi)
                    {
                        styles.Add("font-weight:normal");
                    }

                    // A paragraph color equal to the system Window color is taken as unset, and
                    // the first run's color replaces it.
                    if (paraColor.Equals(Color.FromKnownColor(KnownColor.Window)))
                    {
                        paraColor = curRun.Font.Color;
                    }
                    // ColorTranslator.ToHtml returns an empty string for an empty color. An
                    // explicit run color is always emitted, and when the paragraph has a color but
                    // the run has none, the run falls back to black.
                    if (ColorTranslator.ToHtml(paraFont.Color) == string.Empty)
                    {
                        if (ColorTranslator.ToHtml(curRun.Font.Color) != string.Empty)
                        {
                            styles.Add("color:" + ColorTranslator.ToHtml(curRun.Font.Color));
                        }
                    }
                    else
                    {
                        if (ColorTranslator.ToHtml(curRun.Font.Color) != string.Empty)
                        {
                            styles.Add("color:" + ColorTranslator.ToHtml(curRun.Font.Color));
                        }
                        else
                        {
                            styles.Add("color:#000000");
                        }
                    }

                    if (curRun.Font.Italic || curRun.Font.ItalicBi)
                    {
                        styles.Add("font-style:italic");
                    }
                    else if (curRun.Font.Italic != paraFont.Italic || curRun.Font.ItalicBi != paraFont.ItalicBi)
                    {
                        styles.Add("font-style:normal");
                    }

                    // A paragraph size of 0 means no size is known yet, so the first run sets it
                    // and later runs emit a size only when they differ from it.
                    if (curRun.Font.Size != paraSize && paraSize != 0)
                    {
                        styles.Add("font-size:" + curRun.Font.Size);
                    }
                    else if (paraSize == 0)
                    {
                        paraSize = curRun.Font.Size;
                    }

                    if (curRun.Font.Underline != Underline.None)
                    {
                        styles.Add("text-decoration:underline");
                    }
                    else if (curRun.Font.Underline != paraFont.Underline)
                    {
                        styles.Add("text-decoration:none");
                    }

                    // clean up super/sub script covertion (needs to be the last style edit)
                    if (curRun.Font.Subscript)
                    {
                        styles.Add("vertical-align:sub");
                    }
                    else if (curRun.Font.Subscript != paraFont.Subscript)
                    {
                        styles.Add("vertical-align:baseline");
                    }

                    if (curRun.Font.Superscript)
                    {
                        styles.Add("vertical-align:super");
                    }
                    else if (curRun.Font.Superscript != paraFont.Superscript)
                    {
                        styles.Add("vertical-align:baseline");
                    }

                    if (styles.Count != 0)
                    {
                        StringBuilder styleAggregate = new StringBuilder("");
                        foreach (string s in styles)
                        {
                            styleAggregate.Append(s + ";");
                        }


                        styles.Clear();
                        // All collected styles are merged into one span, and styles is cleared so
                        // the caller's list is empty for the next run.
                        string openTag = "<span rid=\"" + runId.ToString() + "\" style=\"" + styleAggregate + "\">";
                        ITagToken styleTag = new TagToken(paraText.Length, openTag, TagType.Open, id);
                        paraText.Append(TagHelpers.StartMarker);
                        tokens.Add(styleTag);
                        endToken = TagToken.CreateBalancedToken(styleTag);
                        id++;
                    }
                    else
                    {
                        nodesWithoutStyling.Add(curNode);
                    }
                }

                // add the text (minus any illegal D2H tags) to the paragraph text and strip out any extraneous D2H illegal text
                if (firstRunInPara
                    && _alpha.IsMatch(curRun.Text.Trim(new char[] { '\f' }).TrimStart(new char[] { ' ', '\t', '.', '\v' })))
                {
                    string text = WordIllegalCharacters.TagIllegalChars(ApplySegmentationFilters(curNode, paraText, tokens, ref lastTagInsert, ref id).Trim(new char[] { '\f' }).TrimStart(new char[] { ' ', '\t', '.', '\v' }), paraText.Length, tokens, ref id);
                    paraText.Append(text);
                }
                else if (firstRunInPara && endToken != null)
                {
                    string text = WordIllegalCharacters.TagIllegalChars(ApplySegmentationFilters(curNode, paraText, tokens, ref lastTagInsert, ref id).Trim(new char[] { '\f' }), paraText.Length, tokens, ref id);
                    paraText.Append(text);
                }
                else if (!firstRunInPara)
                {
                    string text = WordIllegalCharacters.TagIllegalChars(ApplySegmentationFilters(curNode, paraText, tokens, ref lastTagInsert, ref id).Trim(new char[] { '\f' }), paraText.Length, tokens, ref id);
                    paraText.Append(text);
                }

                // The balancing close tag is appended after the text so that this run's tag pair
                // encloses exactly its text. cvToken records that a tag pair was written.
                if (endToken != null)
                {
                    tokens.Add(endToken);
                    paraText.Append(TagHelpers.EndMarker);
                    endToken = null;
                    cvToken = true;
                }
            }
            else if (!firstRunInPara)
            {
                string text = WordIllegalCharacters.TagIllegalChars(ApplySegmentationFilters(curNode, paraText, tokens, ref lastTagInsert, ref id).Trim(new char[] { '\f' }), paraText.Length, tokens, ref id);
                paraText.Append(text);
            }

            try
            {
                // strip out the extraneous illegal D2H values from the runs themselves.
                // when formatting changed inside the paragraph, we're rebuilding the paragraph string inward, we won't need to toe with it here
                if (firstRunInPara &&
                _alpha.IsMatch(curRun.Text.Trim(new char[] { '\f' }).TrimStart(new char[] { ' ', '\t', '.', '\v' })) &&
                    !string.IsNullOrWhiteSpace(curRun.Range.Text)
                    && !string.IsNullOrEmpty(curRun.Range.Text.Trim(new char[] { '\f' }).TrimStart(new char[] { ' ', '\t', '.', '\v' })))
                {
                    // need to cut off the front characters preceding our text
                    curRun.Range.Replace(curRun.Range.Text.Trim(new char[] { '\f' }).TrimStart(new char[] { ' ', '\t', '.', '\v' }), string.Format(kIDFormatString, resultsCount), false, false);
                }
                else if (firstRunInPara && cvToken)
                {
                    // need to cut off the front characters preceding our text
                    curRun.Range.Replace(curRun.Range.Text.Trim(new char[] { '\f' }), string.Format(kIDFormatString, resultsCount), false, false);
                }
                else if (!firstRunInPara)
                {
                    curRun.Range.Replace(curRun.Range.Text.Trim(new char[] { '\f' }), string.Format(kIDFormatString, resultsCount), false, false);
                }
                if (mExcludedCommentsAndFootnotes.Contains(curNode) || mExcludedIndex.Contains(curNode))
                {
                    mOtherTextIsExcluded = true;
                }
            }
            catch (Exception)
            {
                // if there is a fatal error in Tag indexing, just send texts as placeholders instead of dealing with it.
                paraText.Clear();
                paraText.Append(orig);

                tokens.Clear();
                tokens.AddRange(origTokens);
            }
        }

        public void ReplaceOldSkeletonStrings(string idpattern, string newSklString)
        {
            var idfinder = new Regex(idpattern);

            /* need to replace text instead of tags because we have no way of knowing where tags begin */
            string bodyText = this.mCurrentDocument.GetText();
            if (!idfinder.IsMatch(bodyText))
            {
                return;
            }

            int lastPageReported = 0;
            LayoutCollector collector = new LayoutCollector(this.mCurrentDocument);

            foreach (Paragraph para in mCurrentDocument.GetChildNodes(NodeType.Paragraph, true))
            {
                int currentPageIndex = collector.GetStartPageIndex(para);
                if (currentPageIndex != lastPageReported && currentPageIndex != 0)
                {
                    lastPageReported = currentPageIndex;
                    ExecContext.LogStandard(S.Get(8, "Processing page {0}..."), lastPageReported);
                }

                foreach (Node curNode in para.GetChildNodes(NodeType.Any, true))
                {
                    if (curNode is Aspose.Words.Run)
                    {
                        Run firstRun = curNode as Run;
                        StringBuilder rText = new StringBuilder();

                        // The digit group is removed from the pattern so that AggregateRuns can
                        // match the literal prefix of an id that may be split across runs.
                        Run endIdRun = AggregateRuns(firstRun, idpattern.Replace(@"(\d+)", String.Empty), rText);
                        string theText = rText.ToString();

                        Match theCH5Id = idfinder.Match(theText);
                        if (theCH5Id.Success)
                        {
                            // The whole id is rebuilt in the first run, and the following runs up
                            // to endIdRun are emptied. Runs are joined afterwards to merge the
                            // pieces.
                            firstRun.Text = theText.Replace(theCH5Id.Value, String.Format(newSklString, theCH5Id.Groups[1].Value));

                            // empty rest of id runs
                            Node onCurRun = firstRun.NextSibling;
                            bool stopUsing = endIdRun != firstRun;
                            while (stopUsing)
                            {
                                // The loop stops after it has emptied endIdRun. If endIdRun is
                                // null, it walks siblings until it reaches the end of the
                                // paragraph.
                                stopUsing = onCurRun != endIdRun;
                                if (onCurRun is Aspose.Words.Run)
                                {
                                    ((Aspose.Words.Run)onCurRun).Text = string.Empty;
                                }
                                onCurRun = onCurRun.NextSibling;
                            }
                        }
                    }
                }
            }

            this.mCurrentDocument.JoinRunsWithSameFormatting();
        }

        /// <summary>
        /// Replaces the result ids in the skeleton runs with the translated texts,
        /// moving the inline tags back into place and restoring the run fonts.
        /// </summary>
        /// <param name="replacements">The translated texts, indexed by result id.</param>
        /// <param name="idfinder">Regex that finds a result id in run text.</param>
        /// <param name="theToks">The tags of each result.</param>
        /// <param name="createdInLingoVersion">The version of the server that created the results.</param>
        public void ReplaceRunTexts(List<string> replacements, Regex idfinder, Dictionary<int, List<ITagToken>> theToks, int createdInLingoVersion)
        {
            int replacementIndex = 0;
            int curRunIndex = 0;
            List<int> usedToksIndices = new List<int>();
            JoinRunsWithSameFormatting();
            List<Font> replacedFonts = new List<Font>();
            List<int> visitedNodes = new List<int>();
            List<int> replacedRuns = new List<int>();
            List<Node> indexEntryRuns = new List<Node>();
            bool insideIndexEntry = false;
            LayoutCollector collector = new LayoutCollector(this.mCurrentDocument);
            int lastPageReported = 0;

            foreach (Paragraph para in this.mCurrentDocument.GetChildNodes(NodeType.Paragraph, true))
            {
                int currentPageIndex = collector.GetStartPageIndex(para);
                if (currentPageIndex != lastPageReported && currentPageIndex != 0)
                {
                    lastPageReported = currentPageIndex;
                    ExecContext.LogStandard(S.Get(8, "Processing page {0}..."), lastPageReported);
                }

                try
                {
                    Font paraFont = null;
                    Color paraColor = Color.Tomato;
                    Color paraHighlight = Color.Tomato;
                    insideIndexEntry = false;
                    IDictionary<string, int> runIndices = new Dictionary<string, int>();
                    IDictionary<string, List<int>> usedIndices = new Dictionary<string, List<int>>();

                    foreach (Node curNode in para.GetChildNodes(NodeType.Any, true))
                    {
                        // Nodes are tracked by hash code so that a node seen through a nested
                        // paragraph is not processed again.
                        if (!visitedNodes.Contains(curNode.GetHashCode()))
                        {
                            // Runs inside nested paragraphs are skipped here; they are processed
                            // when that paragraph is reached.
                            if (curNode.ParentNode == null ||
                                curNode.ParentNode.NodeType != NodeType.Paragraph ||
                                curNode.ParentNode == para)
                            {
                                if (curNode is Aspose.Words.Run)
                                {
                                    Run curRun = curNode as Run;
                                    Match idMatch = idfinder.Match(curRun.Text);
                                    // Runs beginning with " xe" are index-entry field codes. They
                                    // and their field contents are replaced after the rest of the
                                    // paragraph.
                                    if (idMatch.Success && !curRun.Text.ToLowerInvariant().StartsWith(" xe") && !insideIndexEntry)
                                    {
                                        if (paraFont == null)
                                        {
                                            CalculateParaDefaults(para, ref paraFont, ref paraColor, ref paraHighlight);
                                        }

                                        string replacement = replacements[replacementIndex];
                                        replacement = replacements[replacementIndex] = ApplyFilterForExport(replacement);
                                        // Ids in the skeleton may skip or repeat. When the id
                                        // changes, this paragraph's saved position and used-tag
                                        // list for that replacement are restored, so a translation
                                        // split across runs continues where it stopped.
                                        if (replacementIndex != int.Parse(idMatch.Groups[1].Value))
                                        {
                                            replacementIndex = int.Parse(idMatch.Groups[1].Value);
                                            replacement = replacements[replacementIndex];
                                            replacement = replacements[replacementIndex] = ApplyFilterForExport(replacement);
                                            if (!runIndices.ContainsKey(replacement))
                                            {
                                                runIndices.Add(replacement, 0);
                                            }

                                            if (!usedIndices.ContainsKey(replacement))
                                            {
                                                usedIndices.Add(replacement, new List<int>());
                                            }

                                            curRunIndex = runIndices[replacement];
                                            usedToksIndices = usedIndices[replacement];
                                        }

                                        Run newRun = new Run(this.mCurrentDocument, "");
                                        // Results from server version 10 and later take the
                                        // paragraph's dominant font as the base. Older results
                                        // take the font of the skeleton run.
                                        if (createdInLingoVersion >= 10)
                                        {
                                            CopyFontProps(newRun.Font, paraFont);
                                        }
                                        else
                                        {
                                            CopyFontProps(newRun.Font, curRun.Font);
                                        }

                                        Font newFont = newRun.Font;
                                        if (replacementIndex < replacements.Count)
                                        {
                                            // Only the first replaced run in the paragraph removes
                                            // its leading spaces, dots, tabs and breaks along with
                                            // the id. Later runs replace only the id match itself.
                                            string oldText = (replacedFonts.Count == 0 && !curRun.Range.Text.ToLowerInvariant().StartsWith(" xe")
                                                ? curRun.Range.Text.TrimStart(new char[] { ' ', '.', '\t', '\v', '\f' })
                                                : curRun.Range.Text.Substring(idMatch.Index, idMatch.Length)).Trim();
                                            string newText = ReplacementText(replacementIndex, replacement, ref curRunIndex, theToks, ref usedToksIndices, ref newFont, para, curRun, createdInLingoVersion);
                                            try
                                            {
                                                curRun.Range.Replace(oldText, newText, false, false);
                                            }
                                            catch (Exception)
                                            {
                                            }

                                            runIndices[replacement] = curRunIndex;
                                            usedIndices[replacement] = usedToksIndices;
                                            replacedRuns.Add(curRun.GetHashCode());
                                            replacedFonts.Add(newFont);
                                        }
                                        else
                                        {
                                            string oldText = (replacedFonts.Count == 0 && !curRun.Range.Text.ToLowerInvariant().StartsWith(" xe")
                                                ? curRun.Range.Text.TrimStart(new char[] { ' ', '.', '\t', '\v', '\f' })
                                                : curRun.Range.Text.Substring(idMatch.Index, idMatch.Length)).Trim();
                                            curRun.Range.Replace(oldText, "", false, false);
                                        }
                                    }
                                    else if (curRun.Text.ToLowerInvariant().StartsWith(" xe"))
                                    {
                                        // index entries are replaced after the paragraph
                                        indexEntryRuns.Add(curRun);
                                        insideIndexEntry = true;
                                    }

                                    // Once the replacement index reaches the end of the
                                    // translations, the whole method stops. The paragraphs, index
                                    // entries and headers and footers that follow are left
                                    // unchanged.
                                    if (replacementIndex >= replacements.Count)
                                    {
                                        return;
                                    }
                                }
                                else if (insideIndexEntry && curNode is FieldEnd)
                                {
                                    insideIndexEntry = false;
                                }

                                visitedNodes.Add(curNode.GetHashCode());
                            }
                        }
                    }

                    if (replacedFonts.Count > 0)
                    {
                        // add runs for the rest of the translated text
                        while (curRunIndex < replacements[replacementIndex].Length)
                        {
                            Run extraRun = new Run(this.mCurrentDocument, "");
                            CopyFontProps(extraRun.Font, paraFont);
                            Font extraFont = extraRun.Font;
                            para.AppendChild(extraRun);
                            extraRun.Text = ReplacementText(replacementIndex, replacements[replacementIndex], ref curRunIndex, theToks, ref usedToksIndices, ref extraFont, para, extraRun, createdInLingoVersion);
                            replacedFonts.Add(extraFont);
                            replacedRuns.Add(extraRun.GetHashCode());
                        }

                        // restore the fonts of the replaced runs
                        int fontIndex = 0;
                        NodeCollection paraNodes = para.GetChildNodes(NodeType.Any, true);
                        for (int nodeIndex = 0; nodeIndex < paraNodes.Count; nodeIndex++)
                        {
                            if (fontIndex < replacedFonts.Count && replacedRuns.Contains(paraNodes[nodeIndex].GetHashCode()))
                            {
                                CopyFontProps(((Run)paraNodes[nodeIndex]).Font, replacedFonts[fontIndex]);
                                fontIndex++;
                            }
                        }

                        // The per-paragraph state is reset here. replacementIndex goes back to 0,
                        // and the next id match sets it again.
                        curRunIndex = 0;
                        replacedFonts.Clear();
                        usedToksIndices.Clear();
                        replacementIndex = 0;
                    }

                    for (int entry = 0; entry < indexEntryRuns.Count; entry++)
                    {
                        bool foundEntry = false;
                        bool firstReplacement = true;
                        foreach (Node entryNode in para.GetChildNodes(NodeType.Any, true))
                        {
                            if (indexEntryRuns[entry] == entryNode)
                            {
                                foundEntry = true;
                            }

                            if (foundEntry && entryNode is Aspose.Words.Run)
                            {
                                Run entryRun = entryNode as Run;
                                Match entryMatch = idfinder.Match(entryRun.Text);
                                if (entryMatch.Success)
                                {
                                    replacementIndex = int.Parse(entryMatch.Groups[1].Value);
                                    if (replacementIndex < replacements.Count && firstReplacement)
                                    {
                                        firstReplacement = false;
                                        // Index entry text is field code, so the escaped angle
                                        // brackets are decoded. Only the first id in each entry
                                        // takes the text, and any further ids are cleared.
                                        string entryText = replacements[replacementIndex].Replace("&lt;", "<").Replace("&gt;", ">");
                                        entryRun.Range.Replace(entryRun.Range.Text.Substring(entryMatch.Index, entryMatch.Length), entryText, false, false);
                                    }
                                    else
                                    {
                                        entryRun.Range.Replace(entryRun.Range.Text.Substring(entryMatch.Index, entryMatch.Length), "", false, false);
                                    }
                                }
                            }

                            if (foundEntry && entryNode is FieldEnd)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // continue with the next paragraph
                }
            }

            foreach (HeaderFooter headerFooter in this.mCurrentDocument.GetChildNodes(NodeType.HeaderFooter, true))
            {
                Match idMatch = idfinder.Match(headerFooter.Range.Text);
                if (idMatch.Success)
                {
                    replacementIndex = int.Parse(idMatch.Groups[1].Value);
                    // Headers and footers receive plain text: span and run tags are removed, and
                    // only the first id in each is replaced.
                    headerFooter.Range.Replace(idMatch.Value, Regex.Replace(replacements[replacementIndex], "</?(span|run).*?>", string.Empty), false, false);
                }
            }
        }

        /// <summary>
        /// Does the doc > html image refactoring.
        /// </summary>
        /// <param name="dirtyLinks">A dictionary that contains the dirty links (with all trailing slashes). 
        /// Key = the original link, Value = the dirty link</param>
        public void UpdateDocToHelpImageLinks(Dictionary<string, string> dirtyLinks)
        {
            // Get all the relevant doc variables
            var relevantVariables = new Dictionary<string, string>();
            Regex variableNameFilter = new Regex(@"_C1D2HotImage_(\d)+");
            foreach (DictionaryEntry eachVar in this.mCurrentDocument.Variables)
            {
                if (variableNameFilter.IsMatch(eachVar.Key.ToString()))
                {
                    relevantVariables.Add(eachVar.Key.ToString(), eachVar.Value.ToString());
                }
            }

            // Find the dirty links in the document and replace them with clean links
            const string characterPrefix = "10";
            const char trailingChar = ';';
            var variableValuesToChange = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> eachVar in relevantVariables)
            {
                var preParts = new List<string>();
                var postParts = new List<string>();
                var varValues = new List<string>(eachVar.Value.ToString().Split(trailingChar));

                bool letsRekursE = false;

                // At most three trailing groups, each starting at the prefix value, are split off
                // into postParts. A link is recognised only when a fourth prefix is still left.
                for (int i = 0; i < 3; i++)
                {
                    if (!varValues.Contains(characterPrefix))
                    {
                        break;
                    }

                    int theLastPrefix = varValues.LastIndexOf(characterPrefix);
                    postParts.InsertRange(0, varValues.GetRange(theLastPrefix, (varValues.Count - theLastPrefix)));
                    varValues.RemoveRange(theLastPrefix, (varValues.Count - theLastPrefix));

                    if (i == 2 && varValues.Contains(characterPrefix))
                    {
                        letsRekursE = true;
                    }
                }

                if (letsRekursE)
                {
                    // The link is the run of values after the last remaining prefix. Each value is
                    // a character code, so "72;105" gives "Hi".
                    int linkStart = varValues.LastIndexOf(characterPrefix) + 1;
                    preParts.InsertRange(0, varValues.GetRange(0, linkStart));
                    StringBuilder sb = new StringBuilder();
                    for (int i = linkStart; i < varValues.Count; i++)
                    {
                        sb.Append((char)int.Parse(varValues[i]));
                    }

                    string orig = sb.ToString();
                    if (dirtyLinks.ContainsKey(orig))
                    {
                        var theLink = new StringBuilder();
                        // Finally put it all back together...
                        foreach (string s in preParts)
                        {
                            theLink.Append(s + trailingChar);
                        }

                        foreach (char c in dirtyLinks[orig])
                        {
                            // The new link is written back as character codes separated by ';'.
                            // The final ';' is trimmed below.
                            theLink.Append(((int)c).ToString() + trailingChar);
                        }

                        foreach (string s in postParts)
                        {
                            theLink.Append(s + trailingChar);
                        }

                        string newValue = theLink.ToString();
                        newValue = newValue.Substring(0, (newValue.Length - 1));
                        variableValuesToChange.Add(eachVar.Key.ToString(), newValue);
                    }
                }
            }

            // Walk through the doc update all the links
            foreach (KeyValuePair<string, string> link in variableValuesToChange)
            {
                this.mCurrentDocument.Variables[link.Key] = link.Value;
            }
        }

        /* Private Methods */

        /// <summary>
        /// Aggregates runs by appending consecutive runs that begin with the specified
        /// pattern string to the specified stringbuilder until the pattern is not found again.
        /// The first run not containing the pattern or its portion is returned.
        /// </summary>
        /// <param name="run">The current run to check for the pattern.</param>
        /// <param name="idpattern">The pattern to identify runs we should aggregate.</param>
        /// <param name="sb">The string we're instancing/growing</param>
        /// <returns>Boundary run or null if not found boundary interior.</returns>
        private Run AggregateRuns(Run run, string idpattern, StringBuilder sb)
        {
            int patternpos = 0;
            int digitPosition = -1;
            bool seenDigit = false;
            {
                string curRunText = run.Text;
                for (int ch = 0; ch < curRunText.Length; ch++)
                {
                    char chr = curRunText[ch];
                    // Once the whole pattern is matched, the run is included only if it added a
                    // matched character.
                    if (idpattern.Length - 1 < patternpos)
                    {
                        if (patternpos > 0)
                        {
                            sb.Append(run.Text);
                            return run;
                        }
                        else
                        {
                            return (Run)run.PreviousSibling;
                        }
                    }

                    if (idpattern[patternpos] == chr)
                    {
                        patternpos++;
                    }
                    else if (int.TryParse(chr.ToString(), out digitPosition))
                    {
                        seenDigit = true;
                    }
                    else if (patternpos > 0)
                    {
                        // cancel
                        patternpos = 0;
                        break;
                    }
                }
            }

            if (patternpos > 0 || seenDigit)
            {
                sb.Append(run.Text);
                if (run.NextSibling is Run)
                {
                    // Only the unmatched rest of the pattern is passed on. Example: with "ID"
                    // matched up to "I", the next run must begin with "D".
                    return AggregateRuns((Run)run.NextSibling, idpattern.Substring(patternpos), sb);
                }
                else
                {
                    return run;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Insertion at replacementindex of replacement, processing the underlying tags
        /// according to order and type.  Fiddles in the paragraph.
        /// </summary>
        /// <param name="replacementIndex">index we're replacing (tokenized string index minus one)</param>
        /// <param name="replacementString">Replacement to place in text.</param>
        /// <param name="curRunIndex">Index of the start of this replacing run.</param>
        /// <param name="theToks">Tokenized strings/tokens array.</param>
        /// <param name="usedToksIndices">A list of ints representing indices into the tags that have been used to right size runs.</param>
        /// <param name="theFont">The default font settings for this run.</param>
        /// <param name="para">The current paragraph being processed.</param>
        /// <param name="activeRun">The run we're using to determine default properties.</param>
        /// <param name="createdInLingoVersion">The version of the server that created the result.</param>
        private string ReplacementText(int replacementIndex, string replacementString, ref int curRunIndex, Dictionary<int, List<ITagToken>> theToks, ref List<int> usedToksIndices, ref Font theFont, Paragraph para, Run activeRun, int createdInLingoVersion)
        {
            // we'll never have more tokens than our translation return report suggests
            var isImbalancedFieldRepair = false;

            // the non-inline tag in case it was the balancing tag for the target
            ITagToken theContentToken = null;
            // Tokens are keyed by result id plus one, while replacementIndex is counted from zero.
            // Example: replacement 0 reads theToks[1].
            var updatesWithContent = theToks[replacementIndex + 1];
            for (var i = 0; i < updatesWithContent.Count; i++)
            {
                if (usedToksIndices.Contains(i))
                {
                    continue;
                }

                // do we have an opening or standalone tag, other than an inline node tag, that indicates nested markup that must be preserved
                var isNestedStartTag = replacementString.IndexOf(updatesWithContent[i].Content, curRunIndex) == curRunIndex && updatesWithContent[i].Type != TagType.Close
                    && updatesWithContent[i].Name != "comment" && updatesWithContent[i].Name != "field"
                    && updatesWithContent[i].Name != "bookmark" && updatesWithContent[i].Name != "footnote" && updatesWithContent[i].Name != "hiddentext";

                if (isNestedStartTag)
                {
                    // this tag will tell us the character extent of any nested content we must skip
                    isImbalancedFieldRepair = true;
                    MoveInlineTags(para, updatesWithContent[i], activeRun, updatesWithContent, true);
                    theContentToken = updatesWithContent[i];
                    curRunIndex += theContentToken.Content.Length;
                    usedToksIndices.Add(i);
                }
                else if (!usedToksIndices.Contains(i) && replacementString.IndexOf(updatesWithContent[i].Content, curRunIndex) == curRunIndex)
                {
                    if (updatesWithContent[i].Name == "comment" || updatesWithContent[i].Name == "field" || updatesWithContent[i].Name == "bookmark" || updatesWithContent[i].Name == "footnote" || updatesWithContent[i].Name == "hiddentext")
                    {
                        MoveInlineTags(para, updatesWithContent[i], activeRun, updatesWithContent, true);
                        theContentToken = updatesWithContent[i];
                        curRunIndex += theContentToken.Content.Length;
                        usedToksIndices.Add(i);
                    }
                }
            }

            if (isImbalancedFieldRepair)
            {
                // take the font of the run the tag was created from
                if (createdInLingoVersion >= 10)
                {
                    // Only results from server version 10 and later carry the run id in the tag,
                    // so the font of that run can be recovered only for them.
                    int tagRunId = int.Parse(_rid.Match(theContentToken.Content).Groups[1].Value);
                    List<Node> paraRuns = new List<Node>(para.GetChildNodes(NodeType.Run, true).ToArray())
                        .Where(run => run.ParentNode == null || run.ParentNode.NodeType != NodeType.Paragraph || run.ParentNode == para)
                        .ToList();
                    // tagRunId is counted from 1 over the paragraph's own runs, so it is shifted
                    // down by one to index paraRuns. Ids past the end are ignored and the font is
                    // left unchanged.
                    if (tagRunId - 1 < paraRuns.Count)
                    {
                        Run tagRun = paraRuns[tagRunId - 1] as Run;
                        CopyFontProps(theFont, tagRun.Font);
                    }
                }

                int ccr = curRunIndex; // interior char count socre
                ITagToken batch = null;

                // find the end atomic tag for this imbalance
                var partnerAtomicIndex = -1;
                for (var i = 0; i < updatesWithContent.Count; i++)
                {
                    if (theContentToken.IsPartnerOf(updatesWithContent[i]))
                    {
                        batch = updatesWithContent[i];
                        partnerAtomicIndex = i;
                        break;
                    }
                }

                if (batch != null)
                {
                    // ccr becomes the index where the partner tag's content first appears at or
                    // after curRunIndex.
                    ccr = replacementString.IndexOf(batch.Content, curRunIndex);
                    usedToksIndices.Add(partnerAtomicIndex);
                }

                // The text for this run is the span between the nested open tag just consumed and
                // its partner. If no partner exists, ccr still equals curRunIndex and the span is
                // empty.
                var theReplacementString = replacementString.Substring(curRunIndex, ccr - curRunIndex);
                if (batch != null)
                {
                    curRunIndex = replacementString.IndexOf(batch.Content, curRunIndex) + batch.Content.Length;
                    MoveInlineTags(para, batch, activeRun, updatesWithContent, false);
                }

                for (var i = 0; i < updatesWithContent.Count; i++)
                {
                    // cannot exceed the run of the replacement string by counting off tags ;p so we match the tag to the paragraph
                    if (
                        !WordIllegalCharacters.IsIllegalCharTag(updatesWithContent[i])
                        && (!usedToksIndices.Contains(i))
                        && (replacementString.IndexOf(updatesWithContent[i].Content, curRunIndex) == curRunIndex))
                    {
                        // could be rare, but might not be ordered the same...
                        if (updatesWithContent[i].Type == TagType.Close || updatesWithContent[i].Type == TagType.Standalone || updatesWithContent[i].Type == TagType.Atomic)
                        {
                            curRunIndex += updatesWithContent[i].Content.Length;
                            MoveInlineTags(para, updatesWithContent[i], activeRun, updatesWithContent, false);
                            usedToksIndices.Add(i);
                        }
                    }
                }

                theReplacementString = WordIllegalCharacters.XmlEncodeIllegalCharTags(theReplacementString);
                // The replacement text arrives as XML text, so it is decoded back to plain
                // characters. Illegal-character tags are XML-encoded first so that they survive
                // that decoding, and are then turned back into the characters they mark.
                return WordIllegalCharacters.UntagIllegalChars(XmlNodeCreator.FromXmlText(theReplacementString));
            }
            else
            {
                var rastrunIndex = replacementString.Length;
                for (var i = 0; i < updatesWithContent.Count; i++)
                {
                    if (WordIllegalCharacters.IsIllegalCharTag(updatesWithContent[i])
                        ||
                        (usedToksIndices.Contains(i))
                        ||
                        !(replacementString.IndexOf(updatesWithContent[i].Content, curRunIndex) > curRunIndex)
                        || !(replacementString.IndexOf(updatesWithContent[i].Content, curRunIndex) < rastrunIndex))
                    {
                        continue;
                    }

                    // the text ends at the next tag, unless it is a close tag whose open tag has not been used yet
                    if (updatesWithContent[i].Type != TagType.Close
                        || usedToksIndices.Contains(theToks[replacementIndex + 1].IndexOf(theToks[replacementIndex + 1].Where(tok => tok.IsPartnerOf(updatesWithContent[i])).First())))
                    {
                        rastrunIndex = replacementString.IndexOf(updatesWithContent[i].Content, curRunIndex);
                        break;
                    }
                }

                var theReplacementString = replacementString.Substring(curRunIndex, rastrunIndex - curRunIndex);
                curRunIndex = rastrunIndex;

                // only replace styles in run indices
                for (var i = 0; i < updatesWithContent.Count; i++)
                {
                    // cannot exceed the run of the replacement string by counting off tags ;p so we match the tag to the paragraph
                    if (
                        !WordIllegalCharacters.IsIllegalCharTag(updatesWithContent[i])
                        && (!usedToksIndices.Contains(i))
                        && (replacementString.IndexOf(updatesWithContent[i].Content, curRunIndex) == curRunIndex))
                    {
                        // could be rare, but might not be ordered the same...
                        if (updatesWithContent[i].Type == TagType.Close || updatesWithContent[i].Type == TagType.Standalone || updatesWithContent[i].Type == TagType.Atomic)
                        {
                            curRunIndex += updatesWithContent[i].Content.Length;
                            MoveInlineTags(para, updatesWithContent[i], activeRun, updatesWithContent, false);
                            usedToksIndices.Add(i);
                        }
                    }
                }

                theReplacementString = WordIllegalCharacters.XmlEncodeIllegalCharTags(theReplacementString);
                return WordIllegalCharacters.UntagIllegalChars(XmlNodeCreator.FromXmlText(theReplacementString));
            }
        }

        /// <summary>
        /// Moves the nodes represented by the tags in the order specified.  Most nodes have NodeId's set as attributes, but
        /// if not, we use their order of creation versus type.
        /// </summary>        
        /// <param name="para">The paragraph being processed.</param>
        /// <param name="curToken">The inline tag token related to the run we should have in order.</param>
        /// <param name="run">The first node of the paragraph.</param>
        /// <param name="theToks">Tokens containing inline tags.</param>
        /// <param name="atomicsFoundBeforeRun">Whether any inline tag atomics were found before the first run of this paragraph.</param>
        private void MoveInlineTags(Paragraph para, ITagToken curToken, Run run, List<ITagToken> theToks, bool atomicsFoundBeforeRun)
        {
            if (curToken.Name == "comment" && curToken.Type == TagType.Open)
            {
                // branch moving the range-start tag before the run
                var pattern = new Regex("commentPara=\"([0-9]+)\"");

                int commentId = int.Parse(pattern.Match(curToken.Content).Groups[1].Value);
                // The number in the tag is an index among the paragraph's nodes of that type, not
                // a document-wide id.
                Node openComment = para.GetChild(NodeType.CommentRangeStart, commentId, false);
                if (openComment != null)
                {
                    para.RemoveChild(openComment);
                    para.InsertBefore(openComment, run);
                }
            }
            else if (curToken.Name == "comment")
            {
                // branch moving the range-end tag after the run
                int commentId = 0;
                ITagToken partner = null;
                foreach (ITagToken sub in theToks)
                {
                    if (curToken.IsPartnerOf(sub))
                    {
                        partner = sub;
                    }
                }

                if (partner != null)
                {
                    var pattern = new Regex("commentPara=\"([0-9]+)\"");

                    commentId = int.Parse(pattern.Match(partner.Content).Groups[1].Value);
                }

                // Without a partner tag the index stays 0, so the paragraph's first comment end is
                // moved.
                Node closeComment = para.GetChild(NodeType.CommentRangeEnd, commentId, false);
                if (closeComment != null)
                {
                    para.RemoveChild(closeComment);
                    para.InsertAfter(closeComment, run);
                }
            }
            else if (curToken.Name == "bookmark" && curToken.Type == TagType.Open)
            {
                // branch moving the bookmark tag before the run
                var pattern = new Regex("bookmarkPara=\"([0-9]+)\"");

                int bkId = int.Parse(pattern.Match(curToken.Content).Groups[1].Value);
                Node openBk = para.GetChild(NodeType.BookmarkStart, bkId, false);
                if (openBk != null)
                {
                    para.RemoveChild(openBk);
                    para.InsertBefore(openBk, run);
                }
            }
            else if (curToken.Name == "bookmark")
            {
                // branch moving the close-bookmark tag after the run
                int bkId = 0;
                ITagToken partner = null;
                foreach (ITagToken sub in theToks)
                {
                    if (curToken.IsPartnerOf(sub))
                    {
                        partner = sub;
                    }
                }

                if (partner != null)
                {
                    var pattern = new Regex("bookmarkPara=\"([0-9]+)\"");

                    bkId = int.Parse(pattern.Match(partner.Content).Groups[1].Value);
                }

                Node closeBk = para.GetChild(NodeType.BookmarkEnd, bkId, false);
                if (closeBk != null)
                {
                    para.RemoveChild(closeBk);
                    para.InsertAfter(closeBk, run);
                }
            }
            else if (curToken.Name == "inline")
            {
                // The node type is read by name from the tag. [A-z] also accepts the few
                // punctuation characters that lie between 'Z' and 'a'.
                var ntypePattern = new Regex("inlineType=\"([A-z]+)\"");

                // branch moving the inline node of the given type and id after the run
                Match ntypeMatch = ntypePattern.Match(curToken.Content);
                var idPattern = new Regex("inlineId=\"([0-9]+)\"");

                int inlineId = int.Parse(idPattern.Match(curToken.Content).Groups[1].Value);
                Node inline = para.GetChild((NodeType)Enum.Parse(typeof(NodeType), ntypeMatch.Groups[1].Value), inlineId, false);
                if (inline != null && para == run.ParentNode && inline != run)
                {
                    para.RemoveChild(inline);
                    para.InsertAfter(inline, run);
                }
            }
            else if (curToken.Name == "footnote")
            {
                // find existing footnote and move it after the run
                var pattern = new Regex("footnoteId=\"([0-9]+)\"");

                int footnoteId = int.Parse(pattern.Match(curToken.Content).Groups[1].Value);
                Node footnote = para.GetChild(NodeType.Footnote, footnoteId, false);
                if (footnote != null && para.ChildNodes.Contains(run))
                {
                    para.RemoveChild(footnote);
                    // Placeholders found before the run go in front of it; otherwise they follow
                    // it.
                    if (atomicsFoundBeforeRun)
                    {
                        para.InsertBefore(footnote, run);
                    }
                    else
                    {
                        para.InsertAfter(footnote, run);
                    }
                }
            }
            else if (curToken.Name == "hiddentext")
            {
                // hiddentext output for index and so on
                var pattern = new Regex("hiddentextId=\"([0-9]+)\"");
                int hiddentextId = int.Parse(pattern.Match(curToken.Content).Groups[1].Value);
                // Hidden text is kept as a run, so the id indexes the paragraph's runs.
                Node footnote = para.GetChild(NodeType.Run, hiddentextId, false);
                if (footnote != null && para.ChildNodes.Contains(run))
                {
                    para.RemoveChild(footnote);
                    if (atomicsFoundBeforeRun)
                    {
                        para.InsertBefore(footnote, run);
                    }
                    else
                    {
                        para.InsertAfter(footnote, run);
                    }
                }
            }
            else if (curToken.Name == "field" && curToken.Type == TagType.Open)
            {
                MoveOpenFieldTag(run, para, curToken);
            }
            else if (curToken.Name == "field" && curToken.Type == TagType.Close)
            {
                // find existing close fieldchar and move it after the run
                MoveCloseFieldTag(run, para, curToken, theToks);
            }
            else
            {
                // do atomic section
                if (curToken.Type == TagType.Atomic || curToken.Type == TagType.Standalone) // ok to leave fields where they are
                {
                    // handle nested fields intact
                    if (curToken.Ctype == "field")
                    {
                        MoveOpenFieldTag(run, para, curToken);
                    }
                }
            }
        }

        private void MoveOpenFieldTag(Run run, Paragraph para, ITagToken curToken)
        {
            // the field start and the nodes following it are moved next to this run, before it
            // or after it depending on where the field stood and on the kind of tag

            // the target fieldstart to receive this run at end
            var pattern = new Regex("fieldId=\"([0-9]+)\"");

            int fieldId = int.Parse(pattern.Match(curToken.Content).Groups[1].Value);
            Node fieldChar = para.GetChild(NodeType.FieldStart, fieldId, false);
            int curFieldCharIndex = para.ChildNodes.IndexOf(fieldChar);

            // in rare instances, the run we're adding has been imbalanced in the target....
            var isStandAloneOpenTag = curToken.Type == TagType.Atomic || curToken.Type == TagType.Standalone;
            var isNonStandAloneOpenTag = !isStandAloneOpenTag;
            var movingInsertBeforeRun = false; // the field stands after the run in the paragraph
            // If the run precedes the field, each removal shifts the later nodes, so the source
            // index advances with every move.
            if (para.ChildNodes.IndexOf(run) < curFieldCharIndex)
            {
                movingInsertBeforeRun = true;
            }

            // whether to move before or after the run depends on whether we had an open tag at the start of this paragraph
            var insertBeforeRun = isStandAloneOpenTag ? curFieldCharIndex < para.ChildNodes.IndexOf(run) : true;

            bool doneMoving = false;
            Node moveThisTagAfterMe = run;

            // a field separator anywhere in the paragraph means the field nodes have to be moved
            var foundAKillerElement = false;
            foreach (Node child in para.ChildNodes)
            {
                if (child.NodeType == NodeType.FieldSeparator)
                {
                    foundAKillerElement = true;
                    break;
                }
            }

            // standalone fields in a paragraph without separators stay where they are
            if (!isNonStandAloneOpenTag && !foundAKillerElement)
            {
                doneMoving = true;
            }

            // Nodes are moved one at a time from the field start. The loop ends at the field
            // separator, or for standalone tags at the field end or when it returns to its own
            // start.
            while (!doneMoving)
            {
                // dont care what kind of node this is, just move it           
                Node curFieldChildNode = para.ChildNodes[curFieldCharIndex];
                para.RemoveChild(curFieldChildNode);

                if (para.ChildNodes.Contains(run))
                {
                    if (insertBeforeRun)
                    {
                        para.InsertBefore(curFieldChildNode, moveThisTagAfterMe);
                        if (curToken.Type == TagType.Open)
                        {
                            insertBeforeRun = false;
                        }
                        if (curToken.Type == TagType.Atomic && (
                            curFieldChildNode.NodeType == NodeType.FieldStart
                            || curFieldChildNode.NodeType == NodeType.CommentRangeStart
                            || curFieldChildNode.NodeType == NodeType.BookmarkStart))
                        {
                            // Inserting an atomic field's start, comment start or bookmark start
                            // moves the run, so the following nodes are inserted after it.
                            insertBeforeRun = false; // restart insert after, because we shifted runs going through
                        }
                    }
                    else
                    {
                        para.InsertAfter(curFieldChildNode, moveThisTagAfterMe);
                    }
                }
                else
                {
                    // If the run is no longer in this paragraph, the node is appended at its end.
                    para.AppendChild(curFieldChildNode);
                }

                if (curFieldChildNode.NodeType == NodeType.FieldSeparator)
                {
                    doneMoving = true;
                }

                // a standalone field that comes back to its own start is complete
                if (moveThisTagAfterMe.NodeType == NodeType.FieldStart || curFieldChildNode.NodeType == NodeType.FieldStart)
                {
                    int runIndex = curFieldChildNode.NodeType == NodeType.FieldStart ? para.IndexOf(curFieldChildNode) : para.IndexOf(moveThisTagAfterMe);

                    if ((curFieldCharIndex == runIndex) && (!movingInsertBeforeRun) && (isStandAloneOpenTag))
                    {
                        doneMoving = true;
                    }
                }

                moveThisTagAfterMe = curFieldChildNode;
                if (movingInsertBeforeRun)
                {
                    curFieldCharIndex++;
                }

                // a standalone field ends with its field end
                if (curFieldChildNode.NodeType == NodeType.FieldEnd && isStandAloneOpenTag)
                {
                    doneMoving = true;
                }
            }
        }

        private void MoveCloseFieldTag(Run run, Paragraph para, ITagToken curToken, List<ITagToken> theToks)
        {
            int fieldId = 0;
            ITagToken partner = null;
            foreach (ITagToken sub in theToks)
            {
                if (curToken.IsPartnerOf(sub))
                {
                    partner = sub;
                }
            }

            if (partner != null)
            {
                var pattern = new Regex("fieldId=\"([0-9]+)\"");

                fieldId = int.Parse(pattern.Match(partner.Content).Groups[1].Value);
            }

            Node closeField = para.GetChild(NodeType.FieldEnd, fieldId, false);
            if (closeField != null)
            {
                para.RemoveChild(closeField);
                para.InsertAfter(closeField, run);
            }
        }

        /// <summary>
        /// Applies filters to the text.
        /// </summary>
        /// <param name="originalRunText">Unfiltered run.</param>
        /// <returns>Filtered run.</returns>
        private string ApplyFilterForExport(string originalRunText)
        {
            string lookup = "<tab />";

            char replace = '\t';

            int pos = 0;
            int appearsAt = originalRunText.IndexOf(lookup, pos);
            while (appearsAt != -1)
            {
                originalRunText = originalRunText.Remove(appearsAt, lookup.Length);
                originalRunText = originalRunText.Insert(appearsAt, replace.ToString());
                // Searching resumes after the inserted text, so it is never scanned again.
                pos = appearsAt + replace.ToString().Length;
                appearsAt = originalRunText.IndexOf(lookup, pos);
            }

            lookup = "<softbreak />";
            // A soft break on export becomes a vertical-tab marker element, while <tab /> becomes
            // a literal tab.
            string property = "<Lingo:VT />";
            pos = 0;
            appearsAt = originalRunText.IndexOf(lookup, pos);
            while (appearsAt != -1)
            {
                originalRunText = originalRunText.Remove(appearsAt, lookup.Length);
                originalRunText = originalRunText.Insert(appearsAt, property);
                pos = appearsAt + property.Length;
                appearsAt = originalRunText.IndexOf(lookup, pos);
            }

            return originalRunText;
        }

        /// <summary>
        /// Applies the filter settings to the runs that are being modified during
        /// segmentation and returns appropriate text and tags to represent the filtered values.
        /// </summary>
        /// <param name="curNode">The run node being modified.</param>
        /// <param name="paraText">A string builder holding text of the paragraph.</param>
        /// <param name="tokens">The list of existing tokens in the paragraph.</param>
        /// <param name="lastTagInsert">was the last tag inserted a softbreak or tab</param>
        /// <param name="id">The current id of the highest id token.</param>
        /// <returns>Filtered run text.</returns>
        private string ApplySegmentationFilters(Node curNode, StringBuilder paraText, List<ITagToken> tokens, ref bool lastTagInsert, ref int id)
        {
            string fText = (curNode as Aspose.Words.Run).Text;
            StringBuilder outText = new StringBuilder();
            string tab = (mFilterSettings != null) ? mFilterSettings["tab"] : "Insert tag";
            string softBreak = (mFilterSettings != null) ? mFilterSettings["softBreak"] : "Insert tag";
            foreach (char c in fText.ToCharArray())
            {
                if (c.Equals('\t'))
                {
                    string openTag = "<tab />";
                    // Tag locations are counted with '<' and '>' escaped, which matches the
                    // escaped text the server sees. Ids are consumed even when the filter drops
                    // the tag.
                    ITagToken tagger = new TagToken((paraText.ToString() + outText.ToString()).Replace(">", "&gt;").Replace("<", "&lt;").Length, openTag, TagType.Standalone, id++);
                    // Under any other filter value, tabs and soft breaks are removed from the text
                    // without a tag.
                    if (tab == "Insert tag and create new segment" || tab == "Insert tag")
                    {
                        outText.Append(TagHelpers.AtomicMarker);
                        tokens.Add(tagger);
                        lastTagInsert = true;
                    }
                }
                else if (c.Equals('\v'))
                {
                    string openTag = "<softbreak />";
                    ITagToken tagger = new TagToken((paraText.ToString() + outText.ToString()).Replace(">", "&gt;").Replace("<", "&lt;").Length, openTag, TagType.Standalone, id++);
                    if (softBreak == "Insert tag and create new segment" || softBreak == "Insert tag")
                    {
                        outText.Append(TagHelpers.AtomicMarker);
                        tokens.Add(tagger);
                        lastTagInsert = true;
                    }
                }
                else
                {
                    outText.Append(c.ToString());
                }
            }

            return outText.ToString();
        }

        /// <summary>
        /// Determines whether we should exclude members of this D2h comment from results,
        /// and figures out where the comment ends and starts.
        /// </summary>
        /// <param name="para">The paragraph object we are processing.</param>
        /// <param name="curNode">The first node of this given loop of para.</param>
        private void SetD2hCommentExclusionFlags(Paragraph para, Node curNode)
        {
            mInsideD2hComment = true;
            Regex htmlTestRegex = new Regex("(<object.*?</object>)|(<video.*?</video>)", RegexOptions.IgnoreCase);
            StringBuilder theText = new StringBuilder();

            Paragraph currentPara = para;
            Node currentNode = curNode;
            bool foundEndOfComment = false;
            while (!foundEndOfComment)
            {
                // The comment text is gathered across sibling paragraphs until a comment range end
                // is found. Empty or non-paragraph siblings are skipped.
                for (; currentNode != null; currentNode = currentNode.NextSibling)
                {
                    if (currentNode is Aspose.Words.Run)
                    {
                        theText.Append(((Node)(currentNode as Aspose.Words.Run)).Range.Text);
                    }

                    if (currentNode is CommentRangeEnd)
                    {
                        foundEndOfComment = true;
                        break;
                    }
                }

                if (!foundEndOfComment)
                {
                    var nextSib = ((Node)currentPara).NextSibling;
                    currentPara = nextSib as Paragraph;
                    while (currentPara == null || currentPara.FirstChild == null)
                    {
                        nextSib = nextSib.NextSibling;
                        currentPara = nextSib as Paragraph;
                    }

                    currentNode = currentPara.FirstChild;
                }
            }

            string d2hComment = theText.ToString();
            // Only comments that contain object or video markup switch on the exclusion of D2H
            // comment HTML.
            if (htmlTestRegex.IsMatch(d2hComment))
            {
                mExcludingD2hCommentHtml = true;
            }
        }

        /// <summary>
        /// Special case for handling D2H comments not-to-be-translated content.
        /// Only the titles and the text parameters of the comment markup are kept
        /// for translation; the rest is hidden.
        /// </summary>
        /// <param name="results">A list of results to be sent to the web service for processing.</param>
        /// <param name="tokens">List of internal html tags of this paragraph.</param>
        /// <param name="text">Text from the paragraph.</param>
        /// <param name="runId">Run id for tagging.</param>
        /// <param name="hiddentextId">Hiddentext id for tagging.</param>
        /// <param name="id">Token id for tagging.</param>
        /// <param name="lastTagInsert">Was the last tag inserted a softbreak or tab?</param>
        /// <param name="create">Unit generator.</param>
        private void ParseExcludedD2hComment(IList<object> results, List<ITagToken> tokens, string text, ref int runId, ref int hiddentextId, ref int id, ref bool lastTagInsert, MsWordAsposeWrapper.CreateUnit create)
        {
            Dictionary<int, string> subResultStarts = new Dictionary<int, string>();

            // Outside a D2H comment the exclusion flag is cleared, but the current paragraph is
            // still parsed in excluded mode.
            if (!mInsideD2hComment)
            {
                mExcludingD2hCommentHtml = false;
            }

            // Titles
            var titleProperties = new Regex("title=\"(.*?)\"");
            // Title attribute values and "Text:" PARAM values stay translatable. Everything
            // between them is hidden.
            for (var title = titleProperties.Match(text); title.Success && !string.IsNullOrWhiteSpace(title.Groups[1].Value); title = title.NextMatch())
            {
                subResultStarts.Add(title.Groups[1].Index, title.Groups[1].Value);
            }

            // Texts
            var param = new Regex("<PARAM .*?value=\"Text:(.*?)\".*?>", RegexOptions.IgnoreCase);
            for (var p = param.Match(text); p.Success; p = p.NextMatch())
            {
                subResultStarts.Add(p.Groups[1].Index, p.Groups[1].Value);
            }

            List<int> visibleStarts = new List<int>(subResultStarts.Keys);
            visibleStarts.Sort();
            int lastEnd = 0;
            if (text.StartsWith(TagHelpers.StartMarker))
            {
                lastEnd = 1;
            }

            List<string> hiddenTextItems = new List<string>();
            int totalShift = 0;

            foreach (int start in visibleStarts)
            {
                int runShift = 0; // optioned because we're building a different string than text to examine
                int shiftedStart = start - totalShift;
                if (lastEnd != shiftedStart)
                {
                    string firstPart = lastEnd == 0 ? string.Empty : text.Substring(0, lastEnd);
                    string nextPart = text.Substring(lastEnd, shiftedStart - lastEnd);

                    // add new text with first part, replace second part with atomic
                    text = firstPart + TagHelpers.AtomicMarker + text.Substring(shiftedStart);

                    hiddenTextItems.Add(nextPart);
                    // The hidden part collapses into one atomic marker, so later tags and the next
                    // start move back by its length minus one.
                    runShift = nextPart.Length - 1;

                    // insert an atomic hiddentext tag where the hidden part was
                    ITagToken firstHiddentextTag = new TagToken(lastEnd, "<hiddentext rid=\"" + runId.ToString() + "\" hiddentextId=\"" + hiddentextId.ToString() + "\"/>", TagType.Standalone, id);
                    InsertTagTokenAndUpdateLocations(firstHiddentextTag, runShift, tokens, text);
                    id++;
                    lastTagInsert = true;
                    hiddentextId++;
                }

                lastEnd = shiftedStart + subResultStarts[start].Length;
                lastEnd -= runShift;
                totalShift += runShift;
            }

            // final portion
            if (lastEnd < text.Length)
            {
                string endPart = text.Substring(lastEnd);
                // A trailing end marker is kept outside the hidden tail so that the run's tag pair
                // stays balanced.
                if (text.EndsWith(TagHelpers.EndMarker))
                {
                    endPart = endPart.Substring(0, endPart.Length - 1);
                    text = text.Substring(0, lastEnd) + TagHelpers.AtomicMarker + TagHelpers.EndMarker;
                }
                else
                {
                    text = text.Substring(0, lastEnd) + TagHelpers.AtomicMarker;
                }

                hiddenTextItems.Add(endPart);

                ITagToken hiddenTextTag = new TagToken(lastEnd, "<hiddentext rid=\"" + runId.ToString() + "\" hiddentextId=\"" + hiddentextId.ToString() + "\"/>", TagType.Standalone, id);
                InsertTagTokenAndUpdateLocations(hiddenTextTag, 0, tokens, text);

                id++;
                lastTagInsert = true;
                hiddentextId++;
            }

            ITokenizedString firstD2hResult = new TokenizedString(text, tokens);
            if (subResultStarts.Count > 0 || hiddenTextItems.Count > 0)
            {
                // A unit left with only tags is marked excluded but keeps its result number.
                bool hiddenPlaceholder = firstD2hResult.Trim().DisplayString.Trim() == TokenizedString.Empty.DisplayString;

                // only keep and add it if it has content
                results.Add(create(firstD2hResult, "word", results.Count - mResultsPlaceholdersCount, hiddenPlaceholder, false));

                // add the hidden parts as placeholders, excluded from processing and remerged later
                foreach (string hiddenItem in hiddenTextItems)
                {
                    ITokenizedString ts = new TokenizedString(hiddenItem);
                    results.Add(create(ts, "word", -1, true, true));
                    mResultsPlaceholdersCount++;
                }
            }
            else
            {
                if (firstD2hResult.Trim().DisplayString.Trim() != TokenizedString.Empty.DisplayString)
                {
                    // only keep and add it if it has content
                    results.Add(create(firstD2hResult, "word", -1, false, true));

                    mResultsPlaceholdersCount++;
                }
            }
        }

        /// <summary>
        /// Copies formatting and style specific properties from a paragraph font to a target run font.
        /// </summary>
        /// <param name="theNewFont">The target font for replacement.</param>
        /// <param name="theFont">The source font.</param>
        private void CopyFontProps(Font theNewFont, Font theFont)
        {
            if (theNewFont.AllCaps != theFont.AllCaps)
            {
                theNewFont.AllCaps = theFont.AllCaps;
            }

            if (theNewFont.Bidi != theFont.Bidi)
            {
                theNewFont.Bidi = theFont.Bidi;
            }

            if (!theNewFont.Border.Color.Equals(theFont.Border.Color))
            {
                theNewFont.Border.Color = theFont.Border.Color;
            }

            if (theNewFont.Border.DistanceFromText != theFont.Border.DistanceFromText)
            {
                theNewFont.Border.DistanceFromText = theFont.Border.DistanceFromText;
            }

            if (theNewFont.Border.Shadow != theFont.Border.Shadow)
            {
                theNewFont.Border.Shadow = theFont.Border.Shadow;
            }

            if (theNewFont.Border.LineWidth != theFont.Border.LineWidth)
            {
                theNewFont.Border.LineWidth = theFont.Border.LineWidth;
            }

            if (theNewFont.Border.LineStyle != theFont.Border.LineStyle)
            {
                theNewFont.Border.LineStyle = theFont.Border.LineStyle;
            }

            if (theNewFont.ComplexScript != theFont.ComplexScript)
            {
                theNewFont.ComplexScript = theFont.ComplexScript;
            }

            if (theNewFont.DoubleStrikeThrough != theFont.DoubleStrikeThrough)
            {
                theNewFont.DoubleStrikeThrough = theFont.DoubleStrikeThrough;
            }

            if (theNewFont.Emboss != theFont.Emboss)
            {
                theNewFont.Emboss = theFont.Emboss;
            }

            if (theNewFont.Engrave != theFont.Engrave)
            {
                theNewFont.Engrave = theFont.Engrave;
            }

            if (theNewFont.Hidden != theFont.Hidden)
            {
                theNewFont.Hidden = theFont.Hidden;
            }

            if (theNewFont.Kerning != theFont.Kerning)
            {
                theNewFont.Kerning = theFont.Kerning;
            }

            if (theNewFont.LocaleId != theFont.LocaleId)
            {
                theNewFont.LocaleId = theFont.LocaleId;
            }

            if (theNewFont.LocaleIdBi != theFont.LocaleIdBi)
            {
                theNewFont.LocaleIdBi = theFont.LocaleIdBi;
            }

            if (theNewFont.LocaleIdFarEast != theFont.LocaleIdFarEast)
            {
                theNewFont.LocaleIdFarEast = theFont.LocaleIdFarEast;
            }

            if (theNewFont.Name != theFont.Name)
            {
                theNewFont.Name = theFont.Name;
            }

            if (theNewFont.NameOther != theFont.NameOther)
            {
                theNewFont.NameOther = theFont.NameOther;
            }

            if (theNewFont.Outline != theFont.Outline)
            {
                theNewFont.Outline = theFont.Outline;
            }

            if (theNewFont.Position != theFont.Position)
            {
                theNewFont.Position = theFont.Position;
            }

            if (theNewFont.Scaling != theFont.Scaling)
            {
                theNewFont.Scaling = theFont.Scaling;
            }

            if (!theNewFont.Shading.BackgroundPatternColor.Equals(theFont.Shading.BackgroundPatternColor))
            {
                theNewFont.Shading.BackgroundPatternColor = theFont.Shading.BackgroundPatternColor;
            }

            if (theNewFont.Shadow != theFont.Shadow)
            {
                theNewFont.Shadow = theFont.Shadow;
            }

            if (theNewFont.SmallCaps != theFont.SmallCaps)
            {
                theNewFont.SmallCaps = theFont.SmallCaps;
            }

            if (theNewFont.Spacing != theFont.Spacing)
            {
                theNewFont.Spacing = theFont.Spacing;
            }

            if (theNewFont.StrikeThrough != theFont.StrikeThrough)
            {
                theNewFont.StrikeThrough = theFont.StrikeThrough;
            }

            try
            {
                if (!theNewFont.Style.Equals(theFont.Style))
                {
                    theNewFont.Style = theFont.Style;
                }
            }
            catch
            {
                // Bug in Aspose (MVS2-2391)
            }

            if (theNewFont.TextEffect != theFont.TextEffect)
            {
                theNewFont.TextEffect = theFont.TextEffect;
            }

            if (!theNewFont.UnderlineColor.Equals(theFont.UnderlineColor))
            {
                theNewFont.UnderlineColor = theFont.UnderlineColor;
            }

            if (!theNewFont.HighlightColor.Equals(theFont.HighlightColor))
            {
                theNewFont.HighlightColor = theFont.HighlightColor;
            }

            /*New font properties 13.1*/

            if (theNewFont.Bold != theFont.Bold)
            {
                theNewFont.Bold = theFont.Bold;
            }

            if (theNewFont.BoldBi != theFont.BoldBi)
            {
                theNewFont.BoldBi = theFont.BoldBi;
            }

            if (!theNewFont.Color.Equals(theFont.Color))
            {
                theNewFont.Color = theFont.Color;
            }

            if (theNewFont.Italic != theFont.Italic)
            {
                theNewFont.Italic = theFont.Italic;
            }

            if (theNewFont.ItalicBi != theFont.ItalicBi)
            {
                theNewFont.ItalicBi = theFont.ItalicBi;
            }

            if (theNewFont.Size != theFont.Size)
            {
                theNewFont.Size = theFont.Size;
            }

            if (theNewFont.SizeBi != theFont.SizeBi)
            {
                theNewFont.SizeBi = theFont.SizeBi;
            }

            if (theNewFont.Underline != theFont.Underline)
            {
                theNewFont.Underline = theFont.Underline;
            }

            if (theNewFont.Subscript != theFont.Subscript)
            {
                theNewFont.Subscript = theFont.Subscript;
            }

            if (theNewFont.Superscript != theFont.Superscript)
            {
                theNewFont.Superscript = theFont.Superscript;
            }
        }

        /// <summary>
        /// Copies specific default properties from a font struct to a font object.
        /// </summary>
        /// <param name="theNewFont">The font that will be taking values.</param>
        /// <param name="theFont">The container of values to copy.</param>
        private void CopyFontProps(Font theNewFont, FontProperties theFont)
        {
            if (theNewFont.AllCaps != theFont.AllCaps)
            {
                theNewFont.AllCaps = theFont.AllCaps;
            }

            if (theNewFont.Bidi != theFont.Bidi)
            {
                theNewFont.Bidi = theFont.Bidi;
            }

            if (theFont.Border != null) // Aspose hates nulling values on get
            {
                if (!theNewFont.Border.Color.Equals(theFont.Border.Color))
                {
                    theNewFont.Border.Color = theFont.Border.Color;
                }

                if (theNewFont.Border.DistanceFromText != theFont.Border.DistanceFromText)
                {
                    theNewFont.Border.DistanceFromText = theFont.Border.DistanceFromText;
                }

                if (theNewFont.Border.Shadow != theFont.Border.Shadow)
                {
                    theNewFont.Border.Shadow = theFont.Border.Shadow;
                }

                if (theNewFont.Border.LineWidth != theFont.Border.LineWidth)
                {
                    theNewFont.Border.LineWidth = theFont.Border.LineWidth;
                }

                if (theNewFont.Border.LineStyle != theFont.Border.LineStyle)
                {
                    theNewFont.Border.LineStyle = theFont.Border.LineStyle;
                }
            }

            if (theNewFont.ComplexScript != theFont.ComplexScript)
            {
                theNewFont.ComplexScript = theFont.ComplexScript;
            }

            if (theNewFont.DoubleStrikeThrough != theFont.DoubleStrikeThrough)
            {
                theNewFont.DoubleStrikeThrough = theFont.DoubleStrikeThrough;
            }

            if (theNewFont.Emboss != theFont.Emboss)
            {
                theNewFont.Emboss = theFont.Emboss;
            }

            if (theNewFont.Engrave != theFont.Engrave)
            {
                theNewFont.Engrave = theFont.Engrave;
            }

            if (theNewFont.Hidden != theFont.Hidden)
            {
                theNewFont.Hidden = theFont.Hidden;
            }

            if (theNewFont.Kerning != theFont.Kerning)
            {
                theNewFont.Kerning = theFont.Kerning;
            }

            if (theNewFont.LocaleId != theFont.LocaleId)
            {
                theNewFont.LocaleId = theFont.LocaleId;
            }

            if (theNewFont.LocaleIdBi != theFont.LocaleIdBi)
            {
                theNewFont.LocaleIdBi = theFont.LocaleIdBi;
            }

            if (theNewFont.LocaleIdFarEast != theFont.LocaleIdFarEast)
            {
                theNewFont.LocaleIdFarEast = theFont.LocaleIdFarEast;
            }

            if (theNewFont.Name != theFont.Name)
            {
                theNewFont.Name = theFont.Name;
            }

            if (theNewFont.Outline != theFont.Outline)
            {
                theNewFont.Outline = theFont.Outline;
            }

            if (theNewFont.Position != theFont.Position)
            {
                theNewFont.Position = theFont.Position;
            }

            if (theNewFont.Scaling != theFont.Scaling)
            {
                theNewFont.Scaling = theFont.Scaling;
            }

            if (!theNewFont.Shading.BackgroundPatternColor.Equals(theFont.Shading.BackgroundPatternColor))
            {
                theNewFont.Shading.BackgroundPatternColor = theFont.Shading.BackgroundPatternColor;
            }

            if (theNewFont.Shadow != theFont.Shadow)
            {
                theNewFont.Shadow = theFont.Shadow;
            }

            if (theNewFont.SmallCaps != theFont.SmallCaps)
            {
                theNewFont.SmallCaps = theFont.SmallCaps;
            }

            if (theNewFont.Spacing != theFont.Spacing)
            {
                theNewFont.Spacing = theFont.Spacing;
            }

            if (theNewFont.StrikeThrough != theFont.StrikeThrough)
            {
                theNewFont.StrikeThrough = theFont.StrikeThrough;
            }

            try
            {
                if (!theNewFont.Style.Equals(theFont.Style))
                {
                    theNewFont.Style = theFont.Style;
                }
            }
            catch
            {
                // Bug in Aspose (MVS2-2391)
            }

            if (theNewFont.TextEffect != theFont.TextEffect)
            {
                theNewFont.TextEffect = theFont.TextEffect;
            }

            if (!theNewFont.UnderlineColor.Equals(theFont.UnderlineColor))
            {
                theNewFont.UnderlineColor = theFont.UnderlineColor;
            }

            if (!theNewFont.HighlightColor.Equals(theFont.HighlightColor))
            {
                theNewFont.HighlightColor = theFont.HighlightColor;
            }

            /*New font properties in 13.1*/

            if (theNewFont.Bold != theFont.Bold)
            {
                theNewFont.Bold = theFont.Bold;
            }

            if (theNewFont.BoldBi != theFont.BoldBi)
            {
                theNewFont.BoldBi = theFont.BoldBi;
            }

            if (!theNewFont.Color.Equals(theFont.Color))
            {
                theNewFont.Color = theFont.Color;
            }

            if (theNewFont.Italic != theFont.Italic)
            {
                theNewFont.Italic = theFont.Italic;
            }

            if (theNewFont.ItalicBi != theFont.ItalicBi)
            {
                theNewFont.ItalicBi = theFont.ItalicBi;
            }

            if (theNewFont.Size != theFont.Size)
            {
                theNewFont.Size = theFont.Size;
            }

            if (theNewFont.SizeBi != theFont.SizeBi)
            {
                theNewFont.SizeBi = theFont.SizeBi;
            }

            if (theNewFont.Underline != theFont.Underline)
            {
                theNewFont.Underline = theFont.Underline;
            }

            if (theNewFont.Subscript != theFont.Subscript)
            {
                theNewFont.Subscript = theFont.Subscript;
            }

            if (theNewFont.Superscript != theFont.Superscript)
            {
                theNewFont.Superscript = theFont.Superscript;
            }
        }

        /// <summary>
        /// Determines whether two fonts are the same by testing equality of all relevant properties.
        /// </summary>
        /// <param name="firstFont">The first font.</param>
        /// <param name="secondFont">The second font.</param>
        /// <returns>Whether the fonts are equal.</returns>
        private bool AreFontsSame(Aspose.Words.Font firstFont, Aspose.Words.Font secondFont)
        {
            if (firstFont.AllCaps == secondFont.AllCaps)
            {
                if (firstFont.Bidi == secondFont.Bidi)
                {
                    if (firstFont.BoldBi == secondFont.BoldBi)
                    {
                        if (firstFont.Border.Equals(secondFont.Border))
                        {
                            if (firstFont.Color.Equals(secondFont.Color))
                            {
                                if (firstFont.ComplexScript == secondFont.ComplexScript)
                                {
                                    if (firstFont.DoubleStrikeThrough == secondFont.DoubleStrikeThrough
                                        && firstFont.Emboss == secondFont.Emboss
                                        && firstFont.Engrave == secondFont.Engrave
                                        && firstFont.Hidden == secondFont.Hidden)
                                    {
                                        if (firstFont.HighlightColor.Equals(secondFont.HighlightColor))
                                        {
                                            if (firstFont.Italic == secondFont.Italic)
                                            {
                                                if (firstFont.ItalicBi == secondFont.ItalicBi)
                                                {
                                                    if (firstFont.Kerning == secondFont.Kerning)
                                                    {
                                                        if (firstFont.LocaleId == secondFont.LocaleId)
                                                        {
                                                            if (firstFont.LocaleIdBi == secondFont.LocaleIdBi)
                                                            {
                                                                if (firstFont.LocaleIdFarEast == secondFont.LocaleIdFarEast)
                                                                {
                                                                    // All font names are compared, since MS Word switches
                                                                    // them around between otherwise identical runs
                                                                    if (firstFont.Name.Equals(secondFont.Name)
                                                                       && firstFont.NameAscii.Equals(secondFont.NameAscii)
                                                                       && firstFont.NameBi.Equals(secondFont.NameBi)
                                                                       && firstFont.NameFarEast.Equals(secondFont.NameFarEast)
                                                                       && firstFont.NameOther.Equals(secondFont.NameOther))
                                                                    {
                                                                        if (firstFont.NoProofing == secondFont.NoProofing)
                                                                        {
                                                                            if (firstFont.Outline == secondFont.Outline)
                                                                            {
                                                                                if (firstFont.Position == secondFont.Position)
                                                                                {
                                                                                    if (firstFont.Scaling == secondFont.Scaling)
                                                                                    {
                                                                                        if (firstFont.Shading.Equals(secondFont.Shading))
                                                                                        {
                                                                                            if (firstFont.Shadow == secondFont.Shadow)
                                                                                            {
                                                                                                if (firstFont.Size == secondFont.Size)
                                                                                                {
                                                                                                    if (firstFont.SizeBi == secondFont.SizeBi)
                                                                                                    {
                                                                                                        if (firstFont.SmallCaps == secondFont.SmallCaps)
                                                                                                        {
                                                                                                            if (firstFont.Spacing == secondFont.Spacing)
                                                                                                            {
                                                                                                                if (firstFont.StrikeThrough == secondFont.StrikeThrough)
                                                                                                                {
                                                                                                                    if (firstFont.Style.Equals(secondFont.Style))
                                                                                                                    {
                                                                                                                        if (firstFont.StyleIdentifier.Equals(secondFont.StyleIdentifier)
                                                                                                                           && firstFont.StyleName.Equals(secondFont.StyleName)
                                                                                                                           && firstFont.Subscript == secondFont.Subscript
                                                                                                                           && firstFont.Superscript == secondFont.Superscript)
                                                                                                                        {
                                                                                                                            if (firstFont.TextEffect.Equals(secondFont.TextEffect))
                                                                                                                            {
                                                                                                                                if (firstFont.Underline.Equals(secondFont.Underline))
                                                                                                                                {
                                                                                                                                    if (firstFont.UnderlineColor.Equals(secondFont.UnderlineColor))
                                                                                                                                    {
                                                                                                                                        return true;
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        public Dictionary<int, string> GetEquations(IUrl doc)
        {
            Dictionary<int, string> theEqs = new Dictionary<int, string>();

            List<KeyValuePair<int, string>> theEquationEntries;
            List<Aspose.Words.Math.OfficeMath> theMaths;
            Aspose.Words.Saving.HtmlSaveOptions mathMlSaveOpts;
            try
            {
                Document theAsposeDoc = new Document(doc.ToFileSystemPath());
                theEquationEntries = GetEquationEntries(theAsposeDoc);
                // Only top-level equations are listed; nested OfficeMath nodes are part of their
                // parent.
                theMaths = ((Node)theAsposeDoc).GetChildNodes(NodeType.OfficeMath, true).Cast<Aspose.Words.Math.OfficeMath>().Where(math => !(((Node)math).ParentNode is Aspose.Words.Math.OfficeMath)).ToList();
            }
            catch (Exception e)
            {
                this.ExecContext?.LogStandard(string.Format(S.Get(14, "WARNING: The document's equations could not be read, so they will be imported as images. ({0})"), e.Message));
                return theEqs;
            }

            mathMlSaveOpts = new Aspose.Words.Saving.HtmlSaveOptions(SaveFormat.Html)
            {
                OfficeMathOutputMode = Aspose.Words.Saving.HtmlOfficeMathOutputMode.MathML,
            };

            // Each document equation is matched at most once, so identical equation texts pair up
            // in document order.
            bool[] mathIsUsed = new bool[theMaths.Count];
            int missedEquatons = 0;
            for (int i = 0; i < theEquationEntries.Count; i++)
            {
                // This progress message shows the number of the equation being converted, counted
                // from 1.
                this.ExecContext?.LogStandard(string.Format(S.Get(12, "{0} equations converting to MathML..."), (i + 1)));
                int index = FindEquation(theMaths, mathIsUsed, theEquationEntries[i].Value);
                if (index < 0)
                {
                    missedEquatons++;
                    continue;
                }

                mathIsUsed[index] = true;

                string mathML = null;
                string saveError = null;
                try
                {
                    mathML = XmlKit.MathMLHelpers.Extract(theMaths[index].ToString(mathMlSaveOpts));
                }
                catch (Exception ex)
                {
                    saveError = ex.Message;
                }

                if (mathML != null)
                {
                    theEqs[theEquationEntries[i].Key] = mathML;
                }
                else
                {
                    this.ExecContext?.LogStandard(string.IsNullOrEmpty(saveError) ? S.Get(13, "WARNING: Failed to convert equation to MathML.") : string.Format(S.Get(15, "WARNING: Failed to convert equation to MathML. ({0})"), saveError));
                }
            }

            if (missedEquatons > 0)
            {
                this.ExecContext?.LogStandard(string.Format(S.Get(11, "WARNING: {0} of the document's equations could not be matched to its XML and will be imported as images."), missedEquatons));
            }

            return theEqs;
        }

        private static List<KeyValuePair<int, string>> GetEquationEntries(Document document)
        {
            var entries = new List<KeyValuePair<int, string>>();

            using (
                System.IO.MemoryStream stream =
                    new System.IO.MemoryStream())
            {
                // The document is saved to WordML in memory because the equation XML is read from
                // the shape attributes in that format.
                document.Save(stream, SaveFormat.WordML);

                stream.Position = 0;

                System.Xml.XmlDocument xmlOrin = new System.Xml.XmlDocument();
                xmlOrin.Load(stream);

                foreach (System.Xml.XmlElement eq in xmlOrin.GetElementsByTagName("v:shape"))
                {
                    string eqXml = eq.GetAttribute("equationxml");

                    if (!string.IsNullOrEmpty(eqXml))
                    {
                        System.Xml.XmlDocument eqXmlDoc = new System.Xml.XmlDocument();
                        eqXmlDoc.LoadXml(eqXml);

                        System.Xml.XmlNode mathEle = XmlNodeWrapper.LookupDecendant(eqXmlDoc.DocumentElement, "m:oMathPara")
                            ?? XmlNodeWrapper.LookupDecendant(eqXmlDoc.DocumentElement, "m:oMath");
                        if (mathEle != null)
                        {
                            // Equations are keyed by the hash of their math XML and matched to the
                            // document by their text.
                            entries.Add(new KeyValuePair<int, string>(mathEle.OuterXml.GetHashCode(), mathEle.InnerText));
                        }
                    }
                }
            }

            return entries;
        }

        private static int FindEquation(List<Aspose.Words.Math.OfficeMath> maths, bool[] used, string wordMLText)
        {
            // MS Word may store the UTF-8 bytes of the equation text decoded as CP1252,
            // so the text is also compared after repairing that decoding
            string foundXmlText = RepairMisdecodedUtf8(wordMLText);

            for (int i = 0; i < maths.Count; i++)
            {
                if (!used[i])
                {
                    string weirdMathText = maths[i].GetText();
                    if (weirdMathText == wordMLText || weirdMathText == foundXmlText)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        private static string RepairMisdecodedUtf8(string text)
        {
            try
            {
                // Exception fallbacks make any unmappable character throw, so partial repairs are
                // not returned.
                Encoding winEncoding = Encoding.GetEncoding(1252, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
                Encoding utf8Encoding = new UTF8Encoding(false, true);
                return utf8Encoding.GetString(winEncoding.GetBytes(text));
            }
            catch (Exception)
            {
            }

            return null;
        }

        public List<string> GetTableStyles(IUrl url)
        {
            List<string> result = new List<string>();
            // The table style identifiers are listed in document order from a newly loaded copy.
            Document thsDoc = new Document(url.ToFileSystemPath());
            foreach (Table t in thsDoc.GetChildNodes(NodeType.Table, true))
            {
                result.Add(t.StyleIdentifier.ToString());
            }

            return result;
        }

        /// <summary>
        /// A container for various font formatting properties.
        /// </summary>
        /// <remarks>
        /// Font has no public constructor, so it cannot be cloned or copied; this class
        /// keeps a copy of the font properties instead.
        /// </remarks>
        private class FontProperties
        {
            /// <summary>
            /// Whether the text is formatted as all capital letters.
            /// </summary>
            public bool AllCaps;

            /// <summary>
            /// Whether the text is right-to-left.
            /// </summary>
            public bool Bidi;

            /// <summary>
            /// Whether the text is bold.
            /// </summary>
            public bool Bold;

            /// <summary>
            /// Returns or sets a value that indicates whether the complex script run is bold.
            /// </summary>
            public bool BoldBi;

            /// <summary>
            /// Gets a <see cref="Border"/> object that represents the line around the specified text.
            /// </summary>
            public Border Border;

            /// <summary>
            /// Gets the color of font formatting.
            /// </summary>
            public Color Color;

            /// <summary>
            /// Indicates whether the text is formatted as complex script text by using double-byte characters.
            /// </summary>
            public bool ComplexScript;

            /// <summary>
            /// Gets or sets a value indicating whether the font has double strikethrough formatting.
            /// </summary>
            public bool DoubleStrikeThrough;

            /// <summary>
            /// Gets or sets a value indicating whether the characters have embossed formatting.
            /// </summary>
            public bool Emboss;

            /// <summary>
            /// Gets or sets a value indicating whether the characters have engraved formatting.
            /// </summary>
            public bool Engrave;

            /// <summary>
            /// Gets or sets a value indicating whether the specified text is formatted as hidden text.
            /// </summary>
            public bool Hidden;

            /// <summary>
            /// Gets or sets color a portion of text is highlighted with.
            /// </summary>
            public Color HighlightColor;

            /// <summary>
            /// Indicates whether the specified text is formatted as italic.
            /// </summary>
            public bool Italic;

            /// <summary>
            /// Gets or sets a value that indicates whether the complex script portions of the text
            /// of a specified run are formatted as italic.
            /// </summary>
            public bool ItalicBi;

            /// <summary>
            /// Gets or sets the minimum font size, in points, at which kerning begins for a specific font.
            /// </summary>
            public double Kerning;

            /// <summary>
            /// Gets or sets the language identifier for given text run.
            /// </summary>
            public int LocaleId;

            /// <summary>
            /// Gets or sets the language identifier for complex script text.
            /// </summary>
            public int LocaleIdBi;

            /// <summary>
            /// Gets or sets the language identifier for Far East text.
            /// </summary>
            public int LocaleIdFarEast;

            /// <summary>
            /// Gets or sets the name of a font used for standard, nonEast Asian characters in the text.
            /// </summary>
            public string Name;

            /// <summary>
            /// Gets or sets a string representing the name of the font used for ASCII text.
            /// </summary>
            public string NameAscii;

            /// <summary>
            /// Gets or sets the name of a font used for complex script characters in the text.
            /// </summary>
            public string NameBi;

            /// <summary>
            /// Gets or sets the name of a font used for East Asian characters in the text.
            /// </summary>
            public string NameFarEast;

            /// <summary>
            /// Gets or sets the name of a font used for characters in the text that are neither
            /// Far East nor ASCII.
            /// </summary>
            public string NameOther;

            /// <summary>
            /// Returns or sets whether spelling and grammar errors are hidden for the specified text.
            /// </summary>
            public bool NoProofing;

            /// <summary>
            /// Gets or sets a value indicating whether the specified text has outline formatting.
            /// </summary>
            public bool Outline;

            /// <summary>
            /// Gets or sets the amount, in points, by which to raise or lower text.
            /// </summary>
            public double Position;

            /// <summary>
            /// Gets or sets the character scaling width, as a percentage of the normal width.
            /// </summary>
            public int Scaling;

            /// <summary>
            /// Gets a <see cref="Shading"/> object that represents the shading of the specified text.
            /// </summary>
            public Shading Shading;

            /// <summary>
            /// Gets or sets a value indicating whether the specified text has shadow formatting.
            /// </summary>
            public bool Shadow;

            /// <summary>
            /// Gets or sets, in points, the font size of the specified text.
            /// </summary>
            public double Size;

            /// <summary>
            /// Gets or sets the size (in points) of the complex script text of the specified run.
            /// </summary>
            public double SizeBi;

            /// <summary>
            /// Gets or sets a value indicating whether the font has small capital letter formatting.
            /// </summary>
            public bool SmallCaps;

            /// <summary>
            /// Gets or sets a number that represents the amount by which the text is expanded or condensed.
            /// </summary>
            public double Spacing;

            /// <summary>
            /// Gets or sets a value indicating whether a single line is drawn through the center
            /// of the specified text.
            /// </summary>
            public bool StrikeThrough;

            /// <summary>
            /// Gets or sets a style object to apply to a run of text.
            /// </summary>
            public Style Style;

            /// <summary>
            /// Returns one value from the StyleIdentifier enumeration, depending on what style is being applied.
            /// </summary>
            public StyleIdentifier StyleIdentifier;

            /// <summary>
            /// Gets or sets the name of the character style applied.
            /// </summary>
            public string StyleName;

            /// <summary>
            /// Gets or sets a value indicating whether the font is formatted as subscript or is a
            /// subscripted part of the text.
            /// </summary>
            public bool Subscript;

            /// <summary>
            /// Gets or sets a value indicating whether the font is formatted as superscript or is a
            /// superscripted part of the text.
            /// </summary>
            public bool Superscript;

            /// <summary>
            /// Gets or sets the animated text effect. Not represented.
            /// </summary>
            public TextEffect TextEffect;

            /// <summary>
            /// Gets or sets the formatting applied to the underline of this font.
            /// </summary>
            public Underline Underline;

            /// <summary>
            /// Returns or sets the color of text underline.
            /// </summary>
            public Color UnderlineColor;
            /// <summary>
            /// Initializes a new instance of the FontProperties class.
            /// </summary>
            /// <param name="asposeFont">The font to harvest properties from.</param>
            public FontProperties(Font asposeFont)
            {
                AllCaps = asposeFont.AllCaps;
                Bidi = asposeFont.Bidi;
                Bold = asposeFont.Bold;
                BoldBi = asposeFont.BoldBi;
                Color = asposeFont.Color;
                ComplexScript = asposeFont.ComplexScript;
                DoubleStrikeThrough = asposeFont.DoubleStrikeThrough;
                Emboss = asposeFont.Emboss;
                Engrave = asposeFont.Engrave;
                Hidden = asposeFont.Hidden;
                HighlightColor = asposeFont.HighlightColor;
                Italic = asposeFont.Italic;
                ItalicBi = asposeFont.ItalicBi;
                Kerning = asposeFont.Kerning;
                LocaleId = asposeFont.LocaleId;
                LocaleIdBi = asposeFont.LocaleIdBi;
                LocaleIdFarEast = asposeFont.LocaleIdFarEast;
                Name = asposeFont.Name;
                NameAscii = asposeFont.NameAscii;
                NameBi = asposeFont.NameBi;
                NameFarEast = asposeFont.NameFarEast;
                NameOther = asposeFont.NameOther;
                NoProofing = asposeFont.NoProofing;
                Outline = asposeFont.Outline;
                Position = asposeFont.Position;
                Scaling = asposeFont.Scaling;
                Shading = asposeFont.Shading;
                Shadow = asposeFont.Shadow;
                Size = asposeFont.Size;
                SizeBi = asposeFont.SizeBi;
                SmallCaps = asposeFont.SmallCaps;
                Spacing = asposeFont.Spacing;
                StrikeThrough = asposeFont.StrikeThrough;
                Style = asposeFont.Style;
                StyleIdentifier = asposeFont.StyleIdentifier;
                StyleName = asposeFont.StyleName;
                Subscript = asposeFont.Subscript;
                Superscript = asposeFont.Superscript;
                TextEffect = asposeFont.TextEffect;
                Underline = asposeFont.Underline;
                UnderlineColor = asposeFont.UnderlineColor;
            }
        }

        // Delegate method to generate CreateUnit
        public delegate Object CreateUnit(ITokenizedString ts, string type, int resultsCount, bool excluded, bool hiddenPlaceholder);
    }
}
