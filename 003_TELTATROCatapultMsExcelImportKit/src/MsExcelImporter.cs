/*
 * Converts Excel workbooks saved as SpreadsheetML XML into project topics or snippets, table
 * stylesheets, images, equation snippets and table-of-contents files. ImportAsync works in three
 * phases. First it scans every workbook's Worksheet elements and reserves an output URL for each
 * sheet in AnticipatedTocUrls. Then, for each workbook, it writes stylesheets, charts and
 * equations and runs XSLT transforms that get this importer and a CommonTableFunctions instance as
 * extension objects under urn:importer and urn:common. Process handles a Styles or Worksheet node
 * passed to it as an XPath iterator, and CommonTableFunctions holds the per-workbook row, column,
 * merge and style tallies. Last, the TOCs are merged or a snippet TOC is built, and style files
 * that no generated file references are deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.MsExcelKit;
using TELTATRO.XmlKit;
using System.Text.RegularExpressions;
using TELTATRO.CatapultProjectKit;
using TELTATRO.XmlTableStyleKit;
using System.Diagnostics;
using System.Web;
using System.Threading.Tasks;
using System.Globalization;
using System.Drawing;

namespace TELTATRO.CatapultMsExcelImportKit
{
  /// <summary>
  /// Most importer members describe the workbook, sheet or chunk being handled at that moment.
  /// CurrentTopicUrl, CurrentStyleUrl, CurrentInputPath, MaxRows, MaxCols and the header positions
  /// are overwritten as ImportAsync and Process move on, so anything read during a transform
  /// reflects the current sheet.
  /// </summary>
  public class MsExcelImporter : ImporterBase
  {
    #region Properties
    /// <summary>
    /// Holds the temporary TOC files produced by the Workbook transform; CleanUp deletes each one.
    /// </summary>
    public UrlList CleanupFiles { get; set; } = new UrlList();
    /// <summary>
    /// Holds the same temporary TOC files in workbook order. In topic mode the first becomes the
    /// base document and the TocEntry children of the others are appended to it.
    /// </summary>
    public UrlList GeneratedTOCs { get; set; } = new UrlList();

    public CatapultImportFile ImportDocument { get; set; }
    public IUrl CurrentTopicUrl { get; set; }
    public string CurrentTopicPath => CurrentTopicUrl?.ToFileSystemPath();
    public IUrl CurrentStyleUrl { get; set; }
    public bool NewProjectImport { get; set; }

    /// <summary>
    /// Fixed at true, so the TOC-writing branches depend only on their other conditions.
    /// </summary>
    public bool GenerateTOC => true;
    /// <summary>
    /// Captures the text between ".TableStyle-" and "Body", including the '-' or '.' just before
    /// Body. For example, the selector ".TableStyle-Grid-Body1" yields tableName "Grid-".
    /// </summary>
    private static Regex mNameScraper = new Regex(@"\.TableStyle-(?<tableName>[a-zA-Z0-9`\-^\\() _]+?(\-|\.))Body.*");
    /// <summary>
    /// Holds the input workbook's file name when each workbook gets its own folder, and is empty
    /// otherwise. Process adds the extra folder level only when this is not empty.
    /// </summary>
    public string WorkbookSubFolder => (ImportDocument as CatapultImportExcelFile).SaveWorkbookToFolder ? new Url(CurrentInputPath).GetFileName() : String.Empty;
    private List<string> mAllStyles = new List<string>();
    /// <summary>
    /// Maps a sheet name, taken from the Tag that GenerateTableStyles sets to the table's owner
    /// sheet, to the table-style file moved into the project. Process looks it up by
    /// CurrentWorksheet.
    /// </summary>
    private Dictionary<string, IUrl> mTableCssRef = new Dictionary<string, IUrl>();

    private CommonTableFunctions mCommonFunctions;
    public IUrl CurrentInputFileOrigin { get; set; }

    /// <summary>
    /// Needs both CurrentStyleUrl and CurrentTopicUrl to be set. Unlike
    /// CurrentTopicStyleRelativePath, it has no null check.
    /// </summary>
    public string CurrentTableStyleLink => CurrentStyleUrl.ToRelative(CurrentTopicUrl.ToBaseUrl()).ToString();
    #endregion


    #region Accessors
    #region MetaVersionRegex
    protected static Regex MetaVersionRegex = new Regex(@"\/\*<meta (sourceDocument=""(?<sourceDocument>[a-zA-Z]:[\\a-zA-Z0-9\. \-]+)"" ){0,1}(Version=""(?<version>[0-9]*)""){0,1} \/>\*\/");
    #endregion

    #region CurrentDoc
    /// <summary>
    /// Replaced by Process for each node it receives and shared with CommonTableFunctions.
    /// GetAttachedItems and the node-building helpers create their elements in it.
    /// </summary>
    protected XmlDocument CurrentDoc { get; set; }
    #endregion

    #region CurrentImportName
    /// <summary>
    /// Used as the folder name under the snippet, content and images folders, and as the name of
    /// the TOC and CSS files.
    /// </summary>
    public string CurrentImportName => ImportDocument.SourceUrl.GetFileName();

    public string CurrentTopicStyleRelativePath => CurrentStyleUrl == null ? string.Empty : CurrentStyleUrl.ToRelative(CurrentTopicUrl.ToBaseUrl()).ToString();
    #endregion

    /// <summary>
    /// The file-system path of the origin workbook (the Tag of the source URL), set by ImportAsync
    /// before each workbook is processed. It names the generated stylesheet, fills meta comments
    /// and keys the attachment lookup.
    /// </summary>
    public string CurrentInputPath { get; set; } = string.Empty;

    /// <summary>
    /// "topic" gives htm and any other import type gives flsnp. SaveWorksheetsAsSnippets makes the
    /// inverse test, so the two always agree.
    /// </summary>
    public string WorksheetExtension => (ImportDocument as CatapultImportExcelFile).WorksheetImportType == "topic" ? "htm" : "flsnp";

    public bool SaveWorksheetsAsSnippets => (ImportDocument as CatapultImportExcelFile).WorksheetImportType != "topic";

    public bool IncludeWorksheetTitlesAsHeadings => (ImportDocument as CatapultImportExcelFile).IncludeWorksheetTitlesAsHeadings;

    /// <summary>
    /// Set by Process for each Worksheet, from ExpandedRowCount and ExpandedColumnCount or, when
    /// those are absent, by counting the Row and Column elements.
    /// </summary>
    public int MaxRows { get; set; }
    public int MaxCols { get; set; }
    /// <summary>
    /// Set before each chunk's transform. It is false when row limiting is on and rows remain
    /// beyond this chunk.
    /// </summary>
    public bool IsLastChunkOrNoChunk { get; set; } = true;

    /// <summary>
    /// Both are 1-based positions of Row elements within the sheet's Table, or -1 when no such row
    /// was found (see CalculateRowPosition).
    /// </summary>
    public int HeaderPosition { get; set; }
    public int PostHeaderPosition { get; set; }
    public int HeaderRow
    {
      get
      {
        // Walks 0-based indexes and skips those whose 1-based row number an exclusion filter
        // removes. It takes the first index whose entry in the column-hidden queue at that
        // position is not hidden, or the first one at all when hidden rows and columns are
        // imported. HiddenColumn reports false beyond the queue's end. When no index qualifies,
        // the result stays 0; when rows 1 and 2 are excluded, it is 2.
        var index = 0;
        for (var rowIdx = 0; rowIdx < MaxRows; rowIdx++)
        {
          if (ExcludeRow(mCommonFunctions.CurrentWorksheet, rowIdx + 1))
          {
          }
          else
          {
            if (mCommonFunctions.ImportHiddenRowsColumns || !mCommonFunctions.HiddenColumn(rowIdx))
            {
              index = rowIdx;
              break;
            }
          }
        }
        return index;
      }
    }
    #endregion


    #region Methods
    #region Common Methods
    /// <summary>
    /// Holds the state of one workbook. ImportAsync creates a fresh instance for each workbook,
    /// carrying over only the import settings and AnticipatedTocUrls, so rows, columns, merges and
    /// style data start empty for each workbook.
    /// </summary>
    public class CommonTableFunctions
    {
      public XmlDocument CurrentDoc { get; set; }
      public bool PersistFirstRowAsHeader { get; set; }
      public bool ImportHiddenRowsColumns { get; set; }
      public bool PreserveSourceStyles { get; set; }
      public bool LimitRows { get; set; }
      public int LimitRowsCount { get; set; }
      /// <summary>
      /// Maps a row index to its visibility and registers each row once per sheet. Process clears
      /// it after each sheet, and its Count decides how many chunks the sheet is split into.
      /// </summary>
      public Dictionary<int, bool> UniqueRows { get => mUniqueRows; }

      public string CurrentTopicTitle { get; set; } = String.Empty;
      public string CurrentTableName { get; set; } = String.Empty;
      public string CurrentWorkbook { get; set; }
      /// <summary>
      /// Maps workbook file name to sanitized sheet name to project-relative URL. It is filled in
      /// the first pass of ImportAsync so that TocLink can resolve a sheet before that sheet's file
      /// is written.
      /// </summary>
      public Dictionary<string, Dictionary<string, IUrl>> AnticipatedTocUrls { get; } = new Dictionary<string, Dictionary<string, IUrl>>();
      public Stack<int> RowTallyStack { get => mRowTallyStack; }
      public int GeneratedCellCount { get { return mCellTallyStack.Count; } }
      public int GeneratedRowCount { get { return mRowTallyStack.Count; } }
      public int GeneratedColumnCount { get { return mColumnTallyStack.Count; } }

      public bool ImportTableStyles { get; set; }

      public string CurrentWorksheet { get; set; }
      public string CurrentTableStyle { get; set; }
      public bool HasTableStyle { get; set; }

      #region SnippetDirectory
      public string SnippetDirectory { get; set; }
      #endregion

      public bool KeepSourceLinks { get; set; }

      /// <summary>
      /// Gets one entry per PushCell; only its count is used.
      /// </summary>
      private Stack<int> mCellTallyStack = new Stack<int>();
      /// <summary>
      /// Holds the row indexes pushed in the current chunk; Process clears it after each chunk.
      /// </summary>
      private Stack<int> mRowTallyStack = new Stack<int>();
      /// <summary>
      /// A queue despite the name, so HiddenColumn's index follows the order in which columns were
      /// pushed.
      /// </summary>
      private Queue<bool> mColumnTallyStack = new Queue<bool>();
      private Dictionary<int, bool> mUniqueRows = new Dictionary<int, bool>();

      #region Formats
      /// <summary>
      /// Maps sheet to row to column to the Excel number-format string, as read by the workbook
      /// wrapper. Format indexes it with the row and column it is given.
      /// </summary>
      public Dictionary<string, Dictionary<int, Dictionary<int, string>>> Formats { get; set; }
      #endregion

      #region RowsToSkip
      /// <summary>
      /// Set by Process before each chunk to the number of rows already registered, less the
      /// persisted header passes. SkipRow counts it down.
      /// </summary>
      public int RowsToSkip { get; set; }
      #endregion

      public XPathNodeIterator Nodes(int num)
      {
        // Builds a p element with num empty span children and returns an iterator over the spans.
        // This gives num items to iterate over; zero or a negative count gives an empty iterator.
        var results = CurrentDoc.CreateElement("p");
        for (var updx = 0; updx < num; updx++)
        {
          results.AppendChild(CurrentDoc.CreateElement("span"));
        }
        return results.CreateNavigator().Select("child::span");
      }

      public string Sanify(string path)
      {
        // Replaces each of these characters with '_'; for example, "Q1 & Q2?" becomes "Q1 _ Q2_".
        // ImportAsync and Process both sanitize sheet names here, so their AnticipatedTocUrls keys
        // match. A null path throws at Clone.
        var searchPattern = "?*\"<>|%#^$&@";
        var sanifiedPath = path.Clone().ToString(); ;
        foreach(var sanifyChar in searchPattern)
        {
          sanifiedPath = sanifiedPath.Replace(sanifyChar, '_');
        }
        return sanifiedPath;
      }

      /// <summary>
      /// Maps workbook to selector to attribute name to value. RegisterStyleAttribute and InitStyle
      /// fill it and InlineStyleAttribute reads it, each keyed by CurrentWorkbook.
      /// </summary>
      private Dictionary<string, Dictionary<string, Dictionary<string, string>>> mStyleInfo = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();

      /// <summary>
      /// Receives each chunk's topic URL, relative to ContentFolder/x, from Process; PopWorksheets
      /// drains it.
      /// </summary>
      private Queue<Url> mWorksheetStack = new Queue<Url>();

      /// <summary>
      /// Each rectangle stores row as X, column as Y, rowspan as Width and colspan as Height. The
      /// list is not cleared, so it lasts for the whole workbook.
      /// </summary>
      private List<Rectangle> mMergedRegions = new List<Rectangle>();

      public void PushWorksheet(IUrl ws) { mWorksheetStack.Enqueue((Url)ws); }

      public string GetSnippetTitle(string listUrl, string snipRelPath)
      {
        // Resolves snipRelPath against the folder of listUrl and loads that file as XML. The title
        // is the text of the first /html/body/h1, or the file name when there is none. A missing
        // or malformed file throws.
        var absSnipUrl =  new Url(new Url(listUrl).ToBaseUrl().AddFile(snipRelPath).ToFileSystemPath());
        var title = absSnipUrl.GetFileName();
        var doc = new XmlDocument();
        doc.Load(absSnipUrl.ToFileSystemPath());
        var results = doc.SelectNodes("/html/body/h1");
        if (results.Count > 0)
        {
          title = results.Item(0).InnerText;
        }
        return title;
      }

      public XPathNodeIterator PopWorksheets()
      {
        // Drains the queue into span text nodes, so a second call returns an empty iterator until
        // more worksheets are pushed.
        var results = CurrentDoc.CreateElement("p");
        while (mWorksheetStack.Count > 0)
        {
          var url = mWorksheetStack.Dequeue();
          XmlElement span = null;
#pragma warning disable IDE0059 // Unnecessary assignment of a value
          results.AppendChild(span = CurrentDoc.CreateElement("span"));
#pragma warning restore IDE0059 // Unnecessary assignment of a value
          span.InnerText = url.ToString();
        }
        return results.CreateNavigator().Select("child::span/text()");
      }

      /// <summary>
      /// Columns are recorded in push order; Process calls PopColumns after each sheet.
      /// </summary>
      public bool PushColumn(bool hidden) { mColumnTallyStack.Enqueue(hidden); return true; }
      public bool PopColumns() { mColumnTallyStack.Clear(); return true; }
      public bool HiddenColumn(int index)
      {
        // Copies the queue to an array on every call. The index is a 0-based position in push
        // order; a negative or out-of-range index throws inside the try, so the result is false.
        try
        {
          var hidden = mColumnTallyStack.ToArray()[index];
          return hidden;
        }
        catch (Exception)
        {
          return false;
        }
      }
      public bool PushCell() { mCellTallyStack.Push(1); return true; }
      public bool PopCells() { mCellTallyStack.Clear(); return true; }

      public int PushedCells() { return mCellTallyStack.Count; }
      public int PushedRows() { return mRowTallyStack.Count; }
      /// <summary>
      /// Counts visible rows registered anywhere on the sheet, not just in the current chunk.
      /// </summary>
      public int VisiblePushedRows() { return (from item in mUniqueRows where item.Value select item).Count(); }
      public bool PushRow(int index) { return PushRow(index, true); }
      public bool PushRow(int index, bool visible)
      {
        // A row is accepted when it is not registered yet, or when it is row 0 and
        // PersistFirstRowAsHeader is set, which lets the header appear again in every chunk. With
        // LimitRows, a row is accepted only while the visible rows already on this chunk's stack
        // number fewer than LimitRowsCount. For example, with a limit of 3, rows 0, 1 and 2 are
        // taken (counts 0, 1 and 2) and row 3 is rejected at count 3. A row's visibility is
        // recorded only the first time it is registered.
        var currentRowNumber = 0;
        try
        {
          if (mRowTallyStack.Count > 0)
          {
            // This counts the visible rows on the tally stack, the rows pushed for this chunk (a
            // later chunk's repeated header and the rows after the skipped ones). If a key is
            // missing, the exception is swallowed and the count so far is kept.
            foreach (var updx in mRowTallyStack)
            {
              if (mUniqueRows[updx])
              {
                currentRowNumber++;
              }
            }
          }
        }
        catch(Exception)
        {
        }
        if ((index == 0 && PersistFirstRowAsHeader) || (!mUniqueRows.ContainsKey(index)))
        {
          if (!LimitRows || (LimitRowsCount > currentRowNumber))
          {
            mRowTallyStack.Push(index);
            if (!mUniqueRows.ContainsKey(index))
            {
              mUniqueRows[index] = visible;
            }
            Trace.WriteLine($"Pushing row {index}.");
            return true;
          }
        }
        Trace.WriteLine($"Rejecting row {index}.");
        return false;
      }

      public bool SkipRow()
      {
        // Once the header is registered and nothing has been pushed in this chunk yet, a persisted
        // header returns false without using up a skip, so the header starts each later chunk.
        // Otherwise the post-decrement gives true while skips remain: RowsToSkip 2 yields true,
        // true, then false, and the value keeps falling below zero.
        if ((mUniqueRows.Count > 0) && (PushedRows() == 0) && PersistFirstRowAsHeader)
        {
          return false;
        }
        return (0 < RowsToSkip--);
      }

      public int NextRow()
      {
        // Returns the highest registered row index plus one, or 0 when nothing is registered; keys
        // {0, 1, 5} give 6.
        return UniqueRows.Count > 0 ? UniqueRows.Keys.OrderBy(item => item).Last() + 1 : 0;
      }

      public string Style(string styleID)
      {
        return Style(styleID, string.Empty);
      }

      public string Style(string styleID, string name)
      {
        // Returns styleID unless it is null or empty, and name in that case.
        return !string.IsNullOrEmpty(styleID) ? styleID : name;
      }

      public string RegisterStyleAttribute(string sel, string att, string val)
      {
        // Records the value under the current workbook and selector and returns it as a CSS
        // declaration, such as "color : red;". CurrentWorkbook must be set, because a null
        // dictionary key throws.
        if (!mStyleInfo.ContainsKey(CurrentWorkbook)) { mStyleInfo[CurrentWorkbook] = new Dictionary<string, Dictionary<string, string>>(); }
        if (!mStyleInfo[CurrentWorkbook].ContainsKey(sel)) { mStyleInfo[CurrentWorkbook][sel] = new Dictionary<string, string>(); }
        mStyleInfo[CurrentWorkbook][sel][att] = val;
        return $"{att} : {val};";

      }
      public bool InitStyle(string sel)
      {
        if (!mStyleInfo.ContainsKey(CurrentWorkbook)) { mStyleInfo[CurrentWorkbook] = new Dictionary<string, Dictionary<string, string>>(); }
        // Replaces any attributes already recorded for the selector with an empty set.
        mStyleInfo[CurrentWorkbook][sel] = new Dictionary<string, string>();
        return true;
      }
      public string InlineStyleAttribute(string sel)
      {
        // Joins the recorded pairs and adds a ';' only where a value lacks one: color→"red" and
        // width→"5px;" give "color : red; width : 5px;". A selector that was never registered
        // throws KeyNotFoundException.
        var results = string.Empty;
        foreach (var kvp in mStyleInfo[CurrentWorkbook][sel])
        {
          var merger = kvp.Value.EndsWith(";") ? string.Empty : ";";
          results = String.IsNullOrEmpty(results) ? $"{kvp.Key} : {kvp.Value}{merger}" : $"{results} {kvp.Key} : {kvp.Value}{merger}";
        }
        return results;
      }

      public string Format(string type, string sheet, int row, int col, string value)
      {
        var retValue = value;
        try
        {
          // With row limiting and a persisted header, the row number is mapped back before the
          // lookup. With LimitRowsCount 10, row 11 reads row 1, row 12 reads 12 - 11/10 = 11, and
          // row 25 reads 25 - 24/10 = 23. A missing key, a zero limit or a failed parse is caught
          // below, and the original value is returned.
          string format = string.Empty;
          if (LimitRows && PersistFirstRowAsHeader)
          {
            if (((row % LimitRowsCount) == 1))
            {
              format = Formats[sheet][row % LimitRowsCount][col];
            }
            else
            {
              format = Formats[sheet][row - ((row - 1) / LimitRowsCount)][col];
            }
          }
          else
          {
            format = Formats[sheet][row][col];
          }

          // Turns an Excel format into a .NET format string. Take "[$-409]m/d/yyyy h:mm AM/PM":
          // AM/PM becomes tt, "m/" becomes "M/", and the "[$-409]" prefix is removed as junk.
          // Because tt is present, h: stays lower-case, giving "M/d/yyyy h:mm tt".
          Func<string, string> sanitizer = (f =>
          {
            int updx = 0;
            foreach (var matcher in ExcelMutableMatches)
            {
              foreach (Match match in matcher.Matches(f))
              {
                f = f.Replace(match.Value, ExcelMutations[updx]);
              }
              updx++;
            }
            // Longer month patterns are tried first, so "mmmm" is upper-cased before the shorter
            // "mm/" or "m/" checks. In .NET format strings, lower-case m means minutes. Months are
            // found before the escapes are stripped, so "mm\-" matches in "yyyy\-mm\-dd".
            foreach (var readySetChange in new string[] { "mmmmm", "mmmm", "mmm", "mm/", "mm\\-", "m/", "m\\-" })
            {
              if (f.IndexOf(readySetChange) > -1)
              {
                f = f.Replace(readySetChange, readySetChange.ToUpper());
              }
            }
            // Removes, among other pieces, leading bracketed tags and locale codes, conditions
            // like [<=99], padding sequences "_)", "_ " and "_(", a trailing ')', everything from
            // the first ';', "* " fills and backslashes.
            foreach (Match match in ExcelJunkMatches.Matches(f))
            {
              f = f.Replace(match.Value, string.Empty);
            }
            // A '(' with no ')' (its partner may have been removed as a trailing ')') is dropped
            // so that it does not end up alone in the .NET format.
            if ((f.Contains("(") && (!f.Contains(")"))))
            {
              f = f.Replace("(", string.Empty);
            }
            // Without an AM/PM designator the hour is taken as 24-hour, so "yyyy-MM-dd h:mm"
            // becomes "yyyy-MM-dd H:mm".
            if (((f.Contains(" h:") && (!f.Contains("tt"))) || (f.StartsWith("h:") && (!f.Contains("tt")))))
            {
              f = f.Replace("h:", "H:");
            }
            return f;
          });
          format = sanitizer(format);

          // An empty or "General" format leaves the value as it came in. Dates are parsed with the
          // current culture and formatted through CustomDateFormatter. Numbers whose format is a
          // fraction go through FractionFormatter, and other numbers are parsed and printed with
          // the invariant culture.
          if ((!string.IsNullOrEmpty(format) && (format != "General")))
          {
            if ((type == "DateTime"))
            {
              retValue = String.Format(new CustomDateFormatter(), $"{{0:{format}}}", DateTime.Parse(value));
            }
            else if ((type == "Number") && FractionFormatter.IsFraction(format))
            {
              retValue = String.Format(new FractionFormatter(), $"{{0:{format}}}", double.Parse(value));
            }
            else if (type == "Number")
            {
              var parts = format.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
              if (parts.Length > 1)
              {
                format = parts[1];
              }
              format = sanitizer(format);

              retValue = Double.Parse(value, System.Globalization.CultureInfo.InvariantCulture).ToString(format, CultureInfo.InvariantCulture);
            }
            else
            {
              // Any other type is also parsed as a double, so a non-numeric value fails, is
              // logged, and comes back unchanged.
              retValue = double.Parse(value, CultureInfo.InvariantCulture).ToString(format, CultureInfo.InvariantCulture);
            }
          }
        }
        catch (Exception ex)
        {
          Trace.WriteLine($"{ex.GetType().Name} : {ex.Message}");
        }
        return retValue;
      }

      #region ExcelJunkMatches
      /// <summary>
      /// Applied after ExcelMutableMatches, so AM/PM has already become tt and a lone @ has already
      /// become D.
      /// </summary>
      private static Regex ExcelJunkMatches { get; } = new Regex(@"(^\[[a-zA-Z]*?\]|^\[\$\-[0-9]*?\]|^\[\$\-F[0-9]*?\]|\[\<\=[0-9]*?\]|_\)|_\ |_\(|\)$|;.*$|\* |\|^@$|\\\""|\\)");
      #endregion

      #region ExcelMutableMatches
      /// <summary>
      /// Paired by index with ExcelMutations: the i-th pattern is replaced by the i-th string, so
      /// AM/PM becomes tt, a lone @ becomes D, and [h] becomes h.
      /// </summary>
      private static Regex[] ExcelMutableMatches { get; } = new Regex[]
      {
        new Regex(@"AM\/PM"),
        new Regex(@"^@$"),
        new Regex(@"\[h\]")
      };
      #endregion

      #region ExcelMutations
      private static string[] ExcelMutations { get; } =
      {
        "tt",
        "D",
        "h"
      };
      #endregion

      protected string Column(int col)
      {
        // Converts a 0-based column index to letters: 0 gives A, 25 gives Z, 27 gives AB (first 1,
        // second 1), and 701 gives ZZ (first 26, second 25). Indexes below 26 use one letter.
        int first = col / 26;
        int second = col % 26;
        char letter = (char)(65 + first - 1);
        char second_letter = (char)((65 + second));
        if (first > 0)
        {
          return String.Format("{0}{1}", letter, second_letter);
        }
        else
        {
          return String.Format("{0}", second_letter);
        }
      }
      /// <summary>
      /// Takes a 1-based column, so Reference(3, 7) gives "C7".
      /// </summary>
      public string Reference(int col, int row) { return String.Format("{0}{1}", Column(col - 1), row); }

      public string TocLink(string name)
      {
        // Looks up the sanitized sheet name in the current workbook's reserved URLs and returns it
        // rooted with "/". An unknown workbook or sheet throws KeyNotFoundException.
        return $"/{AnticipatedTocUrls[CurrentWorkbook][Sanify(name)].ToString()}";
      }

      #region StyleInfo
      public string StyleInfo { get; set; } = string.Empty;
      #endregion

      public bool HasInlineStyle() { return !string.IsNullOrEmpty(StyleInfo); }

      public bool PushInlineStyle(string key, string val)
      {
        // Entries are joined with "; ", so ("color", "red") followed by ("width", "5px") gives
        // "color: red; width: 5px". PopInlineStyle returns the text and resets it.
        StyleInfo = StyleInfo.Length > 0 ? (StyleInfo + "; " + key + ": " + val) : key + ": " + val;
        return true;
      }

      public string PopInlineStyle()
      {
        var retValue = StyleInfo;
        StyleInfo = String.Empty;
        return retValue;
      }

      public bool PushMerge(int row, int col, int rowspan, int colspan)
      {
        // Rectangle.Contains(x, y) is true for X <= x < X + Width and Y <= y < Y + Height.
        // PushMerge(2, 3, 2, 1) therefore covers cells (2, 3) and (3, 3), and SkipCell reports
        // true for both.
        mMergedRegions.Add(new Rectangle(row, col, rowspan, colspan));
        return true;
      }

      public bool SkipCell(int row, int col)
      {
        return (from item in mMergedRegions where item.Contains(row, col) select item).Count() > 0;
      }

      public int UniqueRow() { return UniqueRows.Count; }


      public string StripLast(string input, int count)
      {
        // Drops the last count characters; null or empty input gives an empty string, and a count
        // larger than the length throws.
        return !string.IsNullOrEmpty(input) ? input.Substring(0, input.Length - count) : string.Empty;
      }
    }
    #endregion Common Methods

    #region Processing Methods
    /// <summary>
    /// Each match is one of three parts: a workbook file ending in .xlsx or .xls (with an optional
    /// drive), "#sheet", or "!cell". "Book2.xlsx#Summary!B4" yields three matches, for the file,
    /// the sheet Summary and the cell B4.
    /// </summary>
    protected static Regex SHEET_REGEX = new Regex(@"((?<file>([a-zA-Z]:\\){0,1}[a-zA-Z0-9\\]*\.(xlsx|xls))|#(?<sheet>[a-zA-Z0-9]*)|!(?<cell>[A-Z]*[0-9]*))");

    public override void CleanUp()
    {
      foreach (var file in CleanupFiles)
      {
        FileSystem.Shared.DeleteFile(file);
      }
    }

    /// <summary>
    /// The first phase reserves a URL for every sheet of every workbook; the second processes each
    /// workbook; the third builds the TOC and removes style files that nothing references. Progress
    /// has three main steps, and a second bar counts workbooks in the first two phases. The method
    /// returns false at the end of a completed run.
    /// </summary>
    public override async Task<bool> ImportAsync()
    {
      // tocXmlPath is where the merged TOC is written in topic mode.
      var tocXmlPath = TemporaryProject.TocFolder.AddFile(CurrentImportName, "fltoc");
      var stylePath = TemporaryProject.StylesheetFolder.AddFile(CurrentImportName, "css");
      tocXmlPath = GetUniqueFilename(tocXmlPath);
      stylePath = GetUniqueFilename(stylePath);

      // The registry flag "Office/DontUseExcel", default false, is passed to the loader that
      // supplies the workbook wrapper.
      var wrapper = ComponentLoader.TryLoadMsExcelWrapper(Registry.Shared.GetBool("Office/DontUseExcel", false));
      // This first instance serves only the first phase, for Sanify and AnticipatedTocUrls; a new
      // instance replaces it for each workbook.
      mCommonFunctions = new CommonTableFunctions()
      {
        LimitRows = (ImportDocument as CatapultImportExcelFile).LimitRows,
        LimitRowsCount = (ImportDocument as CatapultImportExcelFile).LimitRowsCount,
        PreserveSourceStyles = (ImportDocument as CatapultImportExcelFile).PreserveSourceStyles,
        PersistFirstRowAsHeader = (ImportDocument as CatapultImportExcelFile).PersistFirstRowAsHeader,
        KeepSourceLinks = (ImportDocument as CatapultImportExcelFile).KeepSourceLinks,
        ImportHiddenRowsColumns = (ImportDocument as CatapultImportExcelFile).ImportHiddenRowsColumns,
      };

      // The base-class flag set here decides later whether the snippet TOC gets a sourceDocument
      // attribute.
      KeepSourceLinks = mCommonFunctions.KeepSourceLinks;

      var allPages = new UrlList();
      var toInsert = SaveWorksheetsAsSnippets ? "flsnp" : "htm";

      ExecContext.SetProgress(0, (int)(3));
      ExecContext.LogOutput(S.Get(0, "Gathering info on workbooks."));
      ExecContext.SetProgress2(0, SourceUrls.Count);

      // Each source URL is a SpreadsheetML XML file. Its Tag holds the origin workbook, and the
      // file itself is loaded with XmlDocument here.
      foreach (var sourceUrl in SourceUrls)
      {
        ExecContext.LogOutput(String.Format(S.Get(1, "Querying '{0}.'"), sourceUrl.ToFileSystemPath()));
        var importFolder = SaveWorksheetsAsSnippets ? TemporaryProject.SnippetFolder.AddFolder(CurrentImportName) : TemporaryProject.ContentFolder.AddFolder(CurrentImportName);
        importFolder = (ImportDocument as CatapultImportExcelFile).SaveWorkbookToFolder ? importFolder.AddFolder(sourceUrl.GetFileName()) : importFolder;
        var subdoc = new XmlDocument();
        subdoc.Load(sourceUrl.ToString());
        var worksheetNodes = subdoc.DocumentElement.LookupDecendants("Worksheet");
        foreach (XmlNode worksheetNode in worksheetNodes)
        {
          // A Worksheet with no ss:Name gives null, and Sanify then throws.
          var sheetName = mCommonFunctions.Sanify(worksheetNode.GetAttribute("ss:Name", true, null)?.Value);
          var worksheet = importFolder.AddFile(sheetName + "." + toInsert);
          var counter = 0;
          // When a name clashes, a counter is appended as Process names the file. For example,
          // Sheet1 clashing becomes Sheet1_1, then Sheet1_2, and so on, until it is unused.
          while (allPages.Contains(worksheet))
          {
            worksheet = importFolder.AddFile(String.Format("{0}_{1}.{2}", sheetName, (counter = counter + 1), toInsert));
          }
          // The per-workbook dictionary is created once; each sheet's project-relative URL is
          // stored under its sanitized name.
          string dictionaryKey = sourceUrl.GetFileName();
          if (!mCommonFunctions.AnticipatedTocUrls.ContainsKey(dictionaryKey))
          {
            mCommonFunctions.AnticipatedTocUrls[dictionaryKey] = new Dictionary<string, IUrl>();
          }
          worksheet = GetUniqueFilename(worksheet);
          mCommonFunctions.AnticipatedTocUrls[sourceUrl.GetFileName()][sheetName] = worksheet.ToRelative(TemporaryProject.BaseUrl);
          // allPages lets a later sheet, or a sheet of another workbook in the same folder, detect
          // the clash and take a numbered name.
          allPages.Add(worksheet.ToUrl());
        }
        ExecContext.IncProgress2(1);
      }
      ExecContext.IncProgress(1);
      ExecContext.LogOutput(S.Get(3, "Processing workbooks."));
      ExecContext.SetProgress2(0, SourceUrls.Count);
      // The shared table stylesheet is copied only for the first workbook; later workbooks reuse
      // the path kept in CurrentTableStyle.
      var mWrote = false;
      foreach (var sourceUrl in SourceUrls)
      {
        // Both values are saved before the instance is replaced. The reserved URLs are copied back
        // below, and the previous table-style path is used to rebuild the stylesheet URL for later
        // workbooks.
        var cachedAnticipatedTocUrls = mCommonFunctions.AnticipatedTocUrls;
        var cached = mCommonFunctions.CurrentTableStyle;

        // A fresh instance resets rows, columns, merges, inline style and style data for this
        // workbook.
        mCommonFunctions = new CommonTableFunctions()
        {
          LimitRows = (ImportDocument as CatapultImportExcelFile).LimitRows,
          LimitRowsCount = (ImportDocument as CatapultImportExcelFile).LimitRowsCount,
          PreserveSourceStyles = (ImportDocument as CatapultImportExcelFile).PreserveSourceStyles,
          PersistFirstRowAsHeader = (ImportDocument as CatapultImportExcelFile).PersistFirstRowAsHeader,
          KeepSourceLinks = (ImportDocument as CatapultImportExcelFile).KeepSourceLinks,
          ImportHiddenRowsColumns = (ImportDocument as CatapultImportExcelFile).ImportHiddenRowsColumns,
          HasTableStyle = true
        };

        // A shared table stylesheet is used only when one is configured, is not empty, and the
        // source styles are not preserved.
        if (((ImportDocument as CatapultImportExcelFile).Stylesheet != null) && !(ImportDocument as CatapultImportExcelFile).Stylesheet.IsEmpty && !(ImportDocument as CatapultImportExcelFile).PreserveSourceStyles)
        {
          ExecContext.LogOutput(S.Get(2, "Generating table styles."));
          IUrl styleSheetUrl = null;
          if (!mWrote)
          {
            var input = (ImportDocument as CatapultImportExcelFile).Stylesheet;
            styleSheetUrl = TemporaryProject.TableStyleFolder.AddFile(input.GetFileNameAndExtension());
            styleSheetUrl = GetUniqueFilename(styleSheetUrl);
            var styleText = FileSystem.Shared.ReadStringFromDisk(input);
            // When links are kept and the file already has a meta comment, its path is replaced
            // and its version kept. Otherwise a meta comment with only sourceDocument is put in
            // front. The path comes from the first source URL's origin.
            if (MetaVersionRegex.IsMatch(styleText) && mCommonFunctions.KeepSourceLinks)
            {
              var match = MetaVersionRegex.Match(styleText);
              styleText = styleText.Replace(match.Value, $"/*<meta sourceDocument=\"{(SourceUrls.First().Tag as Url).ToFileSystemPath()}\" Version=\"{match.Groups["version"].Value}\" />*/");
            }
            else
            {
              styleText = $"/*<meta sourceDocument=\"{(SourceUrls.First().Tag as Url).ToFileSystemPath()}\" />*/\n\n{styleText}";
            }
            FileSystem.Shared.WriteToDisk(styleText, styleSheetUrl);
            OutputUrls.AddUnique(styleSheetUrl.ToUrl());
            mWrote = true;
          }
          else
          {
            if ((ImportDocument as CatapultImportExcelFile).WorksheetImportType == "topic")
            {
              // CurrentTableStyle was made relative to ContentFolder/x (or SnippetFolder/x), and
              // to x/y when workbooks get their own folder. It is resolved against the same folder
              // here to get the absolute URL back.
              styleSheetUrl = new Url((ImportDocument as CatapultImportExcelFile).SaveWorkbookToFolder ? TemporaryProject.ContentFolder.AddFolder("x").AddFolder("y").AddFile(cached).ToFileSystemPath() : TemporaryProject.ContentFolder.AddFolder("x").AddFile(cached).ToFileSystemPath());
            }
            else
            {
              styleSheetUrl = new Url((ImportDocument as CatapultImportExcelFile).SaveWorkbookToFolder ? TemporaryProject.SnippetFolder.AddFolder("x").AddFolder("y").AddFile(cached).ToFileSystemPath() : TemporaryProject.SnippetFolder.AddFolder("x").AddFile(cached).ToFileSystemPath());
            }
          }
          mCommonFunctions.HasTableStyle = true;
          // The path is made relative to a folder at the depth of the import folder, or of the
          // import and workbook folders, which is where the sheet files are written. The XSLT can
          // therefore reference the stylesheet from each sheet file.
          mCommonFunctions.CurrentTableStyle = (((ImportDocument as CatapultImportExcelFile).WorksheetImportType == "topic") ? styleSheetUrl.ToRelative((ImportDocument as CatapultImportExcelFile).SaveWorkbookToFolder ? TemporaryProject.ContentFolder.AddFolder("x").AddFolder("y") : TemporaryProject.ContentFolder.AddFolder("x")) : styleSheetUrl.ToRelative((ImportDocument as CatapultImportExcelFile).SaveWorkbookToFolder ? TemporaryProject.SnippetFolder.AddFolder("x").AddFolder("y") : TemporaryProject.SnippetFolder.AddFolder("x"))).ToString();
          // Taken from the stylesheet's selectors (see GetTableStyleName), falling back to the
          // file name.
          mCommonFunctions.CurrentTableName = GetTableStyleName((ImportDocument as CatapultImportExcelFile).Stylesheet);
        }
        else
        {
          mCommonFunctions.HasTableStyle = false;
        }
        foreach (var kvp in cachedAnticipatedTocUrls)
        {
          mCommonFunctions.AnticipatedTocUrls[kvp.Key] = kvp.Value;
        }

        ExecContext.LogOutput(String.Format(S.Get(4, "Processing '{0}.'"), sourceUrl.ToFileSystemPath()));
        // CurrentInputFileOrigin must be set before Excluded is called, because the workbook-level
        // filter matches against it.
        CurrentInputFileOrigin = (Url)sourceUrl.Tag;
        CurrentInputPath = (sourceUrl.Tag as IUrl).ToFileSystemPath();
        mCommonFunctions.Formats = wrapper.GetTablesFormats(CurrentInputFileOrigin);
        mCommonFunctions.CurrentWorkbook = sourceUrl.GetFileName();

        if (!Excluded(sourceUrl.Tag as Url))
        {
          // Generate Table Styles, Images and Shapes
          if ((ImportDocument as CatapultImportExcelFile).PreserveSourceStyles)
          {
            // Each generated style file gets a unique name in the project's table-style folder and
            // is recorded under its owner sheet in mTableCssRef. The temporary folder is then
            // removed.
            var styleFolder = Url.GenerateTemporaryDirectory("MsExcelTableStyles");
            var styles = GenerateTableStyles(wrapper, CurrentInputFileOrigin, styleFolder, generateHeaders: mCommonFunctions.PersistFirstRowAsHeader, keepSourceLinks: mCommonFunctions.KeepSourceLinks);
            foreach (var tmp in styles)
            {
              // Each generated style is written aside and then moved in under a unique name, so
              // that a same-named style of an earlier workbook keeps its own file.
              Url finished = GetUniqueFilename(TemporaryProject.TableStyleFolder.AddFile(tmp.GetFileNameAndExtension()));
              FileSystem.Shared.Move(tmp, finished);
              mTableCssRef[tmp.Tag.ToString()] = finished;
              OutputUrls.Add(finished);
            }
            FileSystem.Shared.TryDeleteFolder(styleFolder);
          }

          var chartsAsType = (ImportDocument as CatapultImportExcelFile).SaveChartsAsType;
          // Enum.Parse throws when the configured chart type is not a member name. It runs even
          // when charts are not saved.
          var storageType = (MsExcelShapeStorageTypes)Enum.Parse(typeof(MsExcelShapeStorageTypes), chartsAsType);
          if ((ImportDocument as CatapultImportExcelFile).SaveChartsAs)
          {
            ExecContext.LogOutput(S.Get(5, "Gathering chart information."));
            // A chart is skipped when its sheet or its shape name is excluded. The image is named
            // after the chart with its export type in lower case, and is recorded as an attachment
            // of its sheet, so GetAttachedItems can list it for that sheet.
            foreach (var chart in wrapper.GetShapesData(CurrentInputFileOrigin, MsExcelShapeTypes.Chart, storageType))
            {
              if (!Excluded(chart.Sheet) && !Excluded(chart.ShapeName))
              {
                var imageUrl = TemporaryProject.ImagesFolder.AddFolder(CurrentImportName).AddFile(string.Join(".", new string[] { chart.Name, chart.ExportType.ToString().ToLower() }));
                imageUrl = GetUniqueFilename(imageUrl);
                FileSystem.Shared.WriteToDisk(chart.Data, imageUrl);
                OutputUrls.Add(imageUrl.ToUrl());
                InsertAttachment(CurrentInputFileOrigin, chart.Sheet, imageUrl);
              }
            }
          }
          if ((ImportDocument as CatapultImportExcelFile).ConvertEquations)
          {
            // The template is a small snippet document holding one equation element. When links
            // are kept, its root carries the HTML-encoded workbook path.
            var sourceAttr = mCommonFunctions.KeepSourceLinks ? $"sourceDocument=\"{HttpUtility.HtmlEncode(CurrentInputPath)}\"" : string.Empty;
            var equationTemplate = "<?xml version=\"1.0\" encoding=\"utf-8\"?><html xmlns:TorbeTra=\"http://www.madcapsoftware.com/Schemas/TorbeTra.xsd\" " + sourceAttr + "><head></head><body><p><TorbeTra:equation>{0}</TorbeTra:equation></p></body></html>";
            ExecContext.LogOutput(S.Get(6, "Gathering shape information."));
            foreach (var shape in wrapper.GetShapesData(CurrentInputFileOrigin, MsExcelShapeTypes.Equation, storageType))
            {
              if (!Excluded(shape.Sheet))
              {
                var shapeUrl = TemporaryProject.ImagesFolder.AddFolder(CurrentImportName).AddFile(string.Join(".", new string[] { shape.Name, shape.ExportType.ToString().ToLower() }));
                // A MathML equation becomes a snippet in the snippet folder. Any other export type
                // is written as a binary file in the images folder.
                if (shape.ExportType == MsExcelShapeStorageTypes.MathML)
                {
                  shapeUrl = TemporaryProject.SnippetFolder.AddFolder(CurrentImportName).AddFile(string.Join(".", new string[] { shape.Name, "flsnp" }));
                }
                shapeUrl = GetUniqueFilename(shapeUrl);
                if (shape.ExportType == MsExcelShapeStorageTypes.MathML)
                {
                  // The MathML bytes are decoded as UTF-8 and inserted into the template;
                  // string.Format parses only the template, so braces inside the equation are
                  // copied as they are.
                  var equation = Encoding.UTF8.GetString(shape.Data);
                  var snippetText = string.Format(equationTemplate, equation);
                  FileSystem.Shared.WriteToDisk(snippetText, shapeUrl);
                }
                else
                {
                  FileSystem.Shared.WriteToDisk(shape.Data, shapeUrl);
                }
                OutputUrls.Add(shapeUrl.ToUrl());
                InsertAttachment(CurrentInputFileOrigin, shape.Sheet, shapeUrl);
              }
            }
          }

          // TOC Transform
          Url tocOutput = Url.GenerateTemporary("fltoc");
          // Registered twice: once to be deleted in CleanUp, and once to be merged into the final
          // TOC.
          CleanupFiles.Add(tocOutput);
          GeneratedTOCs.Add(tocOutput);
          this.Transform(sourceUrl, tocOutput, new Url("resources:MsExcelImporter\\Workbook.xslt"), new object[][] { new object[] { "urn:importer", this }, new object[] { "urn:common", mCommonFunctions } });
          // A master topic, which lists the workbook's snippets, is made only when sheets become
          // snippets and CreateMasterTopic is set.
          if ((SaveWorksheetsAsSnippets && (ImportDocument as CatapultImportExcelFile).CreateMasterTopic))
          {
            ExecContext.LogOutput(S.Get(7, "Creating snippet list."));
            // mCommonFunctions.CurrentDoc holds the last node that Process loaded during the
            // Workbook transform. Its first h1, or else the workbook file name, becomes the title.
            var headings = mCommonFunctions.CurrentDoc.SelectNodes("//h1");
            mCommonFunctions.CurrentTopicTitle = mCommonFunctions.Sanify(headings.Count > 0 ? headings.Item(0).InnerText : sourceUrl.GetFileName());
            IUrl contentPath = TemporaryProject.ContentFolder.AddFolder(CurrentImportName).AddFile(sourceUrl.GetFileName() + ".htm");
            // This path leads from the master topic's folder to the import's snippet folder.
            mCommonFunctions.SnippetDirectory = TemporaryProject.SnippetFolder.AddFolder(CurrentImportName).ToRelative(contentPath.ToBaseUrl()).ToString();
            mCommonFunctions.KeepSourceLinks = (ImportDocument as CatapultImportExcelFile).KeepSourceLinks;
            contentPath = GetUniqueFilename(contentPath);
            CurrentTopicUrl = contentPath;
            // The stylesheet is expected under the input file's name. When that file does not
            // exist, table-style files in the stylesheet folder whose names start with that name
            // are searched and the first one is used.
            CurrentStyleUrl = TemporaryProject.StylesheetFolder.AddFile(new Url(CurrentInputPath).GetFileName(), "css");
            if (!CurrentStyleUrl.DoesFileExist())
            {
              var matches = new UrlList();
              var fileExts = CatapultCssFile.FilePatterns.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
              foreach (var fileExt in fileExts)
              {
                if (TemporaryProject.StylesheetFolder.DoesDirectoryExist())
                {
                  var matched = Directory.GetFiles(TemporaryProject.StylesheetFolder.ToFileSystemPath(), fileExt, SearchOption.AllDirectories);
                  foreach (var filename in matched)
                  {
                    var url = new Url(filename);
                    if (FileSystem.IsTableStyle(url))
                    {
                      matches.AddUnique(url);
                    }
                  }
                }
              }
              if (matches.Count > 0)
              {
                CurrentStyleUrl = matches.Where(item => item.NameWithoutExtension.StartsWith(CurrentStyleUrl.NameWithoutExtension)).First();
              }
            }

            // Runs the SnippetList transform into the reserved master-topic path.
            this.Transform(sourceUrl, contentPath, new Url("resources:MsExcelImporter\\SnippetList.xslt"), new object[][] { new object[] { "urn:importer", this }, new object[] { "urn:common", mCommonFunctions } });
            OutputUrls.Add(contentPath.ToUrl());
          }
          ExecContext.IncProgress2(1);
        }
      }

      ExecContext.IncProgress(1);
      // In snippet mode the TOC has one TocEntry for each htm output, which here means the master
      // topics. Each entry is titled with the file name and linked from the project root with a
      // leading "/". The file is saved only when master topics were created.
      if (SaveWorksheetsAsSnippets)
      {
        ExecContext.LogOutput(S.Get(8, "Creating snippet list table of contents."));
        var sourceDoc = SourceUrls.First().Tag.ToString();
        var metaAttr = base.KeepSourceLinks ? $"sourceDocument=\"{System.Web.HttpUtility.HtmlEncode(sourceDoc)}\"" : string.Empty;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml($"<?xml version=\"1.0\" encoding=\"utf-8\"?><CatapultToc Version=\"1\" {metaAttr}/>");
        foreach (var url in OutputUrls)
        {
          if (url.Extension == "htm")
          {
            var snipElem = doc.CreateElement("TocEntry");
            var attr1 = doc.CreateAttribute("Title");
            attr1.Value = url.GetFileName();
            snipElem.Attributes.Append(attr1);
            var attr2 = doc.CreateAttribute("Link");
            attr2.Value = $"/{url.ToRelative(TemporaryProject.BaseUrl)}";
            snipElem.Attributes.Append(attr2);
            XmlNodeWrapper.AppendChild(doc.DocumentElement, snipElem);
          }
        }
        if (GenerateTOC && (ImportDocument as CatapultImportExcelFile).CreateMasterTopic)
        {
          ExecContext.LogOutput(S.Get(9, "Generating snippet list table of contents."));
          var path = TemporaryProject.TocFolder.AddFile(CurrentImportName + ".fltoc");
          path = GetUniqueFilename(path);
          doc.Save(path);
          OutputUrls.Add(path.ToUrl());
        }
      }
      else
      {
        // In topic mode, the first workbook's generated TOC is the base, and the TocEntry elements
        // of every other workbook are cloned into it. The result is written as UTF-8 through
        // CustomXmlWriter.
        ExecContext.LogOutput(S.Get(10, "Creating table of contents."));
        var baseDoc = new XmlDocument();
        baseDoc.Load(GeneratedTOCs[0].ToFileSystemPath());
        GeneratedTOCs.RemoveAt(0);
        FileSystem.Shared.CreateDirectory(tocXmlPath.ToBaseUrl());
        foreach (var filled in GeneratedTOCs)
        {
          var doc = new XmlDocument();
          doc.Load(filled.ToFileSystemPath());
          foreach (XmlNode node in doc.DocumentElement.LookupChildren("TocEntry"))
          {
            baseDoc.DocumentElement.AppendChildWithClone(node);
          }
        }
        if (GenerateTOC)
        {
          ExecContext.LogOutput(S.Get(11, "Consolidating table of contents."));
          using (var fs = File.OpenWrite(tocXmlPath.ToFileSystemPath()))
          {
            using (var xtw = new CustomXmlWriter(fs, Encoding.UTF8))
            {
              baseDoc.WriteTo(xtw);
            }
            OutputUrls.Add(tocXmlPath.ToUrl());
          }
        }
      }
      ExecContext.IncProgress(1);

      // Aftermath
      var destinationUrls = new UrlList();
      // Collects every snippet and topic file in the temporary project, so the references found in
      // them decide which style files stay.
      if (TemporaryProject.SnippetFolder.DoesDirectoryExist())
      {
        var fileExts = CatapultSnippetFile.FilePatterns.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var fileExt in fileExts)
        {
          destinationUrls.AddRange(new UrlList(Directory.GetFiles(TemporaryProject.SnippetFolder.ToFileSystemPath(), fileExt, SearchOption.AllDirectories)));
        }
      }
      if (TemporaryProject.ContentFolder.DoesDirectoryExist())
      {
        var fileExts = CatapultTopicFile.FilePatterns.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var fileExt in fileExts)
        {
          destinationUrls.AddRange(new UrlList(Directory.GetFiles(TemporaryProject.ContentFolder.ToFileSystemPath(), fileExt, SearchOption.AllDirectories)));
        }
      }

      // Collects the table-style files in the table-style folder.
      var tableStyleOrtssUrls = new UrlList();
      if (TemporaryProject.TableStyleFolder.DoesDirectoryExist())
      {
        var fileExts = CatapultCssFile.FilePatterns.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var fileExt in fileExts)
        {
          foreach (var filename in Directory.GetFiles(TemporaryProject.TableStyleFolder.ToFileSystemPath(), fileExt, SearchOption.AllDirectories))
          {
            var url = new Url(filename);
            if (FileSystem.IsTableStyle(url))
            {
              tableStyleOrtssUrls.AddUnique(url);
            }
          }
        }
      }

      // Collects regular stylesheets, leaving out table styles and any file named Styles.
      var stylesheetUrls = new UrlList();
      if (TemporaryProject.StylesheetFolder.DoesDirectoryExist())
      {
        var fileExts = CatapultCssFile.FilePatterns.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var fileExt in fileExts)
        {
          foreach (var filename in Directory.GetFiles(TemporaryProject.StylesheetFolder.ToFileSystemPath(), fileExt, SearchOption.AllDirectories))
          {
            var url = new Url(filename);
            if (!FileSystem.IsTableStyle(url))
            {
              if (url.NameWithoutExtension != "Styles")
              {
                stylesheetUrls.AddUnique(url);
              }
            }
          }
        }
      }

      var usedTableStyleUrls = new UrlList();
      var usedStylesheetUrls = new UrlList();
      var deletableStyleUrls = new UrlList();
      var torbetraMetaStyle = false;
      // Matches class values made of s or S followed by digits, such as "s62". One match anywhere
      // keeps the unused regular stylesheets when source styles are preserved.
      var worksheetRegex = new System.Text.RegularExpressions.Regex(@"^[sS][0-9]+$");
      foreach (var item in destinationUrls)
      {
        var doc = new XmlDocument();
        try
        {
          // A table's style attribute "mc-table-style: url('../TableStyles/Grid.css');" is reduced
          // to "../TableStyles/Grid.css" and resolved against the file's folder. Links without a
          // stylesheetType attribute are resolved the same way. A file that fails to load is
          // logged and skipped.
          doc.Load(item.ToFileSystemPath());

          XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(doc.NameTable);
          xmlnsManager.AddNamespace("TorbeTra", XmlDocumentWrapper.TorbeTraURI);
          var tables = doc.SelectNodes("/html/body//table");
          var links = doc.SelectNodes("/html/head/link[not(@TorbeTra:stylesheetType)]", xmlnsManager);

          if (!torbetraMetaStyle)
          {
            foreach (XmlAttribute importSelector in doc.SelectNodes($"//*[@class]/@class"))
            {
              if (worksheetRegex.IsMatch(importSelector.Value))
              {
                torbetraMetaStyle = true;
                break;
              }
            }
          }
          foreach (XmlElement element in tables)
          {
            if (element.HasAttribute("style"))
            {
              var tableStyle = element.Attributes["style"].Value;
              tableStyle = tableStyle.Replace("mc-table-style: url('", "");
              tableStyle = tableStyle.Replace("');", "");
              var addFile = item.ToBaseUrl().AddFile(tableStyle);
              usedTableStyleUrls.AddUnique(new Url(addFile.ToFileSystemPath()));
            }
          }
          foreach (var link in links)
          {
            var href = (link as XmlElement).Attributes["href"].Value;
            usedStylesheetUrls.Add(new Url(item.ToBaseUrl().AddFile(href).ToFileSystemPath()));
          }
          continue;
        }
        catch (Exception ex)
        {
          ExecContext.LogOutput($"{item} : {ex.Message} : {ex.StackTrace}");
        }
      }

      // A table style that no generated file references is removed from the outputs and deleted.
      foreach (var url in tableStyleOrtssUrls)
      {
        if (!usedTableStyleUrls.Contains(url))
        {
          deletableStyleUrls.AddUnique(url);
        }
      }

      // Unreferenced regular stylesheets are deleted too, unless source styles are preserved and
      // some class matched the pattern above.
      if (!mCommonFunctions.PreserveSourceStyles || !torbetraMetaStyle)
      {
        foreach (var url in stylesheetUrls)
        {
          if (!usedStylesheetUrls.Contains(url))
          {
            deletableStyleUrls.AddUnique(url);
          }
        }
      }

      foreach (var d in deletableStyleUrls)
      {
        OutputUrls.Remove(d);
        FileSystem.Shared.DeleteFile(d);
      }

      return false;
    }

    public static void PatchIfRootNSMissing(IUrl xml)
    {
      // When the root has no xmlns, it is given the SpreadsheetML namespace. The file is rewritten
      // as UTF-8 from the parsed document in either case.
      var txtVal = FileSystem.Shared.ReadStringFromDisk(xml);
      var doc = new XmlDocument();
      doc.LoadXml(txtVal);
      if (string.IsNullOrEmpty(doc.DocumentElement.GetAttributeString("xmlns", string.Empty, true, null, true)))
      {
        XmlNodeWrapper.SetAttribute(doc.DocumentElement, "xmlns", "urn:schemas-microsoft-com:office:spreadsheet");
      }
      FileSystem.Shared.WriteToDisk(doc.OuterXml, xml, Encoding.UTF8);
    }

    public static UrlList GenerateTableStyles(IMsExcelWrapper wrapper, IUrl src, IUrl destFolder, bool temporary = false, bool generateHeaders = false, bool keepSourceLinks = true)
    {
      // Builds one table-style file for each table the wrapper reports. A skeleton with column,
      // body, head and foot sections is filled with one attribute set per style item, and the Tag
      // of each result is set to the table's owner sheet.
      var results = new UrlList();
      var styleData = wrapper.GetTablesData(src);
      // Averages the three channels with integer division; (200, 30, 30) gives 260 / 3 = 86, which
      // counts as dark and so gets white text.
      Func<Color, bool> isDark = c => ((((int)c.R) + ((int)c.G) + ((int)c.B)) / 3) <= 125;
      foreach (var tableDatum in styleData)
      {
        IUrl destination = temporary ? Url.GenerateTemporary("css") : destFolder.AddFile(tableDatum.Name + ".css");

        var styleSheet = new XmlTableStyle { SourceUrl = destination };
        var doc = new XmlDocument();
        doc.LoadXml("<TableStyle><ColumnStyles/><BodyStyles/><HeadStyles/><FootStyles/></TableStyle>");
        styleSheet.Load(doc);

        // Maps each style item to the parent node its attributes go on and the attributes
        // collected for it.
        var handled = new Dictionary<MsExcelTableStyleItemType, Tuple<XmlNode, Dictionary<string, string>>>();
        var names = new Dictionary<MsExcelTableStyleItemType, string>();
        var ids = new Dictionary<MsExcelTableStyleItemType, string>();

        // Only the whole-table item takes the table's own name; head, foot, first column and the
        // two body stripes get fixed names, and each of those gets an Id.
        names[MsExcelTableStyleItemType.WholeTable] = tableDatum.Name;

        names[MsExcelTableStyleItemType.HeaderRow] = "Header1";
        names[MsExcelTableStyleItemType.TotalRow] = "Footer1";

        names[MsExcelTableStyleItemType.FirstColumn] = "Column1";

        names[MsExcelTableStyleItemType.FirstRowStripe] = "Body1";
        names[MsExcelTableStyleItemType.SecondRowStripe] = "Body2";

        ids[MsExcelTableStyleItemType.HeaderRow] = "1";
        ids[MsExcelTableStyleItemType.TotalRow] = "1";

        ids[MsExcelTableStyleItemType.FirstColumn] = "1";

        ids[MsExcelTableStyleItemType.FirstRowStripe] = "1";
        ids[MsExcelTableStyleItemType.SecondRowStripe] = "2";

        // The whole-table colors and font are the defaults that the other items fall back to.
        var default_BackgroundColor = tableDatum.StyleData[MsExcelTableStyleItemType.WholeTable].Color;
        var default_TextColor = tableDatum.StyleData[MsExcelTableStyleItemType.WholeTable].FontColor;
        var default_FontFamily = tableDatum.StyleData[MsExcelTableStyleItemType.WholeTable].Font;
        var default_FontType = tableDatum.StyleData[MsExcelTableStyleItemType.WholeTable].FontStyle;

        // WholeTable comes first so that its inside borders can seed the separators of the column
        // and body items. Those items keep the separators when their own data is added later,
        // unless their own borders override them.
        foreach (var tableStyleItemType in new MsExcelTableStyleItemType[] { MsExcelTableStyleItemType.WholeTable, MsExcelTableStyleItemType.HeaderRow, MsExcelTableStyleItemType.TotalRow, MsExcelTableStyleItemType.FirstColumn, MsExcelTableStyleItemType.FirstRowStripe, MsExcelTableStyleItemType.SecondRowStripe })
        {
          XmlNode initial = null;
          if (tableStyleItemType == MsExcelTableStyleItemType.WholeTable)       initial = styleSheet.RootNode;
          if (tableStyleItemType == MsExcelTableStyleItemType.HeaderRow)       initial = styleSheet.HeadStyles;
          if (tableStyleItemType == MsExcelTableStyleItemType.TotalRow)       initial = styleSheet.FootStyles;
          if (tableStyleItemType == MsExcelTableStyleItemType.FirstColumn)           initial = styleSheet.ColumnStyles;
          if (tableStyleItemType == MsExcelTableStyleItemType.FirstRowStripe || tableStyleItemType == MsExcelTableStyleItemType.SecondRowStripe)  initial = styleSheet.BodyStyles;

          if (!handled.ContainsKey(tableStyleItemType))
          {
            handled[tableStyleItemType] = new Tuple<XmlNode, Dictionary<string, string>>(initial, new Dictionary<string, string>());
          }
          // Name and Id are set before the format check, so every item is emitted with at least
          // these two attributes.
          handled[tableStyleItemType].Item2["Name"] = names[tableStyleItemType];
          if (ids.ContainsKey(tableStyleItemType))
          {
            handled[tableStyleItemType].Item2["Id"] = ids[tableStyleItemType];
          }
          var tableStyleData = tableDatum.StyleData[tableStyleItemType];
          // Items without their own format are skipped, except the body stripes, which are always
          // styled. A first stripe without a format takes the second stripe's data, and a second
          // stripe without a format takes the whole table's data.
          if (tableStyleData.HasFormat || tableStyleItemType == MsExcelTableStyleItemType.FirstRowStripe || tableStyleItemType == MsExcelTableStyleItemType.SecondRowStripe)
          {
            if (tableStyleItemType == MsExcelTableStyleItemType.FirstRowStripe && !tableStyleData.HasFormat)
            {
              tableStyleData = tableDatum.StyleData[MsExcelTableStyleItemType.SecondRowStripe];
            }
            if (tableStyleItemType == MsExcelTableStyleItemType.SecondRowStripe && !tableStyleData.HasFormat)
            {
              tableStyleData = tableDatum.StyleData[MsExcelTableStyleItemType.WholeTable];
            }

            // The background that takes effect is used to pick a readable text color when no color
            // is given.
            var fallback = tableStyleData.Color == Color.Transparent ? default_BackgroundColor : tableStyleData.Color;

            // BackgroundColor
            if ((tableStyleItemType != MsExcelTableStyleItemType.FirstColumn) || (!tableStyleData.HasFormat))
            {
              if (tableStyleData.Color != Color.Transparent)
              {
                handled[tableStyleItemType].Item2["BackgroundColor"] = $"#{tableStyleData.Color.ToArgb() & 0xffffff:X6}";
              }
              else if (default_BackgroundColor != Color.Transparent)
              {
                handled[tableStyleItemType].Item2["BackgroundColor"] = $"#{default_BackgroundColor.ToArgb() & 0xffffff:X6}";
              }
            }
            if (tableStyleItemType != MsExcelTableStyleItemType.WholeTable)
            {
              handled[tableStyleItemType].Item2["Span"] = "1";
            }

            // Color
            // Font
            if (tableStyleData.Font != null)
            {
              // The text color is the item's own font color if set, then the table's default text
              // color, then white or black depending on how dark the background is.
              if (tableStyleData.FontColor != Color.Transparent)
              {
                handled[tableStyleItemType].Item2["Color"] = $"#{tableStyleData.FontColor.ToArgb() & 0xffffff:X6}";
              }
              else
              {
                if (default_TextColor != Color.Transparent)
                {
                  handled[tableStyleItemType].Item2["Color"] = $"#{default_TextColor.ToArgb() & 0xffffff:X6}";
                }
                else
                {
                  if (isDark(fallback))
                  {
                    handled[tableStyleItemType].Item2["Color"] = $"#{Color.White.ToArgb() & 0xffffff:X6}";
                  }
                  else
                  {
                    handled[tableStyleItemType].Item2["Color"] = $"#{Color.Black.ToArgb() & 0xffffff:X6}";
                  }
                }
              }

              handled[tableStyleItemType].Item2["FontFamily"] = tableStyleData.Font.Name;
              handled[tableStyleItemType].Item2["FontSize"] = $"{tableStyleData.Font.Size}";
              handled[tableStyleItemType].Item2["FontStyle"] = tableStyleData.FontStyle.ToTableFontStyleString();
              handled[tableStyleItemType].Item2["FontWeight"] = tableStyleData.FontStyle.ToTableFontWeightString();
            }
            else
            {
              // Without its own font, the item takes the table's default font, size, style, weight
              // and text color, when the table has a font.
              if (default_FontFamily != null)
              {
                if (default_TextColor != Color.Transparent)
                {
                  handled[tableStyleItemType].Item2["Color"] = $"#{default_TextColor.ToArgb() & 0xffffff:X6}";
                }
                handled[tableStyleItemType].Item2["FontFamily"] = default_FontFamily.Name;
                handled[tableStyleItemType].Item2["FontSize"] = $"{default_FontFamily.Size}";
                handled[tableStyleItemType].Item2["FontStyle"] = default_FontType.ToTableFontStyleString();
                handled[tableStyleItemType].Item2["FontWeight"] = default_FontType.ToTableFontWeightString();
              }
            }

            // Separator...
            if (tableDatum.StyleData[tableStyleItemType].HasFormat)
            {
              if (tableStyleItemType == MsExcelTableStyleItemType.HeaderRow || tableStyleItemType == MsExcelTableStyleItemType.TotalRow || tableStyleItemType == MsExcelTableStyleItemType.FirstRowStripe || tableStyleItemType == MsExcelTableStyleItemType.SecondRowStripe)
              {
                foreach (var borderType in new MsExcelBorderType[] { MsExcelBorderType.Top, MsExcelBorderType.Bottom })
                {
                  if (tableStyleData.Borders[borderType].Color != Color.Transparent)
                  {
                    handled[tableStyleItemType].Item2["SeparatorStyle"] = tableStyleData.Borders[borderType].LineStyle.ToTableLineStyleString();
                    handled[tableStyleItemType].Item2["SeparatorWidth"] = tableStyleData.Borders[borderType].BorderWeight.ToTableStyleWidthString();
                    handled[tableStyleItemType].Item2["SeparatorColor"] = $"#{tableStyleData.Borders[borderType].Color.ToArgb() & 0xffffff:X6}";
                  }
                }
              }
              if (tableStyleItemType == MsExcelTableStyleItemType.FirstColumn)
              {
                foreach (var borderType in new MsExcelBorderType[] { MsExcelBorderType.Right, MsExcelBorderType.Left })
                {
                  if (tableStyleData.Borders[borderType].Color != Color.Transparent)
                  {
                    handled[tableStyleItemType].Item2["SeparatorStyle"] = tableStyleData.Borders[borderType].LineStyle.ToTableLineStyleString();
                    handled[tableStyleItemType].Item2["SeparatorWidth"] = tableStyleData.Borders[borderType].BorderWeight.ToTableStyleWidthString();
                    handled[tableStyleItemType].Item2["SeparatorColor"] = $"#{tableStyleData.Borders[borderType].Color.ToArgb() & 0xffffff:X6}";
                  }
                }
              }
            }

            if (tableStyleItemType == MsExcelTableStyleItemType.WholeTable)
            {
              // Outer borders are written when the border has a color or a theme color, as
              // attributes named after the side, such as BorderTopStyle.
              handled[tableStyleItemType].Item2["MaxId"] = "1";

              foreach (var borderType in new MsExcelBorderType[] { MsExcelBorderType.Right, MsExcelBorderType.Left, MsExcelBorderType.Top, MsExcelBorderType.Bottom })
              {
                if (tableStyleData.Borders[borderType].Color == Color.Transparent)
                {
                  if (tableStyleData.Borders[borderType].ThemeColor == Color.Transparent)
                  {
                    continue;
                  }
                }

                handled[tableStyleItemType].Item2[$"Border{borderType}Style"] = tableStyleData.Borders[borderType].LineStyle.ToTableLineStyleString();
                handled[tableStyleItemType].Item2[$"Border{borderType}Width"] = tableStyleData.Borders[borderType].BorderWeight.ToTableStyleWidthString();
                handled[tableStyleItemType].Item2[$"Border{borderType}Color"] = $"#{tableStyleData.Borders[borderType].Color.ToArgb() & 0xffffff:X6}";
              }

              // Inside borders become separators of the column and body styles.
              foreach (var borderType in new MsExcelBorderType[] { MsExcelBorderType.InsideHorizontal, MsExcelBorderType.InsideVertical })
              {
                // Fresh attribute sets replace any earlier ones for those items. Because
                // WholeTable is handled first, nothing has been collected for them yet, and their
                // Name and Id are added when their turn comes.
                if (tableStyleData.Borders[borderType].Color != Color.Transparent)
                {
                  XmlNode setTo = null;
                  MsExcelTableStyleItemType[] setItemsTo = null;

                  if (borderType == MsExcelBorderType.InsideVertical)
                  {
                    setTo = styleSheet.ColumnStyles;
                    setItemsTo = new MsExcelTableStyleItemType[] { MsExcelTableStyleItemType.FirstColumn };
                  }

                  if (borderType == MsExcelBorderType.InsideHorizontal)
                  {
                    setTo = styleSheet.BodyStyles;
                    setItemsTo = new MsExcelTableStyleItemType[] { MsExcelTableStyleItemType.FirstRowStripe, MsExcelTableStyleItemType.SecondRowStripe };
                  }

                  foreach (var id in setItemsTo)
                  {
                    handled[id] = new Tuple<XmlNode, Dictionary<string, string>>(setTo, new Dictionary<string, string>());
                    handled[id].Item2["SeparatorStyle"] = tableStyleData.Borders[borderType].LineStyle.ToTableLineStyleString();
                    handled[id].Item2["SeparatorWidth"] = tableStyleData.Borders[borderType].BorderWeight.ToTableStyleWidthString();
                    handled[id].Item2["SeparatorColor"] = $"#{tableStyleData.Borders[borderType].Color.ToArgb() & 0xffffff:X6}";
                  }
                }
              }
            }
          }
        }
        foreach (var tableStyleItemType in handled.Keys)
        {
          // WholeTable attributes go on the root itself; every other item becomes a new Style
          // child under its section.
          var node = handled[tableStyleItemType].Item1;
          var root = node;

          if (tableStyleItemType != MsExcelTableStyleItemType.WholeTable)
          {
            node = XmlDocumentWrapper.CreateElement(node.OwnerDocument, "Style");
            root.AppendChild(node);
          }

          foreach (var attribute in handled[tableStyleItemType].Item2)
          {
            node.SetAttribute(attribute.Key, attribute.Value);
          }
        }
        Trace.WriteLine(doc.DocumentElement.OuterXml);
        using (var ms = new MemoryStream())
        {
          // Only the bytes up to the stream's position are copied, because GetBuffer can return a
          // longer array.
          styleSheet.Save(ms);
          Url u = destination.ToUrl();
          u.Tag = tableDatum.OwnerSheet; // Needed for URLs when tocs are created.
          var bytes = new byte[ms.Position];
          Array.Copy(ms.GetBuffer(), bytes, ms.Position);

          // When links are kept, the meta comment is rewritten to name the source workbook,
          // keeping its version.
          if (keepSourceLinks) 
          {
            var bufText = Encoding.UTF8.GetString(bytes);
            var match = MetaVersionRegex.Match(bufText);
            bufText = bufText.Replace(match.Value, $"/*<meta sourceDocument=\"{src.ToFileSystemPath()}\" Version=\"{match.Groups["version"].Value}\" />*/"); // maintain version
            FileSystem.Shared.WriteToDisk(bufText, u);
          }
          else
          {
            FileSystem.Shared.WriteToDisk(bytes, u);
          }
          results.Add(u);
        }
      }
      return results;
    }

    public string Process(XPathNodeIterator iter)
    {
      // Only the first node of the iterator is used. It is copied into a new document shared with
      // the common functions, and the method returns an empty string.
      iter.MoveNext();
      mCommonFunctions.CurrentDoc = CurrentDoc = new XmlDocument();

      CurrentDoc.LoadXml(iter.Current.OuterXml);
      switch (iter.Current.LocalName)
      {
        case "Styles":
          // The Styles node becomes a uniquely named stylesheet, named after the input file.
          // Default table CSS, and a meta comment when links are kept, are placed in front before
          // the text is parsed and saved through CssStylesheet.
          CurrentStyleUrl = TemporaryProject.StylesheetFolder.AddFile(new Url(CurrentInputPath).GetFileName(), "css");
          CurrentStyleUrl = GetUniqueFilename(CurrentStyleUrl);
          this.Transform(CurrentDoc, CurrentStyleUrl, new Url("resources:MsExcelImporter\\Styles.xslt"), new object[][] { new object[] { "urn:common", mCommonFunctions } });

          var sourceData = FileSystem.Shared.ReadStringFromDisk(CurrentStyleUrl);
          var defaultTableCss =
              "table{" +
                "    padding:0;" +
                "    margin:0;" +
                "    border-spacing:0px;" +
                "    border-collapse:collapse;" +
              "}" +
              "col {" +
              "    width:65px;" +
              "    padding:0;" +
              "    margin:0;" +
              "}" +
              "tr{" +
                "    height:auto;" +
                "    padding:0;" +
                "    margin:0;" +
              "}" +
              "td{" +
                "    font-family: Calibri;" +
                "    font-size: 11px;" +
                "    background: white;" +
                "    color: black;" +
                "    padding:0px;" +
                "    border: none;" +
              "}";
          if (!mCommonFunctions.KeepSourceLinks)
          {
            sourceData = $"{defaultTableCss}{Environment.NewLine}{Environment.NewLine}{sourceData}";
          }
          else 
          {
            sourceData = $"/*<meta sourceDocument=\"{HttpUtility.HtmlEncode(CurrentInputPath)}\" />*/{Environment.NewLine}{Environment.NewLine}{defaultTableCss}{Environment.NewLine}{Environment.NewLine}{sourceData}";
          }
          var tempCss = new CssStylesheet();
          tempCss.TryLoad(sourceData);
          tempCss.Save(CurrentStyleUrl, false, null, false);

          OutputUrls.Add(CurrentStyleUrl.ToUrl());
          break;
        case "Worksheet":
          // Only the first Table child is read. Its row and column counts bound the header search
          // and the chunk loop.
          var tableTag = iter.Current.SelectChildren("Table", iter.Current.NamespaceURI);
          tableTag.MoveNext();

          var expandedRowCountAttr = tableTag.Current.GetAttribute("ExpandedRowCount", iter.Current.NamespaceURI);
          var expandedColCountAttr = tableTag.Current.GetAttribute("ExpandedColumnCount", iter.Current.NamespaceURI);

          var tableDoc = new XmlDocument();
          tableDoc.LoadXml(tableTag.Current.OuterXml);

          var mgr = new XmlNamespaceManager(tableDoc.NameTable);
          mgr.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");

          var actualRowCount = 0;
          if (String.IsNullOrEmpty(expandedRowCountAttr))
          {
            // Without ExpandedRowCount, the number of Row elements is used, even though ss:Index
            // can skip row numbers.
            actualRowCount = tableDoc.SelectNodes("ss:Table/ss:Row", mgr).Count;
          }
          else
          {
            actualRowCount = int.Parse(expandedRowCountAttr);
          }
          MaxCols = 0;
          if (!String.IsNullOrEmpty(expandedColCountAttr))
          {
            // Without ExpandedColumnCount, an ss:Index resets the count and each other column adds
            // one: Column, Column ss:Index="5", Column gives 1, 5 and 6.
            MaxCols = int.Parse(expandedColCountAttr);
          }
          else
          {
            // Get Out of the Xml Node Collections and Calculate It.
            var cols = tableDoc.SelectNodes("ss:Table/ss:Column", mgr);
            foreach (XmlNode currentCol in cols)
            {
              if (currentCol.Attributes["ss:Index"] != null)
              {
                MaxCols = int.Parse(currentCol.Attributes["ss:Index"].Value);
              }
              else
              {
                MaxCols++;
              }
            }
          }

          bool first = true;
          mCommonFunctions.CurrentWorksheet = CurrentDoc.DocumentElement.GetAttribute("ss:Name", true, null).Value;
          MaxRows = actualRowCount;

          // headerRow is a 1-based row number, or -1. The two positions locate the header Row
          // element and the first element at or after the row below it.
          var headerRow = CalculateHeaderRow(tableDoc);
          HeaderPosition = CalculateRowPosition(tableDoc, headerRow);
          PostHeaderPosition = CalculateRowPosition(tableDoc, headerRow + 1, any: true);

          var persisted = 0;
          // Chunk loop: the first pass always runs for a non-empty sheet, and further passes run
          // while fewer rows are registered than the sheet has (the row count less the persisted
          // header passes it was raised by). Each pass writes one topic or snippet.
          while (first && actualRowCount != 0 || mCommonFunctions.UniqueRows.Count < actualRowCount - persisted)
          {
            first = false;
            // With a 7-row sheet, LimitRowsCount 3 and a persisted header, the first pass
            // registers rows 0 to 2. The second pass then skips 3 - 1 = 2 and adds rows 3 and 4;
            // the third pass adds rows 5 and 6. Registered rows (7) then equal 10 - 3, so the loop
            // ends after three chunks.
            mCommonFunctions.RowsToSkip = mCommonFunctions.UniqueRows.Count - persisted;

            if (mCommonFunctions.PersistFirstRowAsHeader) { persisted++; }

            mCommonFunctions.CurrentTopicTitle = mCommonFunctions.Sanify(CurrentDoc.DocumentElement.GetAttribute("ss:Name", true, null).Value);
            var target = SaveWorksheetsAsSnippets ? TemporaryProject.SnippetFolder : TemporaryProject.ContentFolder;
            if (String.IsNullOrEmpty(WorkbookSubFolder))
            {
              // Each chunk gets its own unique URL under the import folder (plus the workbook
              // folder when it is used), so the chunks of one sheet do not overwrite each other.
              CurrentTopicUrl = target.AddFolder(CurrentImportName).AddFile(mCommonFunctions.CurrentTopicTitle, WorksheetExtension).ToUrl();
            }
            else
            {
              CurrentTopicUrl = target.AddFolder(CurrentImportName).AddFolder(WorkbookSubFolder).AddFile(mCommonFunctions.CurrentTopicTitle, WorksheetExtension).ToUrl();
            }

            CurrentTopicUrl = FileSystem.Shared.GenerateUniqueUrl(CurrentTopicUrl);
            CurrentTopicUrl = GetUniqueFilename(CurrentTopicUrl);

            var outputFolder = TemporaryProject.ContentFolder.AddFolder("x");
            // Queued for PopWorksheets, relative to ContentFolder/x.
            mCommonFunctions.PushWorksheet(new Url(CurrentTopicUrl).ToRelative(outputFolder));

            if (SaveWorksheetsAsSnippets)
            {
              var base_ = TemporaryProject.ContentFolder.AddFolder("x");
              // Set relative to ContentFolder/x, at the depth of the content import folder.
              mCommonFunctions.SnippetDirectory = CurrentTopicUrl.ToBaseUrl().ToRelative(base_).ToString();
            }

            if (mCommonFunctions.PreserveSourceStyles)
            {
              // With source styles preserved, the sheet's own table style is used when
              // GenerateTableStyles produced one, with its path relative to the chunk's folder.
              mCommonFunctions.HasTableStyle = mTableCssRef.ContainsKey(mCommonFunctions.CurrentWorksheet);
              if (mCommonFunctions.HasTableStyle)
              {
                mCommonFunctions.CurrentTableStyle = mTableCssRef[mCommonFunctions.CurrentWorksheet].ToRelative(CurrentTopicUrl.ToBaseUrl()).ToString();
                mCommonFunctions.CurrentTableName = GetTableStyleName(mTableCssRef[mCommonFunctions.CurrentWorksheet]);
              }
            }

            // Without a persisted header, a 7-row sheet with a limit of 3 gives 3 + 0 < 7 and 3 +
            // 3 < 7 for the first two chunks, which are not last, and 3 + 6 >= 7 for the third,
            // which is.
            IsLastChunkOrNoChunk = (ImportDocument as CatapultImportExcelFile).LimitRows && (((ImportDocument as CatapultImportExcelFile).LimitRowsCount + mCommonFunctions.UniqueRows.Count) < actualRowCount) ? false : true;

            // Transform
            FileSystem.Shared.CreateDirectory(CurrentTopicUrl.ToBaseUrl());
            this.Transform(CurrentDoc, CurrentTopicUrl, new Url("resources:MsExcelImporter\\Worksheet.xslt"), new object[][] { new object[] { "urn:importer", this }, new object[] { "urn:common", mCommonFunctions } });

            // The transform writes the file in any case, but it is listed as an output only when
            // the sheet title is not excluded.
            if (!Excluded(mCommonFunctions.CurrentTopicTitle))
            {
              OutputUrls.Add(CurrentTopicUrl.ToUrl());
            }
            mCommonFunctions.RowTallyStack.Clear();

            if (mCommonFunctions.PersistFirstRowAsHeader)
            {
              // With a persisted header, the header row is pushed again in every chunk, so the
              // bound is raised by one per pass; the loop condition takes the passes off again,
              // as the header is registered once.
              actualRowCount++;
            }

            if (actualRowCount == 0)
            {
              break;
            }

          }
          // Clearing after the last chunk lets the next sheet register its rows and columns from
          // scratch.
          mCommonFunctions.UniqueRows.Clear();
          mCommonFunctions.PopColumns();
          break;
      }
      return string.Empty;
    }
    #endregion

    #region Filtering
    protected bool Excluded(IUrl input)
    {
      // Filters are '|'-separated URLs. A workbook is excluded only when a filter's path equals
      // CurrentInputFileOrigin exactly, case included, and that filter names neither Worksheets
      // nor Worksheet. The match is made against CurrentInputFileOrigin, so it must be set before
      // the call.
      var retValue = false;
      var rings = new UrlList((ImportDocument as CatapultImportExcelFile).ExclusionFilters, '|');
      var query = from excluded in rings
                  where (CurrentInputFileOrigin.ToFileSystemPath().Equals(excluded.ToFileSystemPath()))
                  select excluded;

      if (query.Count() > 0)
      {
        retValue = (String.IsNullOrEmpty(query.First().GetArgument("Worksheets", string.Empty))) && (String.IsNullOrEmpty(query.First().GetArgument("Worksheet", string.Empty)));
      }
      return retValue;
    }

    /// <summary>
    /// -1 means no row or column is given; rows and columns are 1-based, as callers pass them.
    /// </summary>
    public bool Excluded(string sheet) { return Excluded(sheet, -1, -1); }
    public bool ExcludeRow(string sheet, int row) { return Excluded(sheet, row, -1); }
    public bool ExcludeColumn(string sheet, int col) { return Excluded(sheet, -1, col); }

    protected bool Excluded(string sheet, int row, int col)
    {
      // Paths are compared here ignoring case. A filter's Worksheets list excludes a whole sheet.
      // A filter with Worksheet=Data and RowNumbers=1,3 makes ExcludeRow("Data", 3) true and
      // ExcludeRow("Data", 2) false, and ColumnNumbers works the same way for columns.
      var retValue = false;
      var rings = new UrlList((ImportDocument as CatapultImportExcelFile).ExclusionFilters, '|');
      var query = from excluded in rings
                  where (CurrentInputFileOrigin.ToFileSystemPath().EqualsIgnoreCase(excluded.ToFileSystemPath()))
                  select excluded;
      if (query.Count() > 0)
      {
        foreach (var hit in query)
        {
          if (hit.GetArgument("Worksheets", string.Empty).Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).Contains(sheet))
          {
            retValue = true;
          }
          var qualSheet = hit.GetArgument("Worksheet", string.Empty);
          if (!String.IsNullOrEmpty(qualSheet) && qualSheet.Equals(sheet))
          {
            if (row != -1 || col != -1)
            {
              var rowString = hit.GetArgument("RowNumbers", string.Empty);
              var colString = hit.GetArgument("ColumnNumbers", string.Empty);

              var rowParts = rowString.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
              var colParts = colString.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

              retValue = (row != -1 && (rowParts.Contains(row.ToString())));

              if (!retValue)
              {
                retValue = (col != -1 && (colParts.Contains(col.ToString())));
              }
            }
          }
        }
      }
      return retValue;
    }

    public string Resolve(string href)
    {
      // For each group, the last non-empty value across matches wins, so "#Summary!B4" gives sheet
      // Summary and resolves to "Summary.htm". With a file part and workbook folders, the result
      // starts with "../" plus the workbook's file name. An href with nothing matching comes back
      // unchanged.
      string toReturn = href;
      var matches = SHEET_REGEX.Matches(href);
      if ((matches.Count > 0))
      {
        var results = new Dictionary<string, string>();
        foreach (var groupName in SHEET_REGEX.GetGroupNames())
        {
          foreach (Match match in matches)
          {
            if (!String.IsNullOrEmpty(match.Groups[groupName].Value))
            {
              results[groupName] = match.Groups[groupName].Value;
            }
          }
        }
        toReturn = string.Empty;

        if ((results.ContainsKey("file") && (ImportDocument as CatapultImportExcelFile).SaveWorkbookToFolder))
        {
          var url = new Url(results["file"]);
          toReturn = $"../{url.GetFileName()}/";
        }


        // With a file but no sheet, the file's XML counterpart is looked for: first at the given
        // path, else beside the current workbook. Its first Worksheet's name becomes the page.
        // When that XML is not found, the original href is returned.
        if ((!results.ContainsKey("sheet") && results.ContainsKey("file")))
        {
          var url = new Url(results["file"]);
          var newUrl = new Url(CurrentInputFileOrigin).ToBaseUrl().AddFile(results["file"]).ToUrl();
          var dest = url.DoesFileExist() ? url : newUrl;
          dest.Extension = "xml";
          if (FileSystem.Shared.DoesFileExist(dest))
          {
            var srcDoc = new XmlDocument();
            srcDoc.Load(dest.ToFileSystemPath());
            var sheetName = srcDoc.DocumentElement.LookupChild("Worksheet").GetAttribute("ss:Name", true, null).Value;
            toReturn = $"{toReturn}{sheetName}.htm";
          }
          else
          {
            toReturn = href;
          }
        }
        if (results.ContainsKey("sheet") && !String.IsNullOrEmpty(results["sheet"]))
        {
          toReturn = $"{toReturn}{results["sheet"]}.htm";
        }
      }
      return toReturn;
    }
    #endregion

    #region Chart Attachment Methods
    /// <summary>
    /// Maps origin workbook to sheet name to attached images and equation snippets, filled while
    /// charts and equations are exported.
    /// </summary>
    private Dictionary<IUrl, Dictionary<string, UrlList>> mAttachments = new Dictionary<IUrl, Dictionary<string, UrlList>>();

    protected void InsertAttachment(IUrl src, string sheet, IUrl attachment)
    {
      if (!mAttachments.ContainsKey(src))
      {
        mAttachments[src] = new Dictionary<string, UrlList>();
      }
      if (!mAttachments[src].ContainsKey(sheet))
      {
        mAttachments[src][sheet] = new UrlList();
      }
      mAttachments[src][sheet].AddUnique(attachment.ToUrl());
    }

    public XPathNodeIterator GetAttachedItems()
    {
      // Looks up the current workbook path and sheet. Snippet attachments become snippetText
      // elements with the namespace declared, and other attachments become img elements. Each src
      // is relative to the current topic's folder, and the result is empty when the sheet has no
      // attachments.
      var results = CurrentDoc.CreateElement("p");
      var inputUrl = new Url(CurrentInputPath);
      if (mAttachments.ContainsKey(inputUrl) && mAttachments[inputUrl].ContainsKey(mCommonFunctions.CurrentWorksheet))
      {
        foreach (var img in mAttachments[inputUrl][mCommonFunctions.CurrentWorksheet])
        {
          XmlAttribute attr;
          XmlElement elem = null;
          if (img.HasExtensionIn(CatapultSnippetFile.ExtensionList))
          {
            elem = CurrentDoc.CreateElement("TorbeTra:snippetText");
            attr = CurrentDoc.CreateAttribute("xmlns:TorbeTra");
            attr.Value = "http://www.madcapsoftware.com/Schemas/TorbeTra.xsd";
            elem.Attributes.Append(attr);
          }
          else
          {
            elem = CurrentDoc.CreateElement("img");
          }
          attr = CurrentDoc.CreateAttribute("src");
          attr.Value = img.ToRelative(CurrentTopicUrl.ToBaseUrl()).ToString();
          elem.Attributes.Append(attr);
          results.AppendChild(elem);
        }
      }
      return results.CreateNavigator().Select("node()");
    }
    #endregion

    #region TableStyle Naming Methods
    public string GetTableStyleName(IUrl ts)
    {
      // Starts from the file name. When several selectors match mNameScraper, the last one wins;
      // ".TableStyle-Grid-Body1" gives "Grid-".
      var retValue = ts.GetFileName();
      var tbl = new CatapultCssTableStyleFile(TemporaryProject);
      tbl.Load(ts);
      if (tbl.Stylesheet != null)
      {
        foreach (var item in tbl.Stylesheet.Items)
        {
          if (item is CssRulesetItem && (!String.IsNullOrEmpty((item as CssRulesetItem).SelectorString)))
          {
            var sel = (item as CssRulesetItem).SelectorString;
            if (mNameScraper.IsMatch(sel))
            {
              retValue = mNameScraper.Match(sel).Groups["tableName"].Value;
            }
          }
        }
      }
      return retValue;
    }
    #endregion

    #region Promenent Algorithm Methods
    public int DisplayIndex()
    {
      // Counts the registered rows 0 to Count-1 that are visible and not excluded, then subtracts
      // one, giving the 0-based display index of the last such row. Rows {0: visible, 1: hidden,
      // 2: visible} give 2 - 1 = 1, and no qualifying row gives -1.
      var retValue = 0;
      for (var idx = 0; idx < mCommonFunctions.UniqueRows.Count; idx++)
      {
        if (mCommonFunctions.UniqueRows[idx] && !ExcludeRow(mCommonFunctions.CurrentWorksheet, idx + 1))
        {
          retValue++;
        }
      }
      return retValue - 1;
    }

    /// <summary>
    ///  Calculate the first visible header row and return a position index into ExcelWrapper/DOM Xml.
    /// </summary>
    /// <returns></returns>
    protected int CalculateHeaderRow(XmlDocument ws)
    {
      int headerRow = -1;
      // Row numbers run from 1 to MaxRows. The hidden flag is read only for rows that have a Row
      // element; a row without an element counts as visible, and -1 means no row qualified.
      for (int updx = 1; updx <= MaxRows; updx++)
      {
        bool hidden = false;
        var headerRowUpdx = CalculateRowPosition(ws, updx);
        if (headerRowUpdx != -1)
        {
          var wsMgr = new XmlNamespaceManager(ws.NameTable);
          wsMgr.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
          var table = ws.SelectNodes("ss:Table/ss:Row", wsMgr);
          // CalculateRowPosition returns a 1-based position, so the node list is read at position
          // minus one.
          var attr = table.Item(headerRowUpdx - 1).Attributes["ss:Hidden"];
          hidden = (attr != null && attr.Value == "1");
        }
        if (!ExcludeRow(mCommonFunctions.CurrentWorksheet, updx))
        {
          if (!hidden || mCommonFunctions.ImportHiddenRowsColumns)
          {
            headerRow = updx;
            break;
          }
        }
      }
      return headerRow;
    }

    /// <summary>
    ///   Calcualtes the position of a row index into Excel.
    /// </summary>
    /// <param name="ws"></param>
    /// <param name="row"></param>
    /// <param name="any"></param>
    /// <returns></returns>
    protected int CalculateRowPosition(XmlDocument ws, int row, bool any = false)
    {
      // Returns the 1-based position of the Row element for a row number. An element with a
      // matching ss:Index is used directly. Otherwise the implied numbers are followed, where an
      // element without ss:Index is the previous number plus one. For elements numbered 1, 4 and
      // 5, row 5 gives position 3, and row 2 gives -1, or 2 when any is set, since that accepts
      // the first row at or beyond it.
      int headerRowPosition = -1;
      var mgr = new XmlNamespaceManager(ws.NameTable);
      mgr.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");

      var node = ws.SelectNodes($"ss:Table/ss:Row[@ss:Index = '{row}']", mgr);
      var list = ws.SelectNodes($"ss:Table/ss:Row", mgr);

      if (node.Count > 0)
      {
        headerRowPosition = 0;
        foreach (XmlNode updx in list)
        {
          headerRowPosition++;
          if (node.Item(0).Equals(updx)) { break; }
        }
      }
      else
      {
        var rowStamp = 0;
        var pos = 0;
        foreach (XmlNode updx in list)
        {
          pos++;
          if (updx.Attributes["ss:Index"] == null)
          {
            rowStamp++;
          }
          else
          {
            rowStamp = int.Parse(updx.Attributes["ss:Index"].Value);
          }
          if ((rowStamp == row) || (any && (rowStamp >= row)))
          {
            headerRowPosition = pos;
            break;
          }
        }
      }

      return headerRowPosition;
    }
    #endregion

    #endregion

  }
}
