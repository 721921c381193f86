/*
 * Wraps an Aspose.Cells workbook for a two-way text round trip and for reading facts out of
 * workbook files. A workbook is loaded into mWorkBook by OpenWorkbook or ImportCSV.
 * FindFormattedRuns is then called with restore false to pull translatable texts out as units and
 * leave numbered tokens in their place, and later with restore true to turn the tokens back into
 * text through the caller's delegate. CloseAndSave writes the workbook to mFileUrl and drops it.
 * mFilterSettings, given at construction, decides which sheets, cells, headers and comments take
 * part. The Get methods and SaveToXml load their own workbook from a URL after setting the
 * license, and return shapes, table styles, number formats or sheet names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Tables;
using System.Web;
using System.Text;
using System.Globalization;
using TELTATRO.TextUtilitiesKit;
using System.Drawing.Imaging;
using System.Drawing;
using TELTATRO.CommonInterfacesKit.Translation;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Aspose.Cells.Rendering;
using S = TELTATRO.MsExcelKit.LocalizedStrings;  // 007's string class is LocalizedStrings

namespace TELTATRO.MsExcelKit {

	#region Enumerations

	#endregion

	#region Classes

	public partial class MsExcelAsposeWrapper : Controller, IMsExcelWrapper {
		#region Fields

		/// <summary>
		/// The workbook being edited. OpenWorkbook or ImportCSV sets it and CloseAndSave clears it,
		/// so FindFormattedRuns and LoadDataTable need one of those loads first.
		/// </summary>
		private Workbook mWorkBook;
		/// <summary>
		/// Culture applied to the loaded workbook through SetLanguage whenever the property is
		/// assigned.
		/// </summary>
		private CultureInfo mDefaultLanguage;
		/// <summary>
		/// Save target for CloseAndSave. It is remembered from the last open or import, or replaced
		/// by CloseAndSave(IUrl).
		/// </summary>
		private IUrl mFileUrl;
		/// <summary>
		/// Option keys read during extraction: includeSheetLabels, includeHiddenWorksheet,
		/// includeHeaderAndFooter, Direction, includeHiddenRowAndColumn,
		/// includeCellContainingFormula, includeComments, sourceColumn and targetColumn. Flag
		/// values go through bool.Parse, so each must read "True" or "False", and a missing key
		/// throws once it is reached. With a null dictionary most parts are included, but hidden
		/// sheets and formula cells are left out and the direction is top down.
		/// </summary>
		private Dictionary<string, string> mFilterSettings;

		#endregion

		#region Delegate and event definition

		/// <summary>
		/// Builds a result unit from the extracted text, a kind label ("cell", "header", "footer"
		/// or "comment") and the unit's zero-based position. That position is results.Count before
		/// the unit is added.
		/// </summary>
		public delegate object CreateUnit(ITokenizedString ts, string type, int resultsCount);
		/// <summary>
		/// On extraction it receives the unit's one-based token number and returns the text to
		/// leave in the workbook. On restore it receives the text currently there and returns the
		/// text to write back.
		/// </summary>
		public delegate string ReplaceString(string num);

		#endregion

		#region Constructors 

		/// <summary>
		/// Same as passing null settings, which selects the defaults described on mFilterSettings.
		/// </summary>
		public MsExcelAsposeWrapper() : this(null) { }

		/// <summary>
		/// Sets the license from the resource stream before this instance creates any workbook. The
		/// stream is disposed once the license has read it.
		/// </summary>
		public MsExcelAsposeWrapper(Dictionary<string, string> filterSettings) {
			License excelLicense = new License();
			using (Stream licenseStream = GetLicense()) {
				excelLicense.SetLicense(licenseStream);
			}
			
			this.mFilterSettings = filterSettings;
		}

		#endregion

		#region Properties 

		/// <summary>
		/// GetShapesData indexes this array by the numeric value of MsExcelShapeStorageTypes to
		/// pick a temporary file's extension, so its order must stay in step with that enumeration.
		/// </summary>
		public static object[] OpaqueImageTypes { get; private set; } = new object[] { "BMP", "GIF", "PNG", "JPEG", "EPS", "TIFF", null };

		public Workbook CurrentWorkBook {
			get { return mWorkBook; }
		}

		public CultureInfo DefaultLanguage {
			get { return mDefaultLanguage; }
			// The culture is stored even when no workbook is loaded. When one is loaded,
			// SetLanguage is applied to it and any exception it throws is discarded.
			set {
				mDefaultLanguage = value;
				try {
					if (mWorkBook != null) {
						SetLanguage();
					}
				} catch { }
			}
		}

		/// <summary>
		/// Always true; nothing is checked.
		/// </summary>
		public bool IsMinimumVersionInstalled {
			get { return true; }
		}

		#endregion

		#region Methods 

		#region Load Methods

		/// <summary>
		/// Loads the file at the URL's file system path, replacing any workbook already held
		/// without saving it. That URL becomes the later CloseAndSave target.
		/// </summary>
		public void OpenWorkbook(IUrl url) {
			string urlString = url.ToFileSystemPath();
			mWorkBook = new Workbook(urlString);

			mFileUrl = url;
		}

		/// <summary>
		/// Picks the separator from the file text. Tab is used when a tab exists and either there
		/// is no comma or the first tab comes before the first comma; otherwise TxtLoadOptions
		/// keeps its default. For "a\tb,c" the tab at 1 precedes the comma at 3, so tab is chosen;
		/// for "a,b\tc" it is not.
		/// </summary>
		public void ImportCSV(IUrl url) {
			string fileText = FileSystem.Shared.ReadStringFromDisk(url);
			char separator = '\0';
			if (fileText.Length > 0 && fileText.IndexOf('\t') > -1 &&
				(fileText.IndexOf(',') < 0 || fileText.IndexOf('\t') < fileText.IndexOf(','))) {
				separator = '\t';
			}
			string urlString = url.ToFileSystemPath();
			mWorkBook = new Workbook();
			mWorkBook.Worksheets.Add();
			TxtLoadOptions tlo = new TxtLoadOptions();
			if (separator != '\0') {
				tlo.Separator = separator;
			}

			// The CSV is imported into the first worksheet at row 0, column 0. The file is read
			// twice: once as text for the separator test and once by ImportCSV.
			mWorkBook.Worksheets[0].Cells.ImportCSV(urlString, tlo, 0, 0);
			mFileUrl = url;
		}

		/// <summary>
		/// Stacks the used display range of each worksheet into the first worksheet, then deletes
		/// the other sheets. Each block keeps its own first row and column, shifted down by
		/// rowOffset, with at least one empty row after it. Example: a first sheet using rows 0 to
		/// 9 is copied onto itself and the offset becomes 11; a second sheet whose range starts at
		/// row 2 with 5 rows lands at row 13, and the offset becomes 19. Sheets with no display
		/// range are skipped.
		/// </summary>
		public void CondenseWorkbookToOneSheet() {
			if(CurrentWorkBook == null) { return; }

			int rowOffset = 0;
			foreach(Worksheet ws in CurrentWorkBook.Worksheets) {
				Aspose.Cells.Range range = ws.Cells.MaxDisplayRange;
				if (range == null) { continue; }
				Aspose.Cells.Range targetRange = CurrentWorkBook.Worksheets[0].Cells.CreateRange((range.FirstRow + rowOffset), range.FirstColumn, range.RowCount, range.ColumnCount);
				targetRange.Copy(range);
				rowOffset += range.FirstRow + range.RowCount + 1;
			}
			// Removing index 1 repeatedly keeps sheet 0, which now holds the combined content.
			while(CurrentWorkBook.Worksheets.Count > 1) {
				CurrentWorkBook.Worksheets.RemoveAt(1);
			}
		}

		#endregion

		#region Close Methods

		/// <summary>
		/// Redirects the save to a new URL; the format then comes from that URL's extension.
		/// </summary>
		public void CloseAndSave(IUrl url) {
			mFileUrl = url;
			CloseAndSave();
		}

		/// <summary>
		/// Saves only when a workbook is held, using mFileUrl for both path and format. It then
		/// drops the workbook, so a second call does nothing.
		/// </summary>
		public void CloseAndSave() {
			if (mWorkBook != null) {
				mWorkBook.Save(mFileUrl.ToFileSystemPath(), GetSaveFormatFromFile(mFileUrl));
				mWorkBook = null;
			}
		}

		/// <summary>
		/// Maps the extension to a save format after removing a trailing "skl" extension, so
		/// "report.xls.skl" saves as Excel97To2003. Any other extension, or none, falls back to
		/// Xlsx.
		/// </summary>
		public SaveFormat GetSaveFormatFromFile(IUrl url) {
			if(url.HasExtensionIn("skl")) {
				url = url.RemoveExtension();
			}
			switch(url.Extension) {
				case "xlsx":
					return SaveFormat.Xlsx;
				case "xls":
					return SaveFormat.Excel97To2003;
				case "csv":
					return SaveFormat.CSV;
				case "html":
					return SaveFormat.Html;
			}
			return SaveFormat.Xlsx;
		}

		#endregion

		#region Find Format and Get Results

		/// <summary>
		/// Returns the localized label for a direction. FindFormattedRuns compares the Direction
		/// setting against these labels, so the setting must hold the label text exactly as
		/// produced here.
		/// </summary>
		public static string GetStringForCellDirection(CellDirection cd) {
			switch (cd) {
				case CellDirection.TopDownLeftToRight:
					return S.Get(1, "Top Down and Left to Right");
				case CellDirection.LeftToRightTopDown:
					return S.Get(2, "Left to Right and Top Down");
				case CellDirection.ColumnChoice:
					return S.Get(3, "Choose 2 columns as Source and Target");
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Runs one pass over the workbook in either direction. With restore false, each
		/// translatable text goes to unitCreator and is replaced in the workbook by replace of its
		/// token number. With restore true, the same places are visited and their current text is
		/// passed to replace and written back. For each visible, or allowed hidden, sheet the order
		/// is headers, cells in the chosen direction, charts, text shapes, then footers. Sheet
		/// names are collected last on extraction but renamed first on restore.
		/// </summary>
		public IList<object> FindFormattedRuns(bool restore, CreateUnit unitCreator,ReplaceString replace) {
			IList<object> results = new List<object>();

			if (restore) {
				foreach (Worksheet ws in mWorkBook.Worksheets) {
					if (mFilterSettings == null || bool.Parse(mFilterSettings["includeSheetLabels"])) {
						LoadPageName(ws, ref results, restore, replace, unitCreator);
					}
				}

			}
			foreach (Worksheet ws in mWorkBook.Worksheets) {
				if (ws.IsVisible || (mFilterSettings != null && bool.Parse(mFilterSettings["includeHiddenWorksheet"]))) {
					if (mFilterSettings == null || bool.Parse(mFilterSettings["includeHeaderAndFooter"])) {
						LoadHeaders(ws, ref results, restore, replace, unitCreator);
					}
					// A Direction that matches none of the three labels visits no cells or cell
					// comments on that sheet, while charts, shapes, headers and footers are still
					// handled.
					string direction = mFilterSettings == null ? GetStringForCellDirection(CellDirection.TopDownLeftToRight) : mFilterSettings["Direction"];
					if (direction == GetStringForCellDirection(CellDirection.LeftToRightTopDown)) {
						LoadLeftToRightTopDown(ws, ref results, restore, replace, unitCreator);
					} else if (direction == GetStringForCellDirection(CellDirection.TopDownLeftToRight)) {
						LoadTopDownLeftToRight(ws, ref results, restore, replace, unitCreator);
					} else if (direction == GetStringForCellDirection(CellDirection.ColumnChoice)) {
						LoadSourceColumn(ws, ref results, restore, replace, unitCreator);

					}
					// Only on restore, after the sheet's cells have been written back,
					// UpdateColumnName is called on the sheet's tables.
					if (ws.ListObjects != null && restore) {
						ws.ListObjects.UpdateColumnName();
					}
					LoadCharts(ws, ref results, restore, replace, unitCreator);
					LoadTextShapes(ws, ref results, restore, replace, unitCreator);
					if (mFilterSettings == null || bool.Parse(mFilterSettings["includeHeaderAndFooter"])) {
						LoadFooters(ws, ref results, restore, replace, unitCreator);
					}
				}
			}
			if (!restore) {
				foreach (Worksheet ws in mWorkBook.Worksheets) {
					if (mFilterSettings == null || bool.Parse(mFilterSettings["includeSheetLabels"])) {
						LoadPageName(ws, ref results, restore, replace, unitCreator);
					}
				}
			}
			return results;
		}

		/// <summary>
		/// Exports from the first row and column through the last cell holding data, so leading
		/// empty rows and columns are included. MaxDataRow and MaxDataColumn are zero-based, hence
		/// the +1 in both counts.
		/// </summary>
		public DataTable LoadDataTable(int worksheetIndex = 0) {
			Worksheet tws = mWorkBook.Worksheets[worksheetIndex];
			return tws.Cells.ExportDataTable(0, 0, tws.Cells.MaxDataRow + 1, tws.Cells.MaxDataColumn + 1);
		}

		/// <summary>
		/// On extraction the sheet name is XML-escaped for CreateFromTagged, and the sheet is
		/// renamed to the token. On restore the current name is passed through replace. In both
		/// passes the result is HTML-decoded before it is assigned.
		/// </summary>
		private void LoadPageName(Worksheet ws, ref IList<object> results, bool restore,
																ReplaceString replace, CreateUnit create) {
			if (!restore) {
				results.Add(create(
					TokenizedString.CreateFromTagged(XmlNodeCreator.ToXmlText(ws.Name)), "cell", results.Count));
			}
			ws.Name = HttpUtility.HtmlDecode(replace(restore ? ws.Name : results.Count.ToString()));
		}

		/// <summary>
		/// Visits header sections 0 to 2 and skips empty ones. Extraction turns the header script
		/// into Header-tagged runs and leaves the token as the section's script. Restore expects
		/// replace to return tagged runs again and rebuilds the script from them.
		/// </summary>
		private void LoadHeaders(Worksheet ws, ref IList<object> results, bool restore,
															ReplaceString replace, CreateUnit create) {
			for (int i = 0; i < 3; i++) {
				string text = ws.PageSetup.GetHeader(i);
				if (!string.IsNullOrEmpty(text)) {
					if (!restore) {
						string tagged = ParseTaggedFromHeaderScript(text, true);
						results.Add(create(TokenizedString.CreateFromTagged(tagged), "header", results.Count));
						ws.PageSetup.SetHeader(i, replace(results.Count.ToString()));//token
					} else {
						string headerScript = ParseHeaderScriptFromTagged(replace(text), true);
						ws.PageSetup.SetHeader(i, headerScript);
					}
				}
			}
		}

		/// <summary>
		/// Works like LoadHeaders for the three footer sections, using Footer elements and the
		/// "footer" unit kind.
		/// </summary>
		private void LoadFooters(Worksheet ws, ref IList<object> results, bool restore,
															ReplaceString replace, CreateUnit create) {
			for (int i = 0; i < 3; i++) {
				string text = ws.PageSetup.GetFooter(i);
				if (!string.IsNullOrEmpty(text)) {
					if (!restore) {
						string tagged = ParseTaggedFromHeaderScript(text, false);
						results.Add(create(TokenizedString.CreateFromTagged(tagged), "footer", results.Count));
						ws.PageSetup.SetFooter(i, replace(results.Count.ToString()));
					}
					else {
						string footerScript = ParseHeaderScriptFromTagged(replace(text), false);
						ws.PageSetup.SetFooter(i, footerScript);
					}
				}
			}
		}

		/// <summary>
		/// Splits a header or footer script into runs. Each run is an element whose Format
		/// attribute holds the leading ampersand codes and whose content is the text up to the next
		/// ampersand. The recognized codes are a quoted font, C, and K with six following
		/// characters; any other character after an ampersand starts the text. For
		/// "&amp;KFF0000Hi&amp;CPage" this yields a Header with Format "&amp;amp;KFF0000" around
		/// "Hi", then one with Format "&amp;amp;C" around "Page". The inner text is not escaped.
		/// </summary>
		private string ParseTaggedFromHeaderScript(string script, bool isHeader) {
			string baseType = isHeader ? "Header" : "Footer";
			string returnString = string.Empty;
			while (!string.IsNullOrEmpty(script)) {
				string _format = string.Empty;
				while (script.StartsWith("&")) {
					//Font and font size "&\"Some Font Name,Regular\"&12"
					//Add to Format attribute
					_format += "&";
					script = script.Remove(0, 1);
					if (script.StartsWith("\"")) {
						// Searching from position 1 finds the closing quote, so the whole quoted
						// font name, quotes included, joins the format.
						_format += script.Substring(0, script.IndexOf("\"", 1) + 1);
						script = script.Remove(0, script.IndexOf("\"", 1) + 1);
					}
					//Text format with color "&Kffff00Elavated text"
					//Add to Format attribute
					else if (script.StartsWith("C")) {
						_format += "C";
						script = script.Remove(0, 1);
					}
					else if (script.StartsWith("K")) {
						_format += script.Substring(0, 7);
						script = script.Remove(0, 7);
					}
				}
				string innerText = (script.IndexOf("&") >= 0 ? script.Substring(0, script.IndexOf("&")) : script);
				returnString += string.Format(@"<{0} Format=""{1}"">{2}</{3}>",
								baseType, XlsToXmlAttribute(_format), innerText, baseType);
				// Removing exactly the text length leaves the script at the next ampersand, or
				// empty, which ends the outer loop.
				script = script.Remove(0, innerText.Length);
			}
			return returnString;
		}

		/// <summary>
		/// Rebuilds a script by concatenating, for each Header or Footer element found, its decoded
		/// Format attribute and its content unchanged. Text outside the elements is dropped, so a
		/// translation returned without the elements yields an empty section. The lazy groups stop
		/// at the first closing quote and closing tag, and the next search starts one character
		/// past the current match start, which is enough to reach the following element.
		/// </summary>
		private string ParseHeaderScriptFromTagged(string tagged, bool isHeader) {
			StringBuilder script = new StringBuilder();
			string baseType = isHeader ? "Header" : "Footer";
			Regex re = new Regex(string.Format(@"<{0} Format=""(.*?)"">(.*?)</{1}>", baseType, baseType), RegexOptions.Singleline);
			Match m = re.Match(tagged);

			while(m.Success) {
				string _format = m.Groups[1].Value;
				string innerText = m.Groups[2].Value;

				script.Append(XmlAttributeToXls(_format) + innerText);

				m = re.Match(tagged, m.Index + 1);
			}
			return script.ToString();
		}

		private string XlsToXmlAttribute(string xlsString) {
			// &amp; is replaced first so the entities added after it are not escaped twice.
			// XmlAttributeToXls undoes this in reverse order, with &amp; last.
			return xlsString
				.Replace("&", "&amp;")
				.Replace("\"", "&quot;")
				.Replace("'", "&apos;")
				.Replace("<", "&lt;")
				.Replace(">", "&gt;");
		}

		/// <summary>
		/// Because &amp;amp; is decoded last, "&amp;amp;lt;" becomes "&amp;lt;" rather than "&lt;",
		/// so text escaped once comes back exactly.
		/// </summary>
		private string XmlAttributeToXls(string xmlString) {
			return xmlString
				.Replace("&gt;", ">")
				.Replace("&lt;", "<")
				.Replace("&apos;", "'")
				.Replace("&quot;", "\"")
				.Replace("&amp;", "&");
		}

		/// <summary>
		/// Visits the cells present in the sheet's cell collection, in its enumeration order. A
		/// cell is processed when neither its row nor its column is hidden, or when settings are
		/// absent or allow hidden rows and columns.
		/// </summary>
		private void LoadLeftToRightTopDown(Worksheet ws, ref IList<object> results, bool restore, ReplaceString replace, CreateUnit create) {
			foreach (Cell sci in ws.Cells) {
				if (!ws.Cells.Rows[sci.Row].IsHidden && !ws.Cells.Columns[sci.Column].IsHidden ||
						(mFilterSettings == null || bool.Parse(mFilterSettings["includeHiddenRowAndColumn"]))) {
					ProcessCell(ws, sci, ref results, restore, replace, create);
				}
			}
		}

		/// <summary>
		/// Handles one cell in either pass. Formula cells are skipped entirely, comment included,
		/// unless settings exist, allow formulas and the trial flag is off. String cells and
		/// allowed formula cells are extracted and overwritten through AssignSpecificCell. Other
		/// cell types keep their value, but their comments are still processed.
		/// </summary>
		private void ProcessCell(Worksheet ws, Cell cell, ref IList<object> results, bool restore, ReplaceString replace, CreateUnit create) {
			if (cell.IsFormula) {
				if (mFilterSettings == null || !bool.Parse(mFilterSettings["includeCellContainingFormula"]) || GlobalVariables.InTrial) {
					return;
				}
			}
			if (cell.Type == CellValueType.IsString || cell.IsFormula) {
				if (!restore) {
					ITokenizedString ts = null;
					if (cell.IsFormula) {
						// A formula is tokenized from its formula text, so a restored text
						// starting with "=" is set back as a formula by AssignSpecificCell.
						ts = TokenizedString.CreateFromTagged(cell.Formula);
					}
					else if (!string.IsNullOrWhiteSpace(cell.StringValue)) {
						XmlNodeCreator htmlNode = new XmlNodeCreator("temp");
						// The cell HTML is made XML-parseable before it is loaded: <Br> is
						// self-closed and &nbsp; becomes a literal non-breaking space.
						string htmlContent =  cell.HtmlString.Replace("<Br>", "<Br/>").Replace("&nbsp;", "\u00A0");
						htmlNode.Node.InnerXml = htmlContent;
						// When the parsed HTML has a single top-level node, only that node's inner
						// XML is kept, which drops the wrapper element. With several nodes the
						// whole HTML is tokenized.
						ts = TokenizedString.CreateFromTagged(htmlNode.Node.ChildNodes.Count == 1 ? htmlNode.Node.FirstChild.InnerXml : htmlContent);
					}

					// A whitespace-only string gives no unit, and the return also skips this
					// cell's comment.
					if (ts == null) { return; }
					results.Add(create(ts, "cell", results.Count));
				}
				// The token number is results.Count after the Add, so the first unit, created with
				// index 0, leaves "1" in its cell.
				AssignSpecificCell(cell, ws, replace(restore ? cell.StringValue : results.Count.ToString()));
			}
			LoadComment(ws, cell, ref results, restore, replace, create);
			
		}

		/// <summary>
		/// Walks columns 0 to MaxDataColumn and, within each, rows 0 to MaxDataRow, so units are
		/// numbered down each column before moving right. Hidden columns and rows are skipped
		/// unless settings are absent or allow them.
		/// </summary>
		private void LoadTopDownLeftToRight(Worksheet ws, ref IList<object> results, bool restore, ReplaceString replace, CreateUnit create) {
			for (int j = 0; j <= ws.Cells.MaxDataColumn; j++) {
				if ((mFilterSettings == null || bool.Parse(mFilterSettings["includeHiddenRowAndColumn"])) || !ws.Cells.Columns[j].IsHidden) {
					for (int i = 0; i <= ws.Cells.MaxDataRow; i++) {
						if ((mFilterSettings == null || bool.Parse(mFilterSettings["includeHiddenRowAndColumn"])) || !ws.Cells.Rows[i].IsHidden) {
							Cell cell = ws.Cells[i, j];
							ProcessCell(ws, cell, ref results, restore, replace, create);
						}
					}
				}

			}
		}

		/// <summary>
		/// Handles each row as a pair: the first cell read is in the source column and the second
		/// in the target column. Both columns are named in settings and turned into zero-based
		/// indexes, so this mode needs non-null settings. On extraction a source string becomes a
		/// unit, and the target cell receives its token and the source's style. On restore the
		/// source is left alone and the target's text goes through replace. An empty target cell is
		/// never written.
		/// </summary>
		private void LoadSourceColumn(Worksheet ws, ref IList<object> results, bool restore, ReplaceString replace, CreateUnit create) {
			for (int j = 0; j <= ws.Cells.MaxDataRow; j++) {
				// Set on extraction when the source cell is whitespace-only or numeric, so the
				// target cell in the same row keeps its value.
				bool shouldIgnore = false;
				for (int i = 0; i < 2; i++) {
					bool source = i == 0;
					int numb = source ? ExcelTermMappingDialog.GetColNumberFromName(mFilterSettings["sourceColumn"]) - 1 : ExcelTermMappingDialog.GetColNumberFromName(mFilterSettings["targetColumn"]) - 1;
					Cell cell = ws.Cells[j, numb];
					// As in ProcessCell, formula cells take part only when settings allow them and
					// the trial flag is off.
					if (!cell.IsFormula || (mFilterSettings != null && bool.Parse(mFilterSettings["includeCellContainingFormula"]) && !GlobalVariables.InTrial)) {
						if (cell.Type == CellValueType.IsString || cell.IsFormula) {
							if (source && !restore) {
								ITokenizedString ts = null;
								if (cell.IsFormula) {
									ts = TokenizedString.CreateFromTagged(cell.Formula);
								}
								else if (!string.IsNullOrWhiteSpace(cell.StringValue)) {
									XmlNodeCreator htmlNode = new XmlNodeCreator("temp");
									string htmlContent = cell.HtmlString.Replace("<Br>", "<Br/>").Replace("&nbsp;", "\u00A0");
									htmlNode.Node.InnerXml = htmlContent;
									// Unlike ProcessCell, the source HTML is decoded with
									// StringHelpers.HtmlDecode before it is tokenized.
									ts = TokenizedString.CreateFromTagged(htmlNode.Node.ChildNodes.Count == 1 ? StringHelpers.HtmlDecode(htmlNode.Node.FirstChild.InnerXml) : StringHelpers.HtmlDecode(htmlContent));
								}
								if (ts == null) {
									shouldIgnore = true;
									// continue moves on to the target cell of the same row and
									// skips the source cell's comment.
									continue;
								}
								results.Add(create(ts, "cell", results.Count));
							}
							else if (!source && ((!restore && !shouldIgnore) || restore)) {
								AssignSpecificCell(cell, ws,replace(restore ? cell.StringValue : results.Count.ToString()));
								Cell sourceCell = ws.Cells[j, ExcelTermMappingDialog.GetColNumberFromName(mFilterSettings["sourceColumn"]) - 1];
								// The target takes the source cell's style after its text is
								// written, replacing the style AssignSpecificCell had restored.
								cell.SetStyle(sourceCell.GetStyle());
							}
						}
						else if (cell.Type == CellValueType.IsNumeric) {
							if (source && !restore) {
								shouldIgnore = true;
							}

							if (!source) {
								if ((!restore && !shouldIgnore) || restore) {
									// A numeric target is overwritten with the token or the
									// restored text, like a string target, unless the row's source
									// was ignored.
									AssignSpecificCell(cell, ws, replace(restore ? cell.StringValue : results.Count.ToString()));
								}
							}
						}
						LoadComment(ws, cell, ref results, restore, replace, create);
					}
				}
			}
		}

		/// <summary>
		/// Adds the cell's comment as a "comment" unit when its note has visible text. It is
		/// skipped only when the includeComments setting is false; absent settings include
		/// comments. The comment font is made non-bold in both passes, the HTML note is what gets
		/// tokenized, and the token or restored text replaces the HTML note.
		/// </summary>
		private void LoadComment(Worksheet ws, Cell cell, ref IList<object> results, bool restore, ReplaceString replace, CreateUnit create) {

			if(mFilterSettings != null && !bool.Parse(mFilterSettings["includeComments"])) {
				return;
			}

			Comment cmt = ws.Comments[cell.Row, cell.Column];
			if (cmt != null) {
				ITokenizedString ts = null;
				if (!string.IsNullOrWhiteSpace(cmt.Note)) {
					ts = TokenizedString.CreateFromTagged(cmt.HtmlNote);
				}
				if(ts != null) {
					cmt.Font.IsBold = false;

					if (!restore) {
						results.Add(create(ts, "comment", results.Count));
					}
					cmt.HtmlNote = replace(restore ? cmt.HtmlNote : results.Count.ToString());
				}
			}
		}

		/// <summary>
		/// Treats the chart title and the titles of the category, value, second category and second
		/// value axes alike. A title linked to a source is left untouched, and an empty one is set
		/// to an empty string. Any other title becomes a "cell" unit on extraction and is replaced
		/// by its token, or on restore is passed through replace.
		/// </summary>
		private void LoadCharts(Worksheet workSheet, ref IList<object> results, bool restore, ReplaceString replace, CreateUnit create) {
			foreach (Chart chart in workSheet.Charts) {
				if (chart.Title.LinkedSource == null) {
					if (!string.IsNullOrEmpty(chart.Title.Text)) {
						if (!restore) {
							results.Add(create(TokenizedString.CreateFromTagged(chart.Title.Text), "cell", results.Count));
						}
						chart.Title.Text = replace(restore ? chart.Title.Text : results.Count.ToString());
					}
					else {
						chart.Title.Text = string.Empty;
					}
				}
				if (chart.CategoryAxis.Title.LinkedSource == null) {
					if (!string.IsNullOrEmpty(chart.CategoryAxis.Title.Text)) {
						if (!restore) {
							results.Add(create(TokenizedString.CreateFromTagged(chart.CategoryAxis.Title.Text), "cell", results.Count));
						}
						chart.CategoryAxis.Title.Text = replace(restore ? chart.CategoryAxis.Title.Text : results.Count.ToString());
					}
					else {
						chart.CategoryAxis.Title.Text = string.Empty;
					}
				}
				if (chart.ValueAxis.Title.LinkedSource == null) {
					if (!string.IsNullOrEmpty(chart.ValueAxis.Title.Text)) {
						if (!restore) {
							results.Add(create(TokenizedString.CreateFromTagged(chart.ValueAxis.Title.Text), "cell", results.Count));
						}
						chart.ValueAxis.Title.Text = replace(restore ? chart.ValueAxis.Title.Text : results.Count.ToString());
					}
					else {
						chart.ValueAxis.Title.Text = string.Empty;
					}
				}
				if (chart.SecondCategoryAxis.Title.LinkedSource == null) {
					if (!string.IsNullOrEmpty(chart.SecondCategoryAxis.Title.Text)) {
						if (!restore) {
							results.Add(create(TokenizedString.CreateFromTagged(chart.SecondCategoryAxis.Title.Text), "cell", results.Count));
						}
						chart.SecondCategoryAxis.Title.Text = replace(restore ? chart.SecondCategoryAxis.Title.Text : results.Count.ToString());
					}
					else {
						chart.SecondCategoryAxis.Title.Text = string.Empty;
					}
				}
				if (chart.SecondValueAxis.Title.LinkedSource == null) {
					if (!string.IsNullOrEmpty(chart.SecondValueAxis.Title.Text)) {
						if (!restore) {
							results.Add(create(TokenizedString.CreateFromTagged(chart.SecondValueAxis.Title.Text), "cell", results.Count));
						}
						chart.SecondValueAxis.Title.Text = replace(restore ? chart.SecondValueAxis.Title.Text : results.Count.ToString());
					}
					else {
						chart.SecondValueAxis.Title.Text = string.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Extracts each shape's title as plain text and its body through HtmlText, both as "cell"
		/// units. Comment shapes are skipped; their notes are handled by LoadComment. The body is
		/// taken only when the plain Text is non-empty, and the title comes first, so it gets the
		/// lower token number.
		/// </summary>
		private void LoadTextShapes(Worksheet workSheet, ref IList<object> results, bool restore, ReplaceString replace, CreateUnit create) {
			foreach (Shape shape in workSheet.Shapes) {
				if (shape is CommentShape) {
					continue;
				}
				if (!string.IsNullOrEmpty(shape.Title)) {
					if (!restore) {
						results.Add(create(TokenizedString.CreateFromTagged(shape.Title), "cell", results.Count));
					}
					shape.Title = replace(restore ? shape.Title : results.Count.ToString());
				}
				if (!string.IsNullOrEmpty(shape.Text)) {
					if (!restore) {
						results.Add(create(TokenizedString.CreateFromTagged(shape.HtmlText), "cell", results.Count));
					}
					shape.HtmlText = replace(restore ? shape.HtmlText : results.Count.ToString());
				}
			}
		}

		/// <summary>
		/// Writes text into the cell at sci's row and column, then puts back the style the cell had
		/// before. Text starting with "=", other than "=" alone, is HTML-decoded and set as a
		/// formula, with a plain value as the fallback if it is rejected. Any other text is parsed
		/// as XML under a temporary element and set as HTML, or stored as a plain value if it does
		/// not parse. For example "=SUM(A1:A2)" becomes a formula, while "=" or "plain" become HTML
		/// text.
		/// </summary>
		private void AssignSpecificCell(Cell sci, Worksheet ws, string replacingText) {
			Cell cell = ws.Cells[sci.Row, sci.Column];
			Style style = cell.GetStyle();
			if (replacingText.StartsWith("=") && replacingText != "=") {
				if (ws.ListObjects != null) {
					ws.ListObjects.UpdateColumnName();
				}
				try {
					cell.Formula = HttpUtility.HtmlDecode(replacingText);
				} catch {
					cell.Value = replacingText;
				}
			} else {
				try{
					XmlNodeCreator htmlNode = new XmlNodeCreator("temp");
					htmlNode.Node.InnerXml = replacingText;
					// With a single top-level node the reserialized XML is used; otherwise the
					// text is passed on as given.
					if(htmlNode.Node.ChildNodes.Count == 1) {
						cell.HtmlString = htmlNode.Node.InnerXml;
					} else {
						cell.HtmlString = replacingText;
					}
				} catch {
					cell.Value = replacingText;
				}
			}

			cell.SetStyle(style);
		}

        #endregion
		#region Save To HTML

		/// <summary>
		/// Saves the held workbook as HTML to the target path and keeps it loaded; does nothing
		/// when no workbook is held.
		/// </summary>
		public void SaveHtmlWorkbook(IUrl htmlTarget) {

			if (CurrentWorkBook == null) { return; };
			CurrentWorkBook.Save(htmlTarget.ToFileSystemPath(), SaveFormat.Html);
		}

		#endregion

		#region Save to XML

		/// <summary>
		/// Converts a workbook file to SpreadsheetML on a worker thread with a bounded wait. The
		/// caller polls the thread once per second and stops waiting after a minute or when
		/// ExecContext reports an abort. It then gives the thread one more second before aborting
		/// it. Load and save errors inside the thread are discarded, so a failed conversion raises
		/// nothing and may leave no target file.
		/// </summary>
		public void SaveToXml(IUrl sourceUrl, IUrl targetUrl) {
			Workbook tempWorkbook = null;
			try {
				
				License excelLicense = new License();
				using (Stream licenseStream = GetLicense()) {
					excelLicense.SetLicense(licenseStream);
				}
				Thread thread = null;
				thread = new Thread(ThreadAction);
				thread.Start();
				DateTime start = DateTime.Now;
				while (!thread.Join(1000)) {
					DateTime end = DateTime.Now;
					TimeSpan ts = end.Subtract(start);
					if (ts.Minutes >= 1 || ExecContext.CheckAborted()) { break; };
				}
				if (!thread.Join(1000)) {
					thread.Abort();
					thread = null;
				}
				void ThreadAction() {
					try {
						tempWorkbook = new Workbook(sourceUrl.ToFileSystemPath());
						tempWorkbook.Save(targetUrl.ToFileSystemPath(), SaveFormat.SpreadsheetML);
					}
					catch (Exception ex) {

					}
				}
			}
			catch (Exception ex) {
				//there still may be locks on the tempDocument and it will crash
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
		}
		#endregion

		#region Get Shapes

		/// <summary>
		/// Collects text box shapes from the workbook at src, requesting BMP; GetShapesData
		/// describes when PNG is produced instead.
		/// </summary>
		protected List<MsExcelShapeData> GetEquations(IUrl src) {
			return GetShapesData(src, MsExcelShapeTypes.Equation, MsExcelShapeStorageTypes.ImageBmp);
		}

		/// <summary>
		/// Loads the workbook and returns its table style data; any failure yields an empty list.
		/// </summary>
		public List<MsExcelTableData> GetTablesData(IUrl wbUrl) {
			List<MsExcelTableData> ret = new List<MsExcelTableData>();
			try { 
				License excelLicense = new License();
				using(Stream licenseStream = GetLicense()) {
					excelLicense.SetLicense(licenseStream);
				}
				Workbook wb = new Workbook(wbUrl.ToFileSystemPath());
			  ret = CreateTablesData(wb);
			}
			catch { }
			
			return ret;
		}

		/// <summary>
		/// Renders the chart shapes or the text boxes, depending on type, from all worksheets into
		/// temporary image files and returns their bytes with sheet and shape names. The requested
		/// storage type picks the image format, with Gmf and unknown values falling back to JPEG,
		/// and is then normalized to the matching enum value. Shapes whose file ends up empty are
		/// left out, and any exception ends the scan and returns what was collected so far.
		/// </summary>
		public List<MsExcelShapeData> GetShapesData(IUrl wbUrl, MsExcelShapeTypes type, MsExcelShapeStorageTypes format) {
			List<MsExcelShapeData> ret = new List<MsExcelShapeData>();
			Trace.WriteLine("Getting shape data.");
			try {
				License excelLicense = new License();
				using (Stream licenseStream = GetLicense()) {
					excelLicense.SetLicense(licenseStream);
				}

				Workbook workbook = new Workbook(wbUrl.ToFileSystemPath());

				foreach (Worksheet ws in workbook.Worksheets) {
					foreach(Shape shape in ws.Shapes) {
						if((shape is ChartShape && type== MsExcelShapeTypes.Chart) || (shape is TextBox && type == MsExcelShapeTypes.Equation)) {
							ImageFormat imf;
							switch(format) {
								case MsExcelShapeStorageTypes.ImageBmp:
									imf = ImageFormat.Bmp;
									break;
								case MsExcelShapeStorageTypes.ImageGif:
									imf = ImageFormat.Gif;
									break;
								case MsExcelShapeStorageTypes.ImagePng:
									imf = ImageFormat.Png;
									break;
								case MsExcelShapeStorageTypes.Gmf:
								case MsExcelShapeStorageTypes.ImageJpg:
								default:
									imf = ImageFormat.Jpeg;
									break;
							}

							if (imf == ImageFormat.Bmp) {
								format = MsExcelShapeStorageTypes.ImageBmp;
							} else if (imf == ImageFormat.Gif) {
								format = MsExcelShapeStorageTypes.ImageGif;
							} else if (imf == ImageFormat.Png) {
								format = MsExcelShapeStorageTypes.ImagePng;
							} else {
								format = MsExcelShapeStorageTypes.ImageJpg;
							}
							// The normalized enum value indexes OpaqueImageTypes to get the
							// temporary file's extension.
							string opaqueImageTypeName = OpaqueImageTypes[(int)format].ToString();
							IUrl fpath = Url.GenerateTemporary(opaqueImageTypeName);
							FileSystem.Shared.CreateFile(fpath);
							// A chart is rendered with its chart image type set to the chosen
							// format and saved in that format. A null image leaves the created
							// file empty, so the shape is dropped below.
							if (shape is ChartShape) {
								Bitmap chartImage = (shape as ChartShape).Chart.ChartObject.ToImage(new ImageOrPrintOptions { ChartImageType = imf });
								if (chartImage != null) {
									chartImage.Save(fpath.ToFileSystemPath(), imf);
								}
							}
							// A text box is rendered only when it has no text and is neither
							// WordArt nor rich text. It is saved as PNG under a path whose type
							// name is replaced by "png", and the reported type becomes ImagePng.
							// Other text boxes keep an empty file and are dropped.
							if(shape is TextBox) {
								TextBox textBox = shape as TextBox;
								if(!textBox.IsWordArt && !textBox.IsRichText && textBox.Text == string.Empty){
									Bitmap image = shape.ToImage(new ImageOrPrintOptions { ImageFormat = ImageFormat.Tiff });
									fpath = new Url(fpath.ToBaseUrl(), fpath.GetFileNameAndExtension().Replace(opaqueImageTypeName, "png"));
									image.Save(fpath.ToFileSystemPath(), ImageFormat.Png);
									format = MsExcelShapeStorageTypes.ImagePng;
								}
							}
							// The name joins the sheet and shape names with an underscore, for
							// example "Sheet1_TextBox 1".
							if (fpath != null && FileSystem.Shared.GetByteSize(fpath) != 0) {
								ret.Add(new MsExcelShapeData {
									Name = ws.Name + "_" + shape.Name,
									ShapeName = shape.Name,
									Sheet = ws.Name,
									ExportType = format,
									Data = FileSystem.Shared.ReadBytesFromDisk(fpath)
								});
							}
						}
					}
				}
			} catch (Exception ex) { }

			return ret;
		}

		/// <summary>
		/// Returns a map from sheet name to one-based row to one-based column to number format
		/// string, for each cell present. A cell with no custom format whose built-in number index
		/// appears in StandardEntries gets that entry's format; otherwise its custom format string
		/// is stored. For example a cell at B3 with number index 14 and no custom format maps to
		/// ret[sheet][3][2] = "m/d/yy". Load errors propagate to the caller.
		/// </summary>
		public Dictionary<string, Dictionary<int, Dictionary<int, string>>> GetTablesFormats(IUrl wbUrl) {
			#region Initialize License
			License excelLicense = new License();
			using(Stream licenseStream = GetLicense()) {
				excelLicense.SetLicense(licenseStream);
			}
			#endregion

			Dictionary<string, Dictionary<int, Dictionary<int, string>>> ret = new Dictionary<string, Dictionary<int, Dictionary<int, string>>>();
			Workbook workbook = new Workbook(wbUrl.ToFileSystemPath());
			foreach (Worksheet ws in workbook.Worksheets) {
				// The chained assignment stores the new per-sheet map and keeps a reference to it
				// for filling.
				Dictionary<int, Dictionary<int, string>> worksheetFormats = ret[ws.Name] = new Dictionary<int, Dictionary<int, string>>();
				foreach (Cell cell in ws.Cells) {
					if(!worksheetFormats.ContainsKey(cell.Row + 1)) {
						worksheetFormats[cell.Row + 1] = new Dictionary<int, string>();
					}
					var datetimeFormat = cell.GetStyle().Number;
					var standardFormats = StandardEntries.Where(item => item.Index == datetimeFormat);

					if (string.IsNullOrEmpty(cell.GetStyle().Custom) && standardFormats.Count() > 0) {
						worksheetFormats[cell.Row + 1][cell.Column + 1] = standardFormats.First().Format;
					} else {
						worksheetFormats[cell.Row + 1][cell.Column + 1] = cell.GetStyle().Custom;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Loads the workbook only to list its sheet names in workbook order; load errors
		/// propagate.
		/// </summary>
		public List<string> GetWorksheetNames(IUrl wbook) {
			List<string> ret = new List<string>();
			#region Initialize License
			License excelLicense = new License();
			using (Stream licenseStream = GetLicense()) {
				excelLicense.SetLicense(licenseStream);
			}
			#endregion

			Workbook workbook = new Workbook(wbook.ToFileSystemPath());
			foreach (Worksheet ws in workbook.Worksheets) {
				ret.Add(ws.Name);
			}

			return ret;
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Stream holding the license; each caller disposes it after SetLicense.
		/// </summary>
		protected static Stream GetLicense() {
			return ResourceLoader.GetAsposeLicenseStream();
		}

		/// <summary>
		/// Builds one entry per table style defined in the workbook. The owner sheet is the last
		/// sheet, in workbook order, with a table using that style name, or empty when no table
		/// uses it.
		/// </summary>
		public static List<MsExcelTableData> CreateTablesData(Workbook wb) {
			List<MsExcelTableData> ret = new List<MsExcelTableData>();
			foreach(TableStyle ts in wb.Worksheets.TableStyles) {
				MsExcelTableData excelTSD = CreateTableData(ts);
				string sheetName = string.Empty;
				foreach(Worksheet ws in wb.Worksheets) {
					foreach(ListObject lo in ws.ListObjects) {
						if(lo.TableStyleName.Equals(ts.Name)) {
							sheetName = ws.Name;
						}
					}
				}
				excelTSD.OwnerSheet = sheetName;
				ret.Add(excelTSD);
			}
			
			return ret;
		}
		/// <summary>
		/// Builds style data for seven element kinds, from the whole table to the second row
		/// stripe; elements the style lacks get defaults. A null style gives an entry with no name
		/// or style data.
		/// </summary>
		public static MsExcelTableData CreateTableData(TableStyle ts) {
			MsExcelTableData ret = new MsExcelTableData();
			if(ts != null) {
				MsExcelTableStyleData tsData = new MsExcelTableStyleData();
				foreach (TableStyleElementType tset in new TableStyleElementType[] { TableStyleElementType.WholeTable, TableStyleElementType.FirstHeaderCell, TableStyleElementType.LastHeaderCell,
					TableStyleElementType.FirstColumn, TableStyleElementType.LastColumn, TableStyleElementType.FirstRowStripe, TableStyleElementType.SecondRowStripe }) {
					MsExcelTableStyleItemType sit = tset.ToExcelTableStyleItemType();
					if (ts.TableStyleElements[tset] != null) {
						tsData[sit] = CreateTableStyleItemData(ts.TableStyleElements[tset]);
						tsData[sit].Type = sit;
					}
					else {
						tsData[sit] = CreateDefaultTableStyleItemData();
						tsData[sit].Type = sit;
					}
				}
				ret.StyleData = tsData;
				ret.Name = ts.Name;
			}
			return ret;
		}


		/// <summary>
		/// Copies one element's fill, pattern, borders and font. A transparent background is
		/// reported as white, while PatternColor keeps the original background, transparent
		/// included. The font is parsed from a string such as "F, 11.0pt" for font name F at size
		/// 11. The string is formatted with the invariant culture, matching
		/// ConvertFromInvariantString.
		/// </summary>
		public static MsExcelTableStyleItemData CreateTableStyleItemData(TableStyleElement tset) {
			FontStyle fs = FontStyle.Regular;
			Style style = tset.GetElementStyle();

			Color innerColor = style.BackgroundColor;
			Color patternColor = innerColor;

			MsExcelTableStyleItemData ret = new MsExcelTableStyleItemData {
				Color = Color.Transparent == innerColor ? Color.White : innerColor,
				HasFormat = true,
				Pattern = style.Pattern.ToMsExcelPatternType(),
				PatternColor = patternColor,
				Borders = CreateBordersData(style.Borders)
			};

			FontConverter fc = new FontConverter();
			if (style.Font.IsItalic) { fs |= FontStyle.Italic; }
			if (style.Font.IsBold) { fs |= FontStyle.Bold; }
			if (style.Font.IsStrikeout) { fs |= FontStyle.Strikeout; }
			if (style.Font.Underline != FontUnderlineType.None) { fs |= FontStyle.Underline; }
			// Bold, italic, strikeout and underline are not in the font string; they are carried
			// separately in FontStyle.
			ret.Font = (System.Drawing.Font)fc.ConvertFromInvariantString(string.Format(CultureInfo.InvariantCulture, "{0}, {1:F1}pt",
				style.Font.Name, style.Font.Size));
			ret.FontColor = style.Font.Color;
			ret.FontStyle = fs;
			ret.FontSuperscript = style.Font.IsSuperscript;
			ret.FontSubscript = style.Font.IsSubscript;

			return ret;
		}

		/// <summary>
		/// Reads the default font of a new blank workbook, setting the license first because this
		/// static method can run without an instance. Fill is white, text black and there is no
		/// pattern.
		/// </summary>
		public static MsExcelTableStyleItemData CreateDefaultTableStyleItemData() {

			#region Initialize License
			License excelLicense = new License();
			using (Stream licenseStream = GetLicense()) {
				excelLicense.SetLicense(licenseStream);
			}
			#endregion

			Workbook wb = new Workbook();
			FontConverter fc = new FontConverter();
			FontStyle fs = FontStyle.Regular;
			Aspose.Cells.Font fnt = wb.DefaultStyle.Font;
			if (fnt.IsItalic) { fs |= FontStyle.Italic; };
			if (fnt.IsBold) { fs |= FontStyle.Bold; }
			if (fnt.IsStrikeout) { fs |= FontStyle.Strikeout; }
			if (fnt.Underline != FontUnderlineType.None) { fs |= FontStyle.Underline; }
			MsExcelTableStyleItemData ret = new MsExcelTableStyleItemData {
				Color = Color.White,
				Pattern = MsExcelPatternType.None,
				PatternColor = Color.White,
				Borders = CreateDefaultBordersData(),
				Font = (System.Drawing.Font)fc.ConvertFromInvariantString(string.Format(CultureInfo.InvariantCulture, "{0}, {1:F1}pt",
							fnt.Name, fnt.Size)),
				FontColor = Color.Black,
				FontSubscript = false,
				FontSuperscript = false
			};
			return ret;
		}

		/// <summary>
		/// Copies the six border sides through the border type mapping. BorderWeight is always
		/// Medium and the theme color transparent, whatever the source border.
		/// </summary>
		public static Dictionary<MsExcelBorderType, MsExcelBorderData> CreateBordersData(BorderCollection bc) {
			Dictionary<MsExcelBorderType, MsExcelBorderData> ret = new Dictionary<MsExcelBorderType, MsExcelBorderData>();
			foreach (MsExcelBorderType bt in new MsExcelBorderType[] { MsExcelBorderType.Bottom, MsExcelBorderType.Top, MsExcelBorderType.Left, MsExcelBorderType.Right,
				MsExcelBorderType.DiagonalDown, MsExcelBorderType.DiagonalUp }) {
				ret[bt] = CreateBorderData(bc[bt.ToAsposeBorderType()]);
			}
			return ret;
		}

		/// <summary>
		/// Gives all six sides the same default: hairline weight, no line and transparent color.
		/// </summary>
		public static Dictionary<MsExcelBorderType, MsExcelBorderData> CreateDefaultBordersData() {
			Dictionary<MsExcelBorderType, MsExcelBorderData> ret = new Dictionary<MsExcelBorderType, MsExcelBorderData>();
			foreach (MsExcelBorderType bt in new MsExcelBorderType[] { MsExcelBorderType.Left, MsExcelBorderType.Right,
				MsExcelBorderType.Bottom, MsExcelBorderType.Top, MsExcelBorderType.DiagonalDown, MsExcelBorderType.DiagonalUp }) {
				ret[bt] = CreateDefaultBorderData();
			}
			return ret;
		}

		public static MsExcelBorderData CreateBorderData(Border border) {
			return new MsExcelBorderData {

				Color = border.Color,
				LineStyle = border.LineStyle.ToMsExcelLineStyle(),
				ThemeColor = Color.Transparent,
				TintAndShade = 0.0,
				BorderWeight = MsExcelBorderWeight.Medium
			};
		}

		public static MsExcelBorderData CreateDefaultBorderData() {
			return new MsExcelBorderData {
				BorderWeight = MsExcelBorderWeight.Hairline,
				Color = Color.Transparent,
				ThemeColor = Color.Transparent,
				TintAndShade = 0.0,
				LineStyle = MsExcelLineStyle.None
			};
		}

		#endregion

		/// <summary>
		/// One built-in number format. GetTablesFormats compares Index with Style.Number and
		/// returns Format as the cell's format string.
		/// </summary>
		protected struct StandardDatetimeMapEntry {
			public int Index;
			public string Type;
			public string Format;
		}

		/// <summary>
		/// Searched with a linear Where for every cell. Indexes 23 to 36 are not listed, so cells
		/// using them get their custom format string instead.
		/// </summary>
		protected static StandardDatetimeMapEntry[] StandardEntries = 
		{
			new StandardDatetimeMapEntry() { Index = 0, Type = "General", Format = "General" },
			new StandardDatetimeMapEntry() { Index = 1, Type = "Decimal", Format = "0" },
			new StandardDatetimeMapEntry() { Index = 2, Type = "Decimal", Format = "0.00" },
			new StandardDatetimeMapEntry() { Index = 3, Type = "Decimal", Format = "#,##0" },
			new StandardDatetimeMapEntry() { Index = 4, Type = "Decimal", Format = "#,##0.00" },
			new StandardDatetimeMapEntry() { Index = 5, Type = "Currency", Format = "$#,##0;$-#,##0" },
			new StandardDatetimeMapEntry() { Index = 6, Type = "Currency", Format = "$#,##0;[Red]$-#,##0" },
			new StandardDatetimeMapEntry() { Index = 7, Type = "Currency", Format = "$#,##0.00;$-#,##0.00" },
			new StandardDatetimeMapEntry() { Index = 8, Type = "Currency", Format = "$#,##0.00;[Red]$-#,##0.00" },
			new StandardDatetimeMapEntry() { Index = 9, Type = "Percentage", Format = "0%" },
			new StandardDatetimeMapEntry() { Index = 10, Type = "Percentage", Format = "0.00%" },
			new StandardDatetimeMapEntry() { Index = 11, Type = "Scientific", Format = "0.00E+00" },
			new StandardDatetimeMapEntry() { Index = 12, Type = "Fraction", Format = "# ?/?" },
			new StandardDatetimeMapEntry() { Index = 13, Type = "Fraction", Format = "#\u00A0/" },
			new StandardDatetimeMapEntry() { Index = 14, Type = "Date", Format = "m/d/yy" },
			new StandardDatetimeMapEntry() { Index = 15, Type = "Date", Format = "d-mmm-yy" },
			new StandardDatetimeMapEntry() { Index = 16, Type = "Date", Format = "d-mmm" },
			new StandardDatetimeMapEntry() { Index = 17, Type = "Date", Format = "mmm-yy" },
			new StandardDatetimeMapEntry() { Index = 18, Type = "Time", Format = "h:mm AM/PM" },
			new StandardDatetimeMapEntry() { Index = 19, Type = "Time", Format = "h:mm:ss AM/PM" },
			new StandardDatetimeMapEntry() { Index = 20, Type = "Time", Format = "h:mm" },
			new StandardDatetimeMapEntry() { Index = 21, Type = "Time", Format = "h:mm:ss" },
			new StandardDatetimeMapEntry() { Index = 22, Type = "Time", Format = "m/d/yy h:mm" },
			new StandardDatetimeMapEntry() { Index = 37, Type = "Currency", Format = "#,##0;-#,##0"	},
			new StandardDatetimeMapEntry() { Index = 38, Type = "Currency", Format = "#,##0;[Red]-#,##0" },
			new StandardDatetimeMapEntry() { Index = 39, Type = "Currency", Format = "#,##0.00;-#,##0.00" },
			new StandardDatetimeMapEntry() { Index = 40, Type = "Currency", Format = "#,##0.00;[Red]-#,##0.00" },
			new StandardDatetimeMapEntry() { Index = 41, Type = "Accounting", Format = "_ * #,##0_ ;_ * \"_ ; _ @_" },
			new StandardDatetimeMapEntry() { Index = 42, Type = "Accounting", Format = "_ $* #,##0_ ;_ $* \"_ ;_ @_" },
			new StandardDatetimeMapEntry() { Index = 43, Type = "Accounting", Format = "_ * #,##0.00_ ;_ * \"??_ ;_ @_" },
			new StandardDatetimeMapEntry() { Index = 44, Type = "Accounting", Format = "_ $* #,##0.00_ ;_ $* \"??_ ;_ @_" },
			new StandardDatetimeMapEntry() { Index = 45, Type = "Time", Format = "mm:ss" },
			new StandardDatetimeMapEntry() { Index = 46, Type = "Time", Format = "h :mm:ss" },
			new StandardDatetimeMapEntry() { Index = 47, Type = "Time", Format = "mm:ss.0" },
			new StandardDatetimeMapEntry() { Index = 48, Type = "Scientific", Format = "##0.0E+00" },
			new StandardDatetimeMapEntry() { Index = 49, Type = "Text", Format = "@" },
		};

		#endregion
	}

	#endregion
}
