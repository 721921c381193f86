/*
 * A two-pane Windows Forms dialog for choosing a variable: the left grid lists loaded variable
 * files (sets) and the right grid lists the definitions of the selected set. LoadVariableFiles
 * fills Files, and when the dialog becomes visible LoadSets turns Files into set rows, selects the
 * first one, and LoadSet fills the names grid. Changing the set row calls LoadSet again. Selected
 * combines the chosen set and variable names, and OnUpdateUI enables OK only while it is
 * non-empty. Subclasses can add columns, rows or cell handlers through the protected members
 * before OnDialogInit wires the grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.ControlsKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.XmlFormatKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlFormatUserInterfaceKit {
    /// <summary>
    /// Looks up localized strings keyed by this type. Each call passes an id and a fallback text s
    /// to StringManager.
    /// </summary>
    internal abstract class LocalStrings : CoreKit.StringManager {
        #region Interface

        public static string Get(int id, string s)
        {
            return StringManager.Get(typeof(LocalStrings), id, s);
        }

        public static string Get(CoreKit.StringList langs, int id, string s)
        {
            return StringManager.Get(langs, typeof(LocalStrings), id, s);
        }

        public static string GetSL(int id, string s)
        {
            return StringManager.GetSL(typeof(LocalStrings), id, s);
        }

        #endregion
    }

    /// <summary>
    /// A DataGridViewEx that carries a settable reference to a VariableOverrideDialog; nothing here
    /// reads it.
    /// </summary>
    public class CustomVariablesDataGridView : DataGridViewEx {
        public VariableOverrideDialog VariablesDialog { get; set; }
    }

    public partial class SelectVariableDialog : Dialog {
        #region Locals

        #endregion

        #region Derived Overrides

        /// <summary>
        /// Counts the rows currently loaded in the names grid, which is only the selected set after
        /// LoadSet skips its hidden entries.
        /// </summary>
        protected int NumVariables
        {
            get
            {
                return mNames.Rows.Count;
            }
        }

        private List<VariablesFile> mFiles = new List<VariablesFile>();
        /// <summary>
        /// LoadSets reads this list. The setter replaces the list, while LoadVariableFiles clears
        /// and refills whichever list is current.
        /// </summary>
        public List<VariablesFile> Files
        {
            get
            {
                return mFiles;
            }
            set
            {
                mFiles = value;
            }
        }

        /// <summary>
        /// Returns null when no variable row is selected, so OnUpdateUI keeps OK disabled.
        /// Otherwise it joins the selected set's "Sets" cell and the row's "Name" cell through
        /// VariableFormatter.
        /// </summary>
        public string Selected
        {
            get
            {
                if (mNames.SelectedRows.Count == 0)
                    return null;

                string setName = GetSelectedSetValue("Sets");
                string varName = mNames.SelectedRows[0].Cells["Name"].Value as string;

                return VariableFormatter.FormatLongVariable(setName, varName);
            }
        }
        #endregion

        #region Init

        public SelectVariableDialog()
        {
            InitializeComponent();
            SetControlProperty(mNames, "valueColumn", "Name");
            HelpSystemCSHID = "Variables_Dialog";
        }

        public override void InitLocalizedStrings()
        {
            base.InitLocalizedStrings();
            mCancel.Text = AppKit.SharedStrings.DialogCancel;
            mOK.Text = AppKit.SharedStrings.DialogOK;
            Text = LocalStrings.Get(37, "Variables");
        }

        protected override void OnAcceptInput(EventArgs e)
        {
            base.OnAcceptInput(e);
        }

        protected void AddSetColumn(DataGridViewColumn col)
        {
            mSets.Columns.Add(col);
        }

        protected void AddNameColumn(DataGridViewColumn col)
        {
            mNames.Columns.Add(col);
        }


        protected void SetNameGridViewReadOnly(bool makeReadOnly)
        {
            mNames.ReadOnly = makeReadOnly;
        }

        /// <summary>
        /// Only the first dialog init calls this. The three handler fields must be assigned before
        /// then, or they are never attached. When no names check-box handler is given, a
        /// double-click on a variable accepts the dialog. The names columns are added in the order
        /// Icon, Name, Value, Comment, which is the order of the values that LoadSet passes per
        /// row.
        /// </summary>
        protected virtual void SetUpGridView()
        {
            DataGridViewTextBoxColumn col = mSets.AddStandardTextColumn("Sets", LocalStrings.Get(39, "Variable Sets"));
            col.MinimumWidth = col.Width;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            if (_checkBoxNamesChanged != null)
            {
                mNames.CellValueChanged += _checkBoxNamesChanged;
            }

            if (_checkBoxSetChanged != null)
            {
                mSets.CellValueChanged += _checkBoxSetChanged;
            }

            if (_checkBoxSetChanged != null)
            {
                mSets.SelectionChanged += _setSelectionChanged;
            }

            mNames.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            if (_checkBoxNamesChanged == null)
            {
                mNames.CellDoubleClick += AcceptOnDoubleClick;
            }
            mNames.SortCompare += SortCompareIcons;

            DataGridViewImageColumn icon = mNames.AddStandardImageColumn("Icon", string.Empty, true, 25);
            icon.MinimumWidth = icon.Width;
            icon.SortMode = DataGridViewColumnSortMode.Automatic;

            DataGridViewTextBoxColumn name = mNames.AddStandardTextColumn("Name", LocalStrings.Get(40, "Names"));
            name.MinimumWidth = name.Width;
            name.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            mNames.AddStandardTextColumn("Value", LocalStrings.Get(41, "Definitions"));
            mNames.AddStandardTextColumn("Comment", LocalStrings.Get(42, "Comment"), true, 250);
            mNames.AddFillerColumn();
        }

        /// <summary>
        /// The HasInit check keeps the columns and handlers from being added twice if the dialog is
        /// initialized again.
        /// </summary>
        protected override void OnDialogInit(EventArgs e)
        {
            base.OnDialogInit(e);
            mSets.SuspendLayout();
            if (!HasInit)
            {
                SetUpGridView();
            }

            mSets.ResumeLayout();
        }

        /// <summary>
        /// The order matters here: sets must be loaded before row 0 can be selected, and LoadSet
        /// reads that selection to decide which definitions to show. An empty Files list leaves no
        /// selection, so LoadSet just clears the names grid.
        /// </summary>
        protected override void OnDialogVisible(EventArgs e)
        {
            base.OnDialogVisible(e);

            LoadSets();
            SelectItemAt(mSets, 0);
            OnUpdateUI(null);

            mSets.Focus();
            LoadSet();
        }

        protected override void OnValidateInput(CancelEventArgs e)
        {
            base.OnValidateInput(e);
        }
        #endregion

        #region Load/Save

        /// <summary>
        /// Returns null only when no set row is selected.
        /// </summary>
        protected string GetSelectedSetValue(string columnName)
        {
            if (mSets.SelectedRows.Count == 0)
                return null;
            
            return mSets.SelectedRows[0].Cells[columnName].Value.ToString();
        }

        /// <summary>
        /// Indices at or past the row count give null rather than an exception.
        /// </summary>
        protected string GetVariableValueForRow(int rowIndex, string columnName)
        {
            if (mNames.Rows.Count <= rowIndex)
            {
                return null;
            }

            return mNames.Rows[rowIndex].Cells[columnName].Value.ToString();
        }

        protected void SetVariableValue(int rowIndex, string columnName, object value)
        {
            mNames.Rows[rowIndex].Cells[columnName].Value = value;
        }

        /// <summary>
        /// Rebuilds the names grid from the VariablesFile stored in the selected set row's Tag.
        /// Rows are added through AddRow directly, so an override of AddVariableRow does not affect
        /// them.
        /// </summary>
        protected void LoadSet()
        {
            VariablesFile varSet = null;
            if (mSets.SelectedRows.Count > 0)
            {
                varSet = mSets.SelectedRows[0].Tag as VariablesFile;
            }

            if (varSet == null)
            {
                ClearList(mNames);
                return;
            }

            ClearList(mNames);
            
            foreach (VariableDefinition def in varSet.VariableSet.Definitions)
            {
                // These three Global entries are never shown.
                if (def.LongName == "Global.LinkedTitle" ||
				  def.LongName == "Global.LinkedHeader" ||
				  def.LongName == "Global.LinkedFile")
                    continue;

                string comment = def.Comment;
                string view = def.Definition;
                
                Url url = null;
                // String variables get one icon and every other type gets the date-time icon. The
                // image stays null if the resource file is missing.
                if (def.Type == VariableType.String)
                    url = new Url("resources:/Images/Variable.bmp");
                else
                    url = new Url("resources:/Images/DateTimeVariable.bmp");
                    
                Image image = null;
                if (url != null && url.DoesFileExist())
                    image = ExternalImageManager.Shared.GetImageDpiScaled(url);

                AddRow(mNames, new object[] { image, def.Name, view, comment });
                // The Tag is what SortCompareIcons sorts the Icon column by.
                if (def.Type != VariableType.String)
                    mNames.Rows[mNames.Rows.Count - 1].Cells["Icon"].Tag = "DateTime";
            }
            
            // Column 0 is Icon, so SortCompareIcons decides the order. String rows have a null
            // tag, and String.Compare puts null before "DateTime", so for example variables
            // B(String), A(DateTime), C(String) end up as B, C, A.
            mNames.Sort(mNames.Columns[0], ListSortDirection.Ascending);
            UpdateColumns(mNames);
            OnUpdateUI(null);
        }

        /// <summary>
        /// Each row keeps its VariablesFile in Tag for LoadSet, and the sets are sorted by name.
        /// </summary>
        protected void LoadSets()
        {
            ClearList(mSets);

            foreach (VariablesFile varSet in mFiles)
            {
                AddSetRow(varSet.Name).Tag = varSet;
            }

            mSets.Sort(mSets.Columns[0], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Hooks for subclasses, and LoadSets adds every set row through AddSetRow.
        /// </summary>
        protected virtual DataGridViewRow AddVariableRow(params object[] arguments)
        {
            return AddRow(mNames, arguments);
        }

        protected virtual DataGridViewRow AddSetRow(params object[] arguments)
        {
            return AddRow(mSets, arguments);
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Ends and commits any pending cell edit first, then rebuilds the sets while keeping the
        /// previously selected set selected, and reloads its variables.
        /// </summary>
        protected void Reload()
        {
            CommandRouter.EndEditing();
            mNames.CommitEdit(DataGridViewDataErrorContexts.Commit);
            object activeset = GetControl(mSets);
            LoadSets();

            SetControl(mSets, activeset);
            LoadSet();
        }

        /// <summary>
        /// Loads each URL into a VariablesFile. A file inside a package is named by its in-package
        /// path relative to Project/VariableSets, and any other file except the Heading and System
        /// language files is named by its own path relative to that folder. The Heading and System
        /// files keep whatever name Load gave them, and every file is added.
        /// </summary>
        public void LoadVariableFiles(UrlList urls)
        {
            mFiles.Clear();

            var filteredVars = new Url("Project/VariableSets");
            var headingVars = new Url("applanguage:Misc/Heading.flvar");
            var systemVars = new Url("applanguage:Misc/System.flvar");

            foreach (IUrl u in urls)
            {
                VariablesFile varFile = new VariablesFile();
                varFile.Load(u);
                if (varFile.SourceUrl.IsZipFile)
                {
                    IUrl url = null;
                    IUrl rel = varFile.SourceUrl.SplitPackageUrl(out url);
                    varFile.Name = rel.ToRelativeFileName(filteredVars);
                }
                else if (!varFile.SourceUrl.EqualsNormalizedPlain(headingVars) &&
                  !varFile.SourceUrl.EqualsNormalizedPlain(systemVars))
                {
                    varFile.Name = varFile.SourceUrl.ToRelativeFileName(filteredVars);
                }
                mFiles.Add(varFile);
            }

        }

        protected override bool OnControlClicked(Control c)
        {
            return base.OnControlClicked(c);
        }

        /// <summary>
        /// A set change reloads the names grid and does not pass the event to the base class.
        /// </summary>
        protected override void OnSelectedIndexChanged(Control c)
        {
            if (c == mSets)
            {
                LoadSet();
                return;
            }

            base.OnSelectedIndexChanged(c);
        }

        /// <summary>
        /// OK and Cancel are hidden whenever the dialog is hosted in a wizard.
        /// </summary>
        protected override void OnUpdateUI(Control c)
        {
            base.OnUpdateUI(c);

            mOK.Enabled = !string.IsNullOrEmpty(Selected);
            mOK.Visible = WizardDialog == null;
            mCancel.Visible = WizardDialog == null;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles sorting only for the Icon column and leaves other columns to the default
        /// compare. Ties on the tag fall back to comparing names.
        /// </summary>
        private void SortCompareIcons(object sender, DataGridViewSortCompareEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (grid == null)
                return;
            if (e.Column.Name == "Icon")
            {
                string p = grid.Rows[e.RowIndex1].Cells["Icon"].Tag as string;
                string pp = grid.Rows[e.RowIndex2].Cells["Icon"].Tag as string;
                e.SortResult = String.Compare(p, pp);
                if (e.SortResult == 0)
                {
                    p = grid.Rows[e.RowIndex1].Cells["Name"].Value as string;
                    pp = grid.Rows[e.RowIndex2].Cells["Name"].Value as string;
                    e.SortResult = String.Compare(p, pp);
                }
                e.Handled = true;
            }
        }
        #endregion
        /// <summary>
        /// Optional cell and selection handlers that SetUpGridView attaches to the grids.
        /// </summary>
        protected DataGridViewCellEventHandler _checkBoxSetChanged;
        protected DataGridViewCellEventHandler _checkBoxNamesChanged;
        protected EventHandler _setSelectionChanged;
    }
}
