/*
 * Lets the user pick which Excel workbooks, worksheets, rows and columns to import. A file tree on
 * the left (Browser) lists the source files and their worksheets, and an embedded web browser on
 * the right previews the selected worksheet as HTML built by XSLT from a SpreadsheetML copy of the
 * workbook. Because ObjectForScripting is this page, the preview's script can call the public
 * methods here, such as InitCheckboxValue and Checked. Exclusions live in two places: unchecked
 * tree nodes for files and sheets, and Url entries in mExcludedRowsAndColumns for single rows and
 * columns. GetControl1 folds both into a '|' joined string stored under attribute/ExclusionFilters
 * through AggregateArguments, and SetControl1 expands that string back through SeparateArguments.
 * mMaxRows and mMaxCols hold the bounds of whichever sheet SetMaxBounds read last, so every loop
 * over them needs SetMaxBounds to have run for the sheet in question first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using TELTATRO.CoreKit;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.FileBrowserKit;
using TELTATRO.CatapultMsExcelImportKit;
using TELTATRO.CatapultProjectKit;
using System.Text.RegularExpressions;
using TELTATRO.ReplicatedFileSystemKit;
using TELTATRO.AppKit.WebBrowser;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using TELTATRO.XmlKit;
using System.Xml;
using System.Linq.Expressions;
using System.Threading;
using System.Text;
using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.CatapultMsExcelImportUserInterfaceKit
{
	/// <summary>
	/// ComVisible lets the hosted page's script reach this object's public members once it is set
	/// as ObjectForScripting.
	/// </summary>
	[ComVisible(true)]
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	public class ImportFilterSheetsDialogPage : Dialog
	{
		#region Properties

		/// <summary>
		/// File and worksheet tree; the checked state of its nodes decides which files and whole
		/// sheets are imported.
		/// </summary>
		public CustomFileTreeSelectorFileBrowser Browser { get; set; }

		/// <summary>
		/// Common parent folder of all source files, used as the root when the tree is opened.
		/// </summary>
		public IUrl Root { get; set; }

		/// <summary>
		/// Tree item whose preview was shown last, or the default page URL; OnDialogVisible
		/// reselects it and InitCheckboxValue looks its node up.
		/// </summary>
		public IUrl CurrentUrl { get; set; }
		
		public IWebBrowser WebBrowser { get { return webBrowserPanel.WebBrowser; } }
		
		#endregion

		#region Locals

		/// <summary>
		/// Stays true until OnDialogVisible has attached its tree handlers, so they are added only
		/// once however often the page is shown.
		/// </summary>
		private bool mInitEvent = true;
		/// <summary>
		/// Row and column counts of the sheet last read by SetMaxBounds; both are 0 when that
		/// sheet's name matched nothing in the XML.
		/// </summary>
		public int mMaxRows = 0;
		public int mMaxCols = 0;
	
		/// <summary>
		/// Single-slot semaphore so RunOperation from the background worker and from Checked never
		/// runs twice at once.
		/// </summary>
		Semaphore mSemaphore = new Semaphore(1, 1);

		/// <summary>
		/// One Url per excluded row or column, with Worksheet plus Row/RowNumber or
		/// Column/ColumnNumber arguments; AddUnique keeps duplicates out.
		/// </summary>
		public List<IUrl> mExcludedRowsAndColumns = new List<IUrl>(); 
		
		/// <summary>
		/// Preview cache keyed by workbook path and then by worksheet name, pointing at generated
		/// HTML or at the default page when the sheet produced no table, so each sheet is
		/// transformed only once.
		/// </summary>
		Dictionary<string, Dictionary<string, IUrl>> mGeneratedPages = new Dictionary<string, Dictionary<string, IUrl>>();
		/// <summary>
		/// Temporary CSS file per workbook path, built once from that workbook's Styles element.
		/// </summary>
		Dictionary<string, IUrl> mGeneratedStyles = new Dictionary<string, IUrl>();

		#endregion

		#region Constructors

		public ImportFilterSheetsDialogPage()
		{
			InitializeComponent();			
		}
		#endregion

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			this.Text = StringResources.Get(3, "Filters");
			label1.Text = StringResources.Get(2, "Select the items to import:");
		}

		#region Control event handlers
		/// <summary>
		/// Order matters: the file list comes from the property bag, UpdateFilesOfConcern attaches
		/// XML copies as Tag, Root is computed from the files, and only then is the tree opened
		/// under Root.
		/// </summary>
		protected override void OnDialogInit(EventArgs e)
		{
			this.Browser = new CustomFileTreeSelectorFileBrowser();
			// The source files are stored in the property bag as one '|' separated string.
			this.Browser.FilesOfConcern = new UrlList(this.RootDialog.PropertyBag.GetString("attribute_SourceFiles"), '|');
			UpdateFilesOfConcern();
			this.Root = this.Browser.FilesOfConcern.ComputeCommonParentFolder();
			this.Browser.ShowHidden = this.RootDialog.PropertyBag.GetBoolean("attribute_ImportHiddenRowsColumns", false);
			Browser.TopLevel = false;
			Browser.Init();

			splitContainer1.Panel1.Controls.Add(Browser);
			Browser.Dock = DockStyle.Fill;
			// Makes the tree read-only: no dragging, renaming, label editing or opening files.
			Browser.CanDrag = Browser.CanModify = Browser.CanOpenFiles = Browser.AllowRename = Browser.TreeView.LabelEdit = Browser.TreeView.CanDrag = false;
			// Selecting a node drives the preview pane.
			Browser.TreeView.AfterSelect += TreeView_AfterSelect;
			Browser.AllowAfterCheck = false;
			Browser.Run();

			// Perform an initial open on the set of files
			Browser.Open(new RfsNativeFileSystem(this.Root), this.Root, false);
			// After the tree is opened the list is reconciled with the property bag again, and any
			// file still without a Tag is converted.
			AugmentFilesOfConcern();
			UpdateFilesOfConcern();

			WebBrowser.Navigate(new Url("applanguage:ExcelUIPages/Default.htm", UrlParseOptions.Default, UriKind.RelativeOrAbsolute).ToString());
			// Lets the page's script call back into this object.
			WebBrowser.ObjectForScripting = this;

			base.OnDialogInit(e);
		}

		/// <summary>
		/// Reads the row and column counts of a SpreadsheetML worksheet into mMaxRows and mMaxCols.
		/// The sheet name goes into an XPath string literal: single quotes are used unless the name
		/// contains one, in which case double quotes are used and any double quote in the name
		/// becomes &amp;quot;. For example, the name O'Brien is matched as "O'Brien".
		/// </summary>
		private void SetMaxBounds(XmlDocument doc, string sheet)
		{
			XmlNamespaceManager nsManager = new XmlNamespaceManager(doc.NameTable);

			string delim = "'"; // not really a delim anymore but a more leveled quote character, it seems
			if (sheet.Contains(delim)) {
				delim = "\"";
			}
			
			if (sheet.Contains(delim))
				sheet = sheet.Replace(delim, "&quot;");
			
			nsManager.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");

			XmlNode maxRowsNode = doc.SelectSingleNode("/ss:Workbook/ss:Worksheet[@ss:Name=" + delim + sheet + delim + "]/ss:Table/@ss:ExpandedRowCount", nsManager);
			XmlNode maxColsNode = doc.SelectSingleNode("/ss:Workbook/ss:Worksheet[@ss:Name=" + delim + sheet + delim + "]/ss:Table/@ss:ExpandedColumnCount", nsManager);
			XmlNodeList firstRowCells = doc.SelectNodes("/ss:Workbook/ss:Worksheet[@ss:Name=" + delim + sheet + delim + "]/ss:Table/ss:Row[1]/ss:Cell", nsManager);
			XmlNodeList allRows = doc.SelectNodes("/ss:Workbook/ss:Worksheet[@ss:Name=" + delim + sheet + delim + "]/ss:Table/ss:Row", nsManager);

			// ExpandedRowCount wins when present; without it the Row elements are counted. A Table
			// with ExpandedRowCount="12" gives 12, and one with no attribute and 5 Row elements
			// gives 5. Int32.Parse throws if the attribute is not an integer.
			if (maxRowsNode != null) {
				mMaxRows = Int32.Parse(maxRowsNode.Value);
			} else {
				mMaxRows = allRows.Count;
			}

			// Without ExpandedColumnCount, the column count is the number of Cell elements in the
			// first row.
			if (maxColsNode != null) {
				mMaxCols = Int32.Parse(maxColsNode.Value);
			} else {
				mMaxCols = firstRowCells.Count;
			}
		}

		/// <summary>
		/// Shows the preview for the selected node. A node that is not a FileBrowserNode, or a node
		/// without a Worksheet argument, shows the default page. A worksheet node has its XML
		/// loaded and its bounds set, then gets workbook CSS and sheet HTML generated if they are
		/// not cached yet, and the browser is sent to the cached page.
		/// </summary>
		private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Forces the selection so that SelectedNode is this node, because GetUrl and Checked
			// build their URLs from SelectedNode.
			if (!e.Node.IsSelected)
			{
				e.Node.TreeView.SelectedNode = e.Node;
			}
			IUrl itemUrl = (e.Node as FileBrowserNode)?.Url;

			IUrl defaultUrl = new Url("applanguage:ExcelUIPages/Default.htm", UrlParseOptions.Default, UriKind.RelativeOrAbsolute);

			if (itemUrl == null)
			{
				if (!WebBrowser.Address.Equals(defaultUrl.ToString()))
				{
					WebBrowser.Navigate(defaultUrl.ToString());
					CurrentUrl = defaultUrl;
				}
				return;
			}

			string worksheet = itemUrl.GetArgument("Worksheet", string.Empty);
			if (!string.IsNullOrEmpty(worksheet))
			{
				string fsPath = itemUrl.ToFileSystemPath();
				if (!mGeneratedPages.ContainsKey(fsPath)) {
					mGeneratedPages[fsPath] = new Dictionary<string, IUrl>();
				}

				XmlDocument doc = new XmlDocument();
				// Tag holds the XML copy made by UpdateFilesOfConcern; without one, an .xml file
				// with the same path and name is loaded instead.
				if (itemUrl.Tag != null) {
					doc.Load((itemUrl.Tag as IUrl).ToFileSystemPath());
				}
				else
				{
					Url u_tmp = new Url(itemUrl);
					u_tmp.Extension = "xml";
					doc.Load(u_tmp.ToFileSystemPath());
				}
				// Sets mMaxRows and mMaxCols for the sheet now being previewed; Checked and
				// TreeView_AfterCheck later depend on these values.
				SetMaxBounds(doc, worksheet);

				// Transform input: the Tag copy or the item URL itself, in both cases given the
				// xml extension.
				Url workbook = (itemUrl.Tag != null) ? (itemUrl.Tag as Url) : new Url(itemUrl);
				if(workbook.Extension != "xml")
				{
					workbook.Extension = "xml";
				}
				
				// Workbook styles are turned into CSS through Styles.xslt once per workbook path
				// and reused for all of its sheets.
				if(!mGeneratedStyles.ContainsKey(fsPath))
                {
					IUrl styleSheetUrl = Url.GenerateTemporary("css");

					XmlDocument stylesDoc = new XmlDocument();
					XmlNode stylesNode = XmlNodeWrapper.LookupDecendant(doc.DocumentElement, "Styles");
					stylesDoc.LoadXml(stylesNode.OuterXml);

					// Each inner array pairs a name with a value; the urn-named entry hands the
					// stylesheet an object carrying the loaded workbook document.
					this.Transform(stylesDoc, styleSheetUrl, new Url("resources:MsExcelImporter/Styles.xslt", UrlParseOptions.Default, UriKind.RelativeOrAbsolute),
						new object[][] { new object[] { "urn:common", new MsExcelImporter.CommonTableFunctions { CurrentDoc = doc, CurrentWorkbook = workbook.GetFileName() } } });
					mGeneratedStyles[fsPath] = styleSheetUrl;
				}

				// The import settings are read only when a sheet's page is first generated, so a
				// cached page keeps the settings it was built with.
				if (!mGeneratedPages[fsPath].ContainsKey(worksheet))
				{
					bool persistFirstRowAsHeader = RootDialog.PropertyBag.GetBoolean("attribute_PersistFirstRowAsHeader", false);
					bool importHiddenRowsColumns = RootDialog.PropertyBag.GetBoolean("attribute_ImportHiddenRowsColumns", false);
					bool persistSourceStyles = RootDialog.PropertyBag.GetBoolean("attribute_PreserveSourceStyles", true);
					IUrl outputHtmlUrl = Url.GenerateTemporary("htm");

					// Parameters give the default and workbook CSS paths and the sheet name, and
					// the urn entries pass this page and a table-functions object to the
					// stylesheet.
					this.Transform((IUrl)workbook, outputHtmlUrl, new Url("resources:ExcelUITransforms/Worksheet.xslt", UrlParseOptions.Default, UriKind.RelativeOrAbsolute),
						new object[][] {
							new object[] { "defaultcss", new Url("resources:/ExcelUIPages/Default.css", UrlParseOptions.Default, UriKind.RelativeOrAbsolute).ToFileSystemPath() },
							new object[] { "cannedcss", mGeneratedStyles[fsPath].ToFileSystemPath() },
							new object[] { "worksheet", worksheet },
							new object[] { "urn:preview", this },
							new object[] { "urn:common", new MsExcelImporter.CommonTableFunctions { CurrentTopicTitle = worksheet, PersistFirstRowAsHeader = persistFirstRowAsHeader, PreserveSourceStyles = persistSourceStyles, ImportHiddenRowsColumns = importHiddenRowsColumns, LimitRows = false, CurrentDoc = doc } } });
					
					// The output is loaded as XML, so the transform must write well-formed markup
					// or Load throws.
					XmlDocument worksheetDoc = new XmlDocument();
					worksheetDoc.Load(outputHtmlUrl.ToFileSystemPath());
					
					// A sheet whose output has no table element is mapped to the default page
					// instead of its generated file.
					if (worksheetDoc.SelectNodes("//table").Count > 0
					)
					{
						mGeneratedPages[fsPath][worksheet] = outputHtmlUrl;
					}
					else
					{
						mGeneratedPages[fsPath][worksheet] = defaultUrl;
					}
				}
				
				if (mGeneratedPages[fsPath].ContainsKey(worksheet))
				{
					IUrl output = mGeneratedPages[fsPath][worksheet];
					// Navigates only when the address differs, to avoid reloading the same page;
					// CurrentUrl stores the tree item and not the HTML file, so the item can be
					// reselected later.
					if (!WebBrowser.Address.Equals(output.ToSystemUri()))
					{
						WebBrowser.Navigate(output.ToString());
						CurrentUrl = itemUrl;
					}
				}
			}
			else
			{
				// File and folder nodes show the default page.
				if (WebBrowser.Address == null || !WebBrowser.Address.Equals(defaultUrl.ToSystemUri()))
				{
					WebBrowser.Navigate(defaultUrl.ToString());
					CurrentUrl = defaultUrl;
				}
			}
		}

		/// <summary>
		/// Runs each time the page is shown. If the source file list in the property bag changed,
		/// the tree is rebuilt and the stored exclusions are reapplied through SetControl1. The
		/// check handlers are hooked the first time only, and then the last previewed item, or else
		/// the first root, is selected.
		/// </summary>
		protected override void OnDialogVisible(EventArgs e)
		{
			UrlList files = new UrlList(this.RootDialog.PropertyBag.GetString("attribute_SourceFiles"), '|');

			if (!this.Browser.FilesOfConcern.Equals(files))
			{
				this.Browser.FilesOfConcern = files;
				this.Root = this.Browser.FilesOfConcern.ComputeCommonParentFolder();
				this.Browser.ShowHidden = this.RootDialog.PropertyBag.GetBoolean("attribute_ImportHiddenRowsColumns", false);
				Browser.TreeView.Nodes.Clear();
				Browser.Open(new RfsNativeFileSystem(this.Root), this.Root, false);
				AugmentFilesOfConcern();
				UpdateFilesOfConcern();
				// Reads the same attribute/ExclusionFilters property that GetSyncName names for
				// the Browser control.
				SetControl1(Browser, this.RootDialog.PropertyBag.TryGetProperty(new TELTATRO.CoreKit.PropertyPath("attribute", "ExclusionFilters")));
			}

			if (mInitEvent)
			{
				Browser.TreeView.AfterCheck += TreeView_AfterCheck;
				// After any selection the tree's context menu is kept from opening by cancelling
				// its Opening event.
				CancelEventHandler cancelMenuOpenEvent = new CancelEventHandler((object obj, CancelEventArgs evt) =>
				{
					evt.Cancel = true;
				});
				Browser.TreeView.AfterSelect += new TreeViewEventHandler((object o, TreeViewEventArgs tve) =>
				{
					tve.Node.TreeView.ContextMenuStrip.Opening += cancelMenuOpenEvent;
				});
				mInitEvent = false;
			}

			// On a revisit the previous item is restored; on a first visit the first root is
			// selected and the default page is shown.
			if (CurrentUrl != null) {
				Browser.Select(CurrentUrl);
			} else if (Browser.RootNodes.Count() > 0) {
				Browser.AllowAfterCheck = false;
				Browser.Select(Browser.RootNodes.First());
				WebBrowser.Navigate(new Url("applanguage:ExcelUIPages/Default.htm", UrlParseOptions.Default, UriKind.RelativeOrAbsolute).ToString());
			}
		}

		/// <summary>
		/// True while this code changes Checked states itself, so the check handlers skip the steps
		/// meant only for user clicks (clearing or adding row and column exclusions, cascading to
		/// children and parents).
		/// </summary>
		private bool mAutomatedToggle = false;
		/// <summary>
		/// True during SetControl1, so rechecking nodes there does not clear the row and column
		/// exclusions being restored.
		/// </summary>
		private bool mInitializingExclusions = false;

		private void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			Action toDo = () =>
			{

				GenericFileBrowserNode node = null;
				string ws;

				node = e.Node as GenericFileBrowserNode;

				ws = node.Url.GetArgument("Worksheet", string.Empty);
				// A user check on a worksheet node removes every row and column exclusion recorded
				// for that file and sheet.
				if (e.Node.Checked && !mAutomatedToggle && !mInitializingExclusions && !string.IsNullOrEmpty(ws))
				{
					mExcludedRowsAndColumns.RemoveAll(u => u.ToFileSystemPath().Equals(node.Url.ToFileSystemPath()) && u.GetArgument("Worksheet", string.Empty).Equals(ws));
				}

				// A user uncheck on a worksheet node excludes every column and row of it. For a
				// sheet with 3 columns and 2 rows, that is the three column ids for 1 to 3 plus
				// rows "1" and "2", five URLs built from the selected node.
				if (!mAutomatedToggle &&
						!e.Node.Checked &&
						!string.IsNullOrEmpty(node.Url.GetArgument("Worksheet", string.Empty)))
				{
					for (int i = 0; i < mMaxCols; i++)
					{
						mExcludedRowsAndColumns.AddUnique(this.GetUrl(GetExcelColumnID(i + 1)));
					}
					for (int i = 0; i < mMaxRows; i++)
					{
						mExcludedRowsAndColumns.AddUnique(this.GetUrl(GetExcelRowID(i + 1)));
					}
				}

				// Hitting parentcb at this point, we want to refresh the whole HTML, not just a portion.

				WebBrowser.Navigate(WebBrowser.Address);

				BackgroundWorker bw = new CustomBackgroundWorker(this.ExecContext);
				bw.DoWork += new DoWorkEventHandler((object c, DoWorkEventArgs d) =>
				{
					if (mSemaphore.WaitOne())
					{
						if (this.PropertiesDialog != null && this.RunOperation(Browser, GetControl1(Browser)))
						{
							this.OnMainUpdateUI(this);
						}
						mSemaphore.Release();
					}
				});

				// A user change cascades to the children. The flag is set around each assignment,
				// so the children's own handlers skip the user-only steps and do not cascade
				// further.
				if(e.Node.Nodes.Count != 0 && !mAutomatedToggle)
				{
					Invoke(new Action(() =>
					{
						foreach (TreeNode childNodes in e.Node.Nodes)
						{
							mAutomatedToggle = true;
							childNodes.Checked = e.Node.Checked;
							mAutomatedToggle = false;
						}
					}));
				}

				//Toggle parent node if all child nodes are not selected or if one child node is selected
				if (e.Node.Parent != null && !mAutomatedToggle)
				{
					// The parent follows its children: it is unchecked when none stays checked and
					// checked when at least one is. With sheets S1 and S2, unchecking S1 while S2
					// is checked leaves the parent checked; unchecking S2 as well unchecks it.
					var x = from TreeNode childNode in e.Node.Parent.Nodes
							where childNode.Checked == true
							select childNode;

					if(x.Count() == 0 && e.Node.Parent.Checked)
					{
						mAutomatedToggle = true;
						e.Node.Parent.Checked = false;
						mAutomatedToggle = false;
					} else if(x.Count() != 0 && !e.Node.Parent.Checked)
					{
						mAutomatedToggle = true;
						e.Node.Parent.Checked = true;
						mAutomatedToggle = false;
					}
				}

				// Checked sets the flag before toggling a worksheet node and leaves it set; it is
				// cleared here once that node's handler has run.
				if (mAutomatedToggle && !string.IsNullOrEmpty(node.Url.GetArgument("Worksheet", string.Empty)))
				{
					mAutomatedToggle = false;
				}

				bw.RunWorkerAsync();
			};
			if (!mAutomatedToggle && Browser.SelectedNode != e.Node)
			{
				TELTATRO.AppKit.WebBrowser.Events.WebBrowserDocumentCompletedEventHandler complete = null;
				complete = (object s, TELTATRO.AppKit.WebBrowser.Events.WebBrowserDocumentCompletedEventArgs wbdce) =>
				{
					if (Browser.InvokeRequired)
					{
						Browser.Invoke(toDo);
					}
					else
					{
						toDo();
					}
					WebBrowser.DocumentCompleted -= complete;
				};
				WebBrowser.DocumentCompleted += complete;
				Browser.SelectNode(e.Node as FileBrowserNode);
			}
			else
			{
				toDo();
			}
			WebBrowser.ExecuteScriptAsync("updateCheckBoxes();");
		}

		protected override void OnUpdateUI(Control c)
		{
			base.OnUpdateUI(c);
		}

		/// <summary>
		/// Only inside a wizard: this is the last page, so there is no next page and the finish
		/// action is labelled Import.
		/// </summary>
		protected override void OnDialogActivated(EventArgs e)
		{
			base.OnDialogActivated(e);
			if (this.WizardDialog != null)
			{
				this.WizardDialog.ParentWizard.WizardSubheading = StringResources.Get(1, "Filters...");
				this.WizardDialog.ParentWizard.SetNextPage(null);
				this.WizardDialog.FinishAction = "Import";
			}
		}

		#endregion

		#region IPropertyDialog overrides
		/// <summary>
		/// For the Browser, the stored value is the tree's unselected files plus the row and column
		/// exclusions, compacted by AggregateArguments and joined with '|'. All other controls go
		/// to the base class.
		/// </summary>
		public override object GetControl1(Control c)
		{
			if (c == Browser)
			{
				TELTATRO.CoreKit.UrlList urls = new UrlList(Browser.GetUnselectedFiles());
				urls.AddRange(mExcludedRowsAndColumns.Select(url => (Url)url));
				UrlList aggregated = AggregateArguments(urls);
				return string.Join("|", aggregated.Select(item => item.ToString()));
			}
			return base.GetControl1(c);
		}
		
		/// <summary>
		/// Restores the exclusions from the stored string. First every node is checked as an
		/// automated change; then each node whose Url equals an expanded exclusion is unchecked,
		/// and row and column entries are recorded in mExcludedRowsAndColumns.
		/// </summary>
		public override void SetControl1(Control c, object val)
		{
			mInitializingExclusions = true;
			if (c == Browser)
			{
				UrlList exclusions = SeparateArguments(new UrlList((val == null) ? null : val.ToString(), '|'));
				foreach (FileBrowserNode n in Browser.TreeView.GetAllNodes())
				{
					mAutomatedToggle = true;
					n.Checked = true;
				}
				mAutomatedToggle = false;

				if (exclusions.Count == 0)
				{
					mAutomatedToggle = true;
					foreach (FileBrowserNode n in Browser.TreeView.GetAllNodes())
					{
						n.Checked = true;
					}
					mAutomatedToggle = false;
				}
				else
				{
					foreach (Url u in exclusions)
					{
						foreach (FileBrowserNode n in Browser.TreeView.GetAllNodes())
						{
							// This uncheck runs with mAutomatedToggle false, so AfterCheck treats
							// it like a user uncheck, including adding row and column exclusions
							// and cascading to children.
							if (n.Url.Equals(u) && n.Checked)
							{
								n.Checked = false;
							}
						}
						// Only row and column entries go into the list; files and whole sheets are
						// represented by unchecked nodes.
						if (!string.IsNullOrEmpty(u.GetArgument("ColumnNumber", string.Empty)) ||
							!string.IsNullOrEmpty(u.GetArgument("RowNumber", string.Empty))) {
							mExcludedRowsAndColumns.AddUnique(u);
						}
					}
				}
			}
			else
			{
				base.SetControl1(c, val);
			}
			mInitializingExclusions = false;
		}

		/// <summary>
		/// Binds the Browser control's value to the attribute/ExclusionFilters property.
		/// </summary>
		public override DialogPropertyPath GetSyncName(Control c)
		{
			if (c == Browser)
			{
				return new DialogPropertyPath(new object[] { "attribute", "ExclusionFilters" });
			}
			return base.GetSyncName(c);
		}
		#endregion

		/// <summary>
		/// Brings Browser.FilesOfConcern in line with the property bag list in place. Missing files
		/// are added and extra ones removed, so entries that are kept stay the same objects and
		/// keep any Tag already set. Both lists are collected before changing the collection,
		/// because it is enumerated while they are built.
		/// </summary>
		private void AugmentFilesOfConcern()
		{
			UrlList files = new UrlList(this.RootDialog.PropertyBag.GetString("attribute_SourceFiles"), '|');

			UrlList toAdd = new UrlList();
			UrlList toRemove = new UrlList();

			foreach (Url url in files)
			{
				if (!this.Browser.FilesOfConcern.Contains(url))
				{
					toAdd.Add(url);
				}
			}

			foreach (Url url in this.Browser.FilesOfConcern)
			{
				if (!files.Contains(url))
				{
					toRemove.Add(url);
				}
			}

			foreach (Url url in toAdd)
			{
				this.Browser.FilesOfConcern.Add(url);
			}

			foreach (Url url in toRemove)
			{
				this.Browser.FilesOfConcern.Remove(url);
			}
		}

		/// <summary>
		/// Makes sure each file of concern has a Tag pointing at a SpreadsheetML XML copy. If the
		/// importer's sources are already xml, they are paired by index, which needs FilesOfConcern
		/// to hold at least as many entries and in the same order. Otherwise each untagged file is
		/// saved to a temporary xml file through the Excel wrapper and then patched. When no
		/// wrapper loads, Tag stays null and TreeView_AfterSelect falls back to the sibling .xml
		/// file.
		/// </summary>
		private void UpdateFilesOfConcern()
		{
			MsExcelImporter importer = null;

			if (this.WizardDialog != null)
			{
				ImportWizardDialog dialog = this.WizardDialog as ImportWizardDialog;
				importer = dialog.Importer as MsExcelImporter;
			}

			IUrlList sourceFiles = null;
			if(importer != null && 
				importer.SourceUrls != null &&
				importer.SourceUrls.Count > 0 &&
				importer.SourceUrls[0].Extension == "xml")
            {
				sourceFiles = importer.SourceUrls;
            }

			if (sourceFiles != null)
			{
				for (int i = 0; i < sourceFiles.Count; i++)
				{
					if (this.Browser.FilesOfConcern[i].Tag == null)
					{
						this.Browser.FilesOfConcern[i].Tag = sourceFiles[i];
					}
				}
			} else
			{
				foreach (Url url in this.Browser.FilesOfConcern)
				{
					if (url.Tag == null)
					{
						IUrl temp = Url.GenerateTemporary("xml");
						var saver = ComponentLoader.TryLoadMsExcelWrapper(Registry.Shared.GetBool("Office/DontUseExcel", false));
						if(saver != null)
						{
							url.Tag = temp;
							saver.SaveToXml(url, temp);
							MsExcelImporter.PatchIfRootNSMissing(temp);
						}
					}
				}
			}
		}

		/// <summary>
		/// Compacts per-row and per-column URLs into a few entries per file. Sheets listed with
		/// neither Row nor Column are whole-sheet exclusions and are joined into one Worksheets
		/// argument. Row and column numbers of the other sheets are grouped per sheet. For example,
		/// if S1 is fully excluded and S2 has rows 3 and 5 and column 2 excluded, the output is S2
		/// with ColumnNumbers=2 and RowNumbers=3,5, plus Worksheets=S1.
		/// </summary>
		protected UrlList AggregateArguments(UrlList exclusions)
		{
			UrlList aggregatedExcludables = new UrlList();
			foreach (Url item in this.Browser.FilesOfConcern)
			{
				var exclusionList = exclusions
										.Where(url => url.ToFileSystemPath().Equals(item.ToFileSystemPath()) &&
														!string.IsNullOrEmpty(url.GetArgument("Worksheet", string.Empty)))
										.ToList();

				// This is the ease scenario in which we either have every worksheet checked off for a given file of concern
				// or no worksheets are checked off for the given file of concern
				if (exclusionList.Where(url => string.IsNullOrEmpty(url.GetArgument("Worksheet", string.Empty))).Count() == 1)
				{
					aggregatedExcludables.Add(item);
					continue;
				}

				// Names of sheets excluded as a whole, taken from entries with neither a Row nor a
				// Column argument.
				List<string> worksheets = new List<string>();
				exclusionList.Where(url => string.IsNullOrEmpty(url.GetArgument("Row", string.Empty)) &&
											string.IsNullOrEmpty(url.GetArgument("Column", string.Empty))).ToList().ForEach(itm => {
											   string worksheetTitle = itm.GetArgument("Worksheet", string.Empty);
											   worksheets.Add(worksheetTitle);
										   });

				// Row and column entries of sheets not excluded as a whole; rows of a whole sheet
				// are dropped because the Worksheets entry covers them.
				var finalExclusionsList = exclusionList
											.Where(url => url.ToFileSystemPath().Equals(item.ToFileSystemPath()) &&
														( (!string.IsNullOrEmpty(url.GetArgument("Row", string.Empty)) ||
															!string.IsNullOrEmpty(url.GetArgument("Column", string.Empty))) &&
															!worksheets.Contains(url.GetArgument("Worksheet", string.Empty)) )).ToList();

				// Per-sheet number lists; AddUnique keeps each number once, and sheetsToReturn
				// keeps sheets in order of first appearance.
				Dictionary<string, List<string>> columnDict = new Dictionary<string, List<string>>();
				Dictionary<string, List<string>> rowDict = new Dictionary<string, List<string>>();
				List<string> sheetsToReturn = new List<string>();

				foreach (var x in finalExclusionsList)
				{
					string workSheet = x.GetArgument("Worksheet", string.Empty);
					string rowNum = x.GetArgument("RowNumber", string.Empty);
					string colNum = x.GetArgument("ColumnNumber", string.Empty);

					if (!worksheets.Contains(workSheet))
	                {
						if (!string.IsNullOrEmpty(rowNum))
						{
							if (!rowDict.ContainsKey(workSheet))
							{
								rowDict[workSheet] = new List<string>();
							}
							rowDict[workSheet].AddUnique(rowNum);
							sheetsToReturn.AddUnique(workSheet);
						}

						if (!string.IsNullOrEmpty(colNum))
						{
							if (!columnDict.ContainsKey(workSheet))
							{
								columnDict[workSheet] = new List<string>();
							}
							columnDict[workSheet].AddUnique(colNum);
							sheetsToReturn.AddUnique(workSheet);

						}
					}
				}

				// One Url per sheet, with comma-joined ColumnNumbers and RowNumbers.
				if (columnDict.Count > 0 || rowDict.Count > 0)
				{
					foreach (string sheet in sheetsToReturn)
					{
						Url sheetIdentifier = new Url(item.ToFileSystemPath());
						sheetIdentifier.SetArgument("Worksheet", sheet);
						
						if (columnDict.ContainsKey(sheet))
						{
							sheetIdentifier.SetArgument("ColumnNumbers", string.Join(",", columnDict[sheet]));
						}
						if (rowDict.ContainsKey(sheet))
						{
							sheetIdentifier.SetArgument("RowNumbers", string.Join(",", rowDict[sheet]));
						}
						aggregatedExcludables.Add(sheetIdentifier);
					}
				}

				if (worksheets.Count > 0)
				{
					Url sheetIdentifier = new Url(item.ToFileSystemPath());
					sheetIdentifier.SetArgument("Worksheets", string.Join(",", worksheets.ToArray()));
					aggregatedExcludables.Add(sheetIdentifier);
				}

			}

			return aggregatedExcludables;
		}

		//
		// Given some consolidated exlusions we want to separate out the components in order to ease
		// processing to adjust the rows and columns to be excluded individually (be it through auto selection or a set value via the clipboard)
		protected UrlList SeparateArguments(UrlList exclusions)
		{
			// Expands the compact entries back into the URLs the tree and the preview use, matched
			// by case-insensitive path against Browser.GeneratedUrls. There are three cases per
			// item: no sheet argument means the whole file, Worksheets lists whole sheets, and
			// Worksheet carries row and column numbers.
			UrlList exclusionsSeparated = new UrlList();
			foreach (Url item in exclusions)
			{
				// Entire worksheet(s) were selected, show all rows and columns
				string worksheets = item.GetArgument("Worksheets", string.Empty);
				string worksheet = item.GetArgument("Worksheet", string.Empty);
				// With no sheet argument, every generated URL under that file path is excluded.
				if (string.IsNullOrEmpty(worksheets) && string.IsNullOrEmpty(worksheet))
				{
					foreach (Url u in Browser.GeneratedUrls)
					{
						if (u.ToFileSystemPath().EqualsIgnoreCase(item.ToFileSystemPath()))
						{
							exclusionsSeparated.Add(u);
						}
					}
				}

				// Each whole sheet expands into one entry per column, one per row, and the sheet
				// URL itself, so its node gets unchecked. A sheet with 2 columns and 3 rows gives
				// two column entries, rows 1 to 3, and the sheet URL: six entries.
				if (!string.IsNullOrEmpty(worksheets))
				{
					foreach (string sheet in worksheets.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
					{
						foreach (Url u in Browser.GeneratedUrls)
						{

							if (u.ToFileSystemPath().EqualsIgnoreCase(item.ToFileSystemPath()) &&
								u.GetArgument("Worksheet", string.Empty).Equals(sheet))
							{
								string worksheetTitle = u.GetArgument("Worksheet", string.Empty);
								XmlDocument doc = new XmlDocument();

								// The generated URL's Tag must hold the XML copy. SetMaxBounds
								// overwrites mMaxRows and mMaxCols as a side effect, and later
								// code sees these bounds.
								doc.Load((u.Tag as IUrl).ToFileSystemPath());
								SetMaxBounds(doc, worksheetTitle);

								for (int i = 0; i < mMaxCols; i++)
								{
									Url col = new Url(u.ToFileSystemPath());
									col.SetArgument("Worksheet", worksheetTitle);
									col.SetArgument("Column", this.GetExcelColumnID(i + 1));
									col.SetArgument("ColumnNumber", i + 1);
									exclusionsSeparated.Add(col);
								}

								for (int i = 0; i < mMaxRows; i++)
								{
									Url row = new Url(u.ToFileSystemPath());
									row.SetArgument("Worksheet", worksheetTitle);
									row.SetArgument("Row", this.GetExcelRowID(i + 1));
									row.SetArgument("RowNumber", i + 1);
									exclusionsSeparated.Add(row); 
								}
								exclusionsSeparated.Add(u);
							}
						}
					}
				}

				// Specific rows or columns within the worksheet 
				if (!string.IsNullOrEmpty(worksheet))
				{
					string sheet = item.GetArgument("Worksheet", string.Empty);
					string rows = item.GetArgument("RowNumbers", string.Empty);
					string cols = item.GetArgument("ColumnNumbers", string.Empty);

					// Numbers are parsed with Int32.Parse, so a non-numeric entry throws; the
					// column letter is recomputed from the number.
					if (!string.IsNullOrEmpty(rows))
					{
						foreach (string row in rows.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
						{
							foreach (Url u in Browser.GeneratedUrls)
							{
								if (u.ToFileSystemPath().EqualsIgnoreCase(item.ToFileSystemPath()) &&
									u.GetArgument("Worksheet", string.Empty).Equals(sheet))
								{
									Url rowUrl = new Url(u.ToFileSystemPath());
									rowUrl.SetArgument("Worksheet", sheet);
									rowUrl.SetArgument("Row", row);
									rowUrl.SetArgument("RowNumber", Int32.Parse(row));
									exclusionsSeparated.Add(rowUrl);
								}
							}
						}
					}

					if (!string.IsNullOrEmpty(cols))
					{
						foreach (string col in cols.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
						{
							foreach (Url u in Browser.GeneratedUrls)
							{
								if (u.ToFileSystemPath().EqualsIgnoreCase(item.ToFileSystemPath()) &&
									u.GetArgument("Worksheet", string.Empty).Equals(sheet))
								{
									Url colUrl = new Url(u.ToFileSystemPath());
									colUrl.SetArgument("Worksheet", sheet);
									colUrl.SetArgument("Column", this.GetExcelColumnID(Int32.Parse(col)));
									colUrl.SetArgument("ColumnNumber", Int32.Parse(col));
									exclusionsSeparated.Add(colUrl);
								}
							}
						}
					}
				}
			}
			
			// Sorted by the Url ordering and then reversed, giving descending order.
			exclusionsSeparated.Sort();
			exclusionsSeparated.Reverse();

			return exclusionsSeparated;
		}

		/// <summary>
		/// Takes a 1-based column number and passes idx - 1 to GetColumnName.
		/// </summary>
		public string GetExcelColumnID(int idx)
        {
			return CustomFileTreeSelectorFileBrowser.GetColumnName(idx - 1);
		}

		/// <summary>
		/// A row id is just its 1-based number as text, so 7 gives "7".
		/// </summary>
		public string GetExcelRowID(int idx)
        {
			return idx.ToString();
		}

		/// <summary>
		/// The id counts as a column when the regex's first match comes from the capital-letter
		/// group: "AB" is a column, "10" a row.
		/// </summary>
		protected bool IsColumn(string id)
		{
			Regex reg = new Regex("((?<row>[0-1]+)|(?<col>[A-Z]+))");
			return reg.Match(id).Groups["col"].Length > 0;
		}

		/// <summary>
		/// Builds the exclusion Url for a checkbox id on the selected node, switching to the UI
		/// thread first if needed. On an ArgumentFileBrowserNode it copies the path and Worksheet,
		/// then adds Column and ColumnNumber for a letter id, or Row and RowNumber for a numeric
		/// one. ArgumentFileBrowserNode is tested first; any other generic node returns its own
		/// Url, and no selection returns an empty Url.
		/// </summary>
		protected IUrl GetUrl(string id)
		{
			if (Browser.InvokeRequired)
			{
				return Browser.Invoke((Func<IUrl>)(() => GetUrl(id))) as IUrl;
			}

			if (Browser.TreeView.SelectedNode is ArgumentFileBrowserNode)
			{
				IUrl itemWorksheetUrl = (Browser.TreeView.SelectedNode as ArgumentFileBrowserNode).Url;
				Url checkBox = new Url(itemWorksheetUrl.ToFileSystemPath());
				checkBox.SetArgument("Worksheet", itemWorksheetUrl.GetArgument("Worksheet", string.Empty));
				if (IsColumn(id))
				{
					checkBox.SetArgument("Column", id);
					checkBox.SetArgument("ColumnNumber", CustomFileTreeSelectorFileBrowser.GetColumnIndex(id));
				}
				else
				{
					checkBox.SetArgument("Row", id);
					// Non-column ids are parsed as integers, so an id that is neither letters nor
					// digits throws.
					checkBox.SetArgument("RowNumber", Int32.Parse(id));
				}
				return checkBox;
			}
			
			if (Browser.TreeView.SelectedNode is GenericFileBrowserNode)
			{
				return (Browser.TreeView.SelectedNode as GenericFileBrowserNode).Url;
			}
			return new Url();
		}

		/// <summary>
		/// Tells the page whether a checkbox starts checked: the node must be checked and the id's
		/// Url must not be in the exclusion list. The node is looked up from CurrentUrl, falling
		/// back to the selected node. When there is no root or no node, or the marshalled call
		/// returns a non-bool, the answer is true.
		/// </summary>
		public bool InitCheckboxValue(string id)
		{
			if (Browser.InvokeRequired)
			{
				object rval = Browser.Invoke((Func<bool>)(() => InitCheckboxValue(id)));
				if(rval is bool)
				{
					return (bool)rval;
				}
				return true;
			}

			if (Browser.RootUrl != null)
			{
				TreeNode node = Browser.LookupNode(CurrentUrl);
				GenericFileBrowserNode vb = ((node != null) ? node as GenericFileBrowserNode : Browser.SelectedNode as GenericFileBrowserNode);
				if (vb != null)
				{
					return vb.Checked && !mExcludedRowsAndColumns.Contains(GetUrl(id));
				}
			}
			return true;
		}

		/// <summary>
		/// Records a user click on a preview checkbox. If unchecking leaves every row excluded,
		/// every column is excluded too, and the reverse; on re-checking, full column or full row
		/// exclusions are lifted. The sheet node is then kept in step. For example, with 2 rows and
		/// 3 columns, unchecking rows 1 and 2 adds all three columns and unchecks the node;
		/// checking row 1 again removes the columns and rechecks the node.
		/// </summary>
		public void Checked(string id, bool val)
		{
			if (Browser.InvokeRequired)
			{
				Browser.Invoke((Action)(() => Checked(id, val)));
				return;
			}

			IUrl url = GetUrl(id);

			if (!val)
			{
				mExcludedRowsAndColumns.AddUnique(url);
			}
			else
			{
				if (mExcludedRowsAndColumns.Contains(url)) 
				{
					mExcludedRowsAndColumns.Remove(url);
				}
			}

			// Given current URL and the state for val given, toggle 
			string worksheet = url.GetArgument("Worksheet", string.Empty);

			// SelectedNode must be a GenericFileBrowserNode; the counts only cover entries with
			// its path and this id's worksheet.
			IUrl itemWorksheetUrl = (Browser.TreeView.SelectedNode as GenericFileBrowserNode).Url;

			// Are we clicking a checkbox that would select an entire column or row?
			int colCount = 0;
			int rowCount = 0;

			colCount = mExcludedRowsAndColumns
						.Where(item => item.ToFileSystemPath().Equals(itemWorksheetUrl.ToFileSystemPath()) &&
										item.GetArgument("Worksheet", string.Empty).Equals(worksheet) &&
										!string.IsNullOrEmpty(item.GetArgument("Column", string.Empty)))
						.Count();

			rowCount = mExcludedRowsAndColumns
						.Where(item => item.ToFileSystemPath().Equals(itemWorksheetUrl.ToFileSystemPath()) &&
										item.GetArgument("Worksheet", string.Empty).Equals(worksheet) &&
										!string.IsNullOrEmpty(item.GetArgument("Row", string.Empty)))
						.Count();

			if (!val)
			{
				if (rowCount == mMaxRows)
				{
					for (int i = 0; i < mMaxCols; i++)
                    {
						mExcludedRowsAndColumns.AddUnique(this.GetUrl(GetExcelColumnID(i + 1)));
					}
				}
				if (colCount == mMaxCols)
				{
					for (int i = 0; i < mMaxRows; i++)
					{
						mExcludedRowsAndColumns.AddUnique(this.GetUrl(GetExcelRowID(i + 1)));
					}
				}
			}
			else
			{
				if (colCount == mMaxCols && rowCount != mMaxRows)
				{
					for (int i = 0; i < mMaxCols; i++)
					{
						mExcludedRowsAndColumns.Remove(this.GetUrl(GetExcelColumnID(i + 1)));
					}
				}

				if (rowCount == mMaxRows && colCount != mMaxCols)
				{
					for (int i = 0; i < mMaxRows; i++)
					{
						mExcludedRowsAndColumns.Remove(this.GetUrl(GetExcelRowID(i + 1)));
					}
				}
			}

			// Toggle off previous if all columns and rows are checked

			colCount = mExcludedRowsAndColumns
						.Where(item => item.ToFileSystemPath().Equals(itemWorksheetUrl.ToFileSystemPath()) &&
										item.GetArgument("Worksheet", string.Empty).Equals(worksheet) &&
										!string.IsNullOrEmpty(item.GetArgument("Column", string.Empty)))
						.Count();

			rowCount = mExcludedRowsAndColumns
						.Where(item => item.ToFileSystemPath().Equals(itemWorksheetUrl.ToFileSystemPath()) &&
										item.GetArgument("Worksheet", string.Empty).Equals(worksheet) &&
										!string.IsNullOrEmpty(item.GetArgument("Row", string.Empty)))
						.Count();

			// This is a manual click of the parent node that results in a false value for the node
			if(!val && colCount == mMaxCols && rowCount == mMaxRows && 
				(Browser.TreeView.SelectedNode as GenericFileBrowserNode).Checked)
			{
				// Setting the flag makes the node's AfterCheck skip the user-only steps; that
				// handler clears the flag again.
				mAutomatedToggle = true;
				(Browser.TreeView.SelectedNode as GenericFileBrowserNode).Checked = false;
			}

			// Time to check the parent node (occurs after manually checking the last child node)
			if (val && colCount != mMaxCols && rowCount != mMaxRows && !(Browser.TreeView.SelectedNode as GenericFileBrowserNode).Checked)
			{
				mAutomatedToggle = true;
				(Browser.TreeView.SelectedNode as GenericFileBrowserNode).Checked = true;
			}
			
			// Waits for any running background RunOperation to release the semaphore, then runs
			// the operation on this thread.
			if (mSemaphore.WaitOne()) {
				this.RunOperation(Browser);
				mSemaphore.Release();
			}
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Panel1 receives Browser at runtime in OnDialogInit; Panel2 holds the web browser panel.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Source of the WebBrowser property used for every preview navigation and script call.
		/// </summary>
		private TELTATRO.AppKit.WebBrowser.WebBrowserPanel webBrowserPanel;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.webBrowserPanel = new TELTATRO.AppKit.WebBrowser.WebBrowserPanel();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(8, 28);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.webBrowserPanel);
			this.splitContainer1.Size = new System.Drawing.Size(530, 223);
			this.splitContainer1.SplitterDistance = 175;
			this.splitContainer1.TabIndex = 1;
			// 
			// webBrowserPanel
			// 
			this.webBrowserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowserPanel.Location = new System.Drawing.Point(0, 0);
			this.webBrowserPanel.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowserPanel.Name = "webBrowserPanel";
			this.webBrowserPanel.Size = new System.Drawing.Size(351, 223);
			this.webBrowserPanel.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(546, 259);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Select the items to import:";
			// 
			// ImportFilterSheetsDialogPage
			// 
			this.ClientSize = new System.Drawing.Size(546, 259);
			this.Controls.Add(this.tableLayoutPanel1);
			this.MinimumSize = new System.Drawing.Size(562, 298);
			this.Name = "ImportFilterSheetsDialogPage";
			this.Text = "Filters";
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
