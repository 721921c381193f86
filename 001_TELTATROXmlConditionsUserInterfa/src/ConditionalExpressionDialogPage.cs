/*
 * Edits one condition-tag expression in two modes: in basic mode a tag grid (mTable) builds the
 * expression from per-tag actions, and in advanced mode the user types it into a text box that is
 * validated on every edit. Tags come from an IConditionTagProvider, which is either a provider set
 * from outside or the page itself, reading a local tag-set file, foreign files or, when neither
 * exists, the expression held in the property bag. The left grid (mSets) lists tag sets and
 * filters the tag grid, and the Action group writes include, exclude or media-query actions onto
 * the selected rows. Tags used by the current or target expressions that the provider does not
 * know are gathered lazily and offered as an extra set. OnDialogInit wires the controls,
 * OnDialogVisible reloads sets and applies the initial expression, and outside file changes
 * trigger Reload.
 */
using System;
using TELTATRO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using TELTATRO.XmlKit;
using TELTATRO.CoreKit;
using TELTATRO.AppKit;
using TELTATRO.XmlConditionsKit;
using System.Runtime.CompilerServices;

namespace TELTATRO.XmlConditionsUserInterfaceKit
{
	public partial class ConditionalExpressionDialogPage : TELTATRO.AppKit.Dialog,
	                                                       TELTATRO.CoreKit.IConditionTagProvider
	{
		#region ConditionTag Preview

		/// <summary>
		/// Set the first time a mode-loss prompt is shown in OnValidateInput; later validations
		/// skip the prompt whatever the user answered.
		/// </summary>
		private bool mModeWarningShown = false;
		/// <summary>
		/// Computed once on first read: the expression comes from the property-bag entry mapped to
		/// mTable, or from mInitialExpression when that entry is empty, and every target expression
		/// is scanned as well.
		/// </summary>
		private TELTATRO.CoreKit.StringList UndefinedTags
		{
			get
			{
				if (mUndefinedTags == null)
				{
					mUndefinedTags = new TELTATRO.CoreKit.StringList();
					string expression = null;
					if (RootDialog.PropertyBag != null)
						expression = RootDialog.PropertyBag[(PropertyPath)GetMappedSyncName(mTable)] as string;
					if (string.IsNullOrEmpty(expression))
						expression = mInitialExpression;

					// AddUndefinedTags reads ProjectConditions, so the provider must be usable
					// before this property is first read.
					AddUndefinedTags(expression);

					if (TargetExpressions != null)
					{
						foreach (string val in TargetExpressions.Values)
							AddUndefinedTags(val);
					}
				}
				return mUndefinedTags;
			}
		}
		/// <summary>
		/// Cache of the provider's tag list; OnFileSystemChangedOutside nulls it so the next read
		/// asks the provider again.
		/// </summary>
		TELTATRO.CoreKit.StringList mProjectConditions = null;
		private TELTATRO.CoreKit.StringList ProjectConditions
		{
			get
			{
				if (mProjectConditions == null)
					mProjectConditions = Provider.GetConditionTags();
				return mProjectConditions;
			}
		}

		#endregion

		#region Fields, Properties, and Constructors

		private bool mAllowEditSet = false;
		/// <summary>
		/// Expression carried across Reload; mTable_ValueChanged clears it, so the next Reload
		/// captures the grid's current expression instead.
		/// </summary>
		string mSavedExpression = null;
		public List<ConditionTagSetFile> ForeignFiles { get { return mForeignFiles; } }
		/// <summary>
		/// Writes through to mLocalFile, so the constructor sets it only after deciding whether
		/// mLocalFile is replaced.
		/// </summary>
		public string LocalFileName { get { return mLocalFile.Name; } set { mLocalFile.Name = value; } }
        /// <summary>
        /// True when a local file object or a local file name reached the constructor; it gates
        /// local-file loading and makes GetTagsFromExpression false.
        /// </summary>
        private readonly bool mEnableLocalFile = false;
        
		/// <summary>
		/// With no provider assigned, the page serves as its own provider through the
		/// IConditionTagProvider members at the end of the class.
		/// </summary>
		public IConditionTagProvider Provider { get { return mProvider ?? this; } set { mProvider = value; } }
		/// <summary>
		/// The setter does not touch any control; it only stores mInitialExpression, which
		/// OnDialogVisible writes into mTable.
		/// </summary>
		public string Expression
		{
			get
			{
				return GetControlString(mTable);
			}
			set
			{
				mInitialExpression = value;
			}
		}
		/// <summary>
		/// Keys are the names shown in the target combo box and values are the expressions written
		/// into mTable when one is picked; their tags also count toward UndefinedTags.
		/// </summary>
		public Dictionary<string, string> TargetExpressions { get; set; } = null;
		public Button OkButton { get { return mOK; } }
		public Button InnerCancel { get { return mCancel; } }
		public bool AllowEditSet
		{
			get
			{
				return mAllowEditSet;
			}
			set
			{
				mAllowEditSet = value;
			}
		}
		#endregion

		#region locals

		/// <summary>
		/// Character span of the last parse error in the advanced text; ShowWarning resets the
		/// index to -1 when the error carries no position, and clicking the warning selects this
		/// span.
		/// </summary>
		int mWarningIndex = 0;
		int mWarningLength = 0;
		string mInitialExpression = null;
		/// <summary>
		/// Tag-set name last loaded into mLocalFile from the property bag; OnDialogVisible compares
		/// against it to detect a change.
		/// </summary>
		string mLastSet = null;
        IConditionTagProvider mProvider = null;
        /// <summary>
        /// Set and tag names restored by LoadSettings and reselected in OnDialogVisible.
        /// </summary>
        string mDefaultConditionTagSet = null;
        string mDefaultConditionTag = null;
		TELTATRO.CoreKit.StringList mUndefinedTags = null;
        /// <summary>
        /// Starts as an empty file object; only the constructor can replace it, when a caller
        /// passes one in.
        /// </summary>
        private readonly ConditionTagSetFile mLocalFile = new ConditionTagSetFile();
        private readonly List<ConditionTagSetFile> mForeignFiles = new List<ConditionTagSetFile>();

		#endregion

		public event EventHandler ExpressionChanged;
		/// <summary>
		/// Raised after grid edits and after each change to the advanced text.
		/// </summary>
		private void OnExpressionChanged()
		{
			if (ExpressionChanged != null)
				ExpressionChanged(this, new EventArgs());
		}

		#region Constructors

		/// <summary>
		/// Constructors all chain to the four-argument one; omitted arguments become null and
		/// allowEditSet defaults to true.
		/// </summary>
		public ConditionalExpressionDialogPage(string localFileName,
                                               IEnumerable<ConditionTagSetFile> foreignFiles)
            : this(localFileName, foreignFiles, null)
		{
		}
        public ConditionalExpressionDialogPage(string localFileName,
                                               IEnumerable<ConditionTagSetFile> foreignFiles,
                                               ConditionTagSetFile localFile)
            : this(localFileName, foreignFiles, localFile, true)
        {
        }

		/// <summary>
		/// When false, the media-query button and the three device boxes are hidden; OnDialogInit
		/// and OnUpdateUI read it, so it must be set before the page initializes.
		/// </summary>
		public bool ShowResponsiveUI { get; set; } = true;

		/// <summary>
		/// A supplied local file takes precedence over a file name, and either one enables the
		/// local file; with neither and no foreign files, tags are read from the stored expression.
		/// </summary>
		public ConditionalExpressionDialogPage(string localFileName,
			                                   IEnumerable<ConditionTagSetFile> foreignFiles,
			                                   ConditionTagSetFile localFile, bool allowEditSet)
		{
			InitializeComponent();
			if (Branding.Name != Brand.FrameMaker)
			{
				HelpSystemCSHID = "Conditional_Text_Dialog";
            }
            // Lime pixels of the warning bitmap become transparent; if the image cannot be loaded
            // the picture box keeps no image.
            Bitmap warning = ExternalImageManager.Shared.GetImage(new Url("resources:Images/Warning.bmp"), false) as Bitmap;
			if (warning != null)
			{
				warning.MakeTransparent(Color.Lime);
				mWarning.Image = warning;
			}

			if (localFile != null)
			{
				mEnableLocalFile = true;
				mLocalFile = localFile;
			}
            else if (localFileName != null)
			{
                mEnableLocalFile = true;
				LocalFileName = localFileName;
            }
            if (foreignFiles != null)
                ForeignFiles.AddRange(foreignFiles);

			mAllowEditSet = allowEditSet;


			// The page starts in basic mode with the Not Set action checked.
			SetControlProperty(mTargetExpressions, "autoSizeDropDown", true);
            SetControl(notSetButton, true);
            this.mBasic.Checked = true;
		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			mEdit.Text = S.Get(39, "Edit Set");
            mOptions.Text = S.Get(48, "Options");
			sync_attribute_PreserveConditionTags.Text = S.Get(49, "Preserve Condition Tags when Generating FrameMaker Documents");
			mCopyFromBasic.Text = S.Get(50, "Copy from Basic");
			mBasic.Text = S.Get(51, "Basic");
			mAdvanced.Text = S.Get(40, "Advanced");
			mOK.Text = SharedStrings.DialogOK;
			mCancel.Text = SharedStrings.DialogCancel;
			Text = S.Get(41, "Conditional Text");
            mTargetExpressionsLabel.Text = S.Get(58, "Target Expressions:");
            ActionBox.Text = S.Get(70, "Action");
            mediumButton.Text = S.Get(71, "Display by Media Query");
            excludeButton.Text = S.Get(72, "Exclude");
            includeButton.Text = S.Get(73, "Include");
            notSetButton.Text = S.Get(74, "Not Set");
            mobileCheckBox.Text = S.Get(75, "Mobile");
            tabletCheckBox.Text = S.Get(76, "Tablet");
            webCheckBox.Text = S.Get(77, "Web");
		}

		public ConditionalExpressionDialogPage(string localFileName)
			: this(localFileName, null)
		{
		}

		public ConditionalExpressionDialogPage(string localFileName, bool allowEditSet)
			: this(localFileName, null, null, allowEditSet)
		{
		}
        /// <summary>
        /// With no files at all, GetTagsFromExpression is true and the page lists only the tags
        /// found in the stored expression.
        /// </summary>
        public ConditionalExpressionDialogPage()
            : this(null, null)
        {
        }
        public ConditionalExpressionDialogPage(ConditionTagSetFile localFile)
            : this(null, null, localFile)
        {
        }
        public ConditionalExpressionDialogPage(ConditionTagSetFile localFile, bool allowEditSet)
            : this(null, null, localFile, allowEditSet)
        {
        }

		/// <summary>
		/// Parses expr with ConditionApplyer, swallowing parse failures so a bad expression adds
		/// nothing; each string in the include, exclude and three media lists that
		/// ProjectConditions lacks (compared without case) is added once. Example: expr uses A and
		/// B and the project has "a", so only B is added. It writes to mUndefinedTags directly,
		/// which only the UndefinedTags getter creates before calling this.
		/// </summary>
		private void AddUndefinedTags(string expr)
		{
			if (!string.IsNullOrEmpty(expr))
			{
				ConditionApplyer applier = null;
				try
				{
					applier = new ConditionApplyer(expr, null, null, null, null);
				}
				catch
				{}
				// A null ProjectConditions means nothing is added at all.
				if (applier != null && ProjectConditions != null)
				{
					Action<string> AddIfUndefined = delegate (string tag)
					{
						if (!ProjectConditions.ContainsNoCase(tag))
							mUndefinedTags.AddUnique(tag);
					};

					applier.IncludeExpressionList?.ForEach(AddIfUndefined);
					applier.ExcludeExpressionList?.ForEach(AddIfUndefined);
					applier.WebExpressionList?.ForEach(AddIfUndefined);
					applier.TabletExpressionList?.ForEach(AddIfUndefined);
					applier.MobileExpressionList?.ForEach(AddIfUndefined);
				}
			}
		}

		#endregion

		public override void AssureLocalizedStrings()
		{
			base.AssureLocalizedStrings();
		}

		#region Overridden API

		/// <summary>
		/// Ends editing and commits the grid first so GetExpression sees pending edits, rebuilds
		/// the set list while keeping its selection, clears the filter, then restores the
		/// expression captured before, or the one kept from an earlier Reload when the grid has not
		/// changed since.
		/// </summary>
		protected void Reload()
		{
			CommandRouter.EndEditing();
			mTable.Inner.CommitEdit(DataGridViewDataErrorContexts.Commit);

			object savedSelection = GetControl(mSets);

			LoadSets();
            SetControl(mSets, savedSelection);
            LoadSet(null);

			if (mSavedExpression == null)
			   mSavedExpression = mTable.Inner.GetExpression();

            // The provider is reassigned before the saved expression is written back into the
            // grid.
            mTable.ConditionTagProvider = Provider;
			mTable.Inner.SetExpression(mSavedExpression, false);
		}

		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);
            mSets.SuspendLayout();
			// The Sets column is added only on the first initialization so repeated inits do not
			// duplicate it.
			if (!HasInit)
			{
				DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
				col.Name = "Sets";
				col.HeaderText = S.Get(37, "Condition Tag Sets");
				col.MinimumWidth = 100;
				col.ReadOnly = true;
				col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				mSets.Columns.Add(col);
			}
			mSets.ResumeLayout();
			SetControlProperty(mTable, "sync", "attribute_ConditionTagExpression");
			// Loaded first with Provider; when the local file applies, the block below loads the
			// table again with the page as provider.
			mTable.Inner.Load(Provider, UndefinedTags);
			mTable.ValueChanged += mTable_ValueChanged;
			mTable.Inner.CellDoubleClick += Inner_CellDoubleClick;
			mTable.Inner.SelectionChanged += (sender, eventArgs) => UpdateActionBox(true);
			if (mEnableLocalFile && !PreviewMode)
			{
				// Recording the set name here lets OnDialogVisible reload the local file only when
				// this name changes.
				mLastSet = RootDialog.GetStringFromPropertyBag(new DialogPropertyPath("prop", "ConditionTagSet"), null);
				mLocalFile.LoadRootContents(mLastSet);
				mTable.Inner.Load(this, UndefinedTags);
			}
			// Quick-help text for the Advanced radio: sample expressions and tips, with wording
			// that depends on Branding.Name.
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(S.Get(42, "Samples:"));
			if (Branding.Name == Brand.Json)
			{
				sb.AppendLine("Movie.Beginner and Movie.Advanced");
				sb.AppendLine("Movie.Beginner and not (Movie.Advanced or Movie.PDF)");
			}
			else
			{
				sb.AppendLine("Primary.Online and Primary.AllPrint");
				sb.AppendLine("Primary.Online and not (Primary.AllPrint or Primary.PDF)");
			}
			sb.AppendLine();
			sb.AppendLine(S.Get(43, "Tips:"));
			if (Branding.Name == Brand.Json)
			{
				sb.AppendLine("Double-click tags from the Tags section above to add them to the advanced expression.");
			}
			else
			{
				sb.AppendLine(S.Get(56, "Double-click tags from the basic section above to add them to the advanced expression."));
			}
			sb.AppendLine(S.Get(44, "Click the yellow warning to highlight the error in the advanced expression."));
			sb.AppendLine();
			sb.AppendLine(S.Get(45, "For more details and examples, click the help icon to the right."));

			QuickHelpFlatButton qb = CreateQuickHelpButton(mAdvanced, AnchorStyles.Right);
			qb.HelpText = sb.ToString();
			qb.HelpSystemCSHID = "CSH:Basic_Versus_Advanced_Conditions";

			StringBuilder sb2 = new StringBuilder();
            sb2.Append(S.Get(78, "If an action is not set on a condition, its behavior may vary (i.e., it might be included or excluded). This depends on whether or how you have set other conditions. Gray text in the Action column of the grid tells you how a particular condition will behave, even if you have not assigned an action to it. Click the following icon for more information."));

			qb = CreateQuickHelpButton(this.notSetButton, AnchorStyles.Right, this);
			qb.HelpText = sb2.ToString();
			qb.HelpSystemCSHID = "CSH:Associate_Conditions_Targets";

			// The target combo gets a "$default$" entry shown as "(none)" first, then one entry
			// per target expression, and starts on "$default$".
			if (TargetExpressions != null)
			{
				mTargetExpressions.Left = mTargetExpressionsLabel.Right + 6;
				AddList(mTargetExpressions, "$default$", S.Get(57, "(none)"));
				foreach (KeyValuePair<string, string> kvp in TargetExpressions)
				{
					AddList(mTargetExpressions, kvp.Value, kvp.Key);
				}
				SetControl(mTargetExpressions, "$default$");
			}

			mediumButton.Visible = ShowResponsiveUI;

			// AllowEditSet decides the initial visibility; OnUpdateUI can still hide the button
			// but never shows it again.
			mEdit.Visible = mAllowEditSet;
			OnUpdateUI(null);
		}

        /// <summary>
        /// Acts only in advanced mode, on the Tag column of a real row (RowIndex -1 is the header)
        /// whose Tag is set; the escaped tag text is pasted at the caret, replacing any selected
        /// text in the advanced box.
        /// </summary>
        private void Inner_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (mAdvanced.Checked && e.ColumnIndex == mTable.Inner.Columns["Tag"].Index && e.RowIndex >= 0 && mTable.Inner.Rows[e.RowIndex].Tag != null)
            {
                string tag = mTable.Inner.Rows[e.RowIndex].Tag.ToString();
                tag = Token.Escape(tag);
                mAdvancedExpression.Select();
                mAdvancedExpression.Paste(tag);
            }
        }

		/// <summary>
		/// Refreshes the Action group, drops the expression kept for Reload, mirrors the grid's
		/// expression into the read-only basic text box and raises ExpressionChanged; exceptions
		/// from the last two steps are swallowed.
		/// </summary>
		private void mTable_ValueChanged(object sender, EventArgs e)
		{
			UpdateActionBox();

			mSavedExpression = null;
			string expr = mTable.Inner.GetExpression();
			try
			{
				SetControl(mBasicExpression, expr);
				OnExpressionChanged();
			}
			catch
			{}
		}

		/// <summary>
		/// Reloads the local file only when the tag-set name in the property bag differs from
		/// mLastSet, then rebuilds the set list, reselects the set saved in the registry or else
		/// the first row, filters to the saved tag, focuses the grid and applies the initial
		/// expression.
		/// </summary>
		protected override void OnDialogVisible(EventArgs e)
		{
			base.OnDialogVisible(e);
            
			if (mEnableLocalFile && !PreviewMode)
			{
				// Did we change sets?
				string localSet = RootDialog.GetStringFromPropertyBag(new DialogPropertyPath("prop", "ConditionTagSet"), null);
				if (localSet != mLastSet)
				{
					// Yes
					mLastSet = localSet;
					mLocalFile.LoadRootContents(mLastSet);
					// On this reload the table gets null instead of UndefinedTags.
					mTable.Inner.Load(this, null);
				}
			}

			LoadSets();

			mSets.ClearSelection();

			if (mDefaultConditionTagSet != null)
			{
                SetControl(mSets, mDefaultConditionTagSet);
			}

			if (mSets.SelectedCells.Count == 0)
				SelectItemAt(mSets, 0);

			LoadSet(mDefaultConditionTag);

			SafeFocus(mTable.Inner);
			// The initial expression is skipped while the editor's macro controller is executing a
			// command.
			if (mInitialExpression != null && TELTATRO.AppKit.Application.Shared.PrimaryMdiEditor.MacroController.ExecutingCommand == null)
				SetControl(mTable, mInitialExpression);
		}

		/// <summary>
		/// Reacts to changes of files with the flcts extension or under the provider's tag-set
		/// folder; Reload rebuilds the view, and clearing mProjectConditions makes the next read
		/// query the provider again.
		/// </summary>
		public override void OnFileSystemChangedOutside(FileSystemEventArgs e)
		{
			Url url = null;
			FullFileSystemEventArgs fullArgs = e as FullFileSystemEventArgs;
			if (fullArgs != null)
				url = fullArgs.Source;
			else
				url = new Url(e.FullPath);
			if (url.HasExtensionIn("flcts") || (Provider.ConditionTagSetFolder != null && Provider.ConditionTagSetFolder.IsPrefixOf(url)))
			{
				Reload();
				mProjectConditions = null;
			}
		}

		/// <summary>
		/// Edit opens the selected set through FileOpenThisFileCommand; Copy from Basic switches to
		/// advanced mode and copies the basic text; the warning icon or text selects the error span
		/// when one is known, otherwise the click falls through to the base.
		/// </summary>
		protected override bool OnControlClicked (Control c)
		{
			if (c == mEdit)
			{
				var cmd = new FileOpenThisFileCommand();
				cmd.DefaultArgument = GetControl(mSets);
				CommandRouter.TryInvoke(FindCallerEditor(), this, cmd);
				return true;

			}
			if (c == mCopyFromBasic)
			{
				mAdvanced.Checked = true;
				mAdvancedExpression.Text = mBasicExpression.Text;
				UpdateUI();
				mAdvancedExpression.Select();
				return true;
			}
			if (c == mWarning || c == mWarningText)
			{
				if (mWarningIndex > -1)
				{
					mAdvanced.Checked = true;
					mAdvancedExpression.Select();
					mAdvancedExpression.Select(mWarningIndex, mWarningLength);
					return true;
				}
			}
			if (c == mBasic || c == mAdvanced)
			{
				// Mode clicks call RunOperation on mTable only while both InSetControl counters,
				// this page's and the root dialog's, are zero.
				if (InSetControl == 0 && RootDialog.InSetControl == 0)
                    RunOperation(mTable);
			}
			return base.OnControlClicked(c);
		}
        
		/// <summary>
		/// A new set refilters the grid with no default tag; a target choice writes its expression
		/// into mTable through SetControl1, which picks basic or advanced mode.
		/// </summary>
		protected override void OnSelectedIndexChanged(Control c)
		{
            if (c == mSets)
            {
                LoadSet(null);
                return;
            }
            else if (c == mTargetExpressions)
            {
                string expr = GetControlString(mTargetExpressions);
                SetControl(mTable, expr);
                return;
            }

            base.OnSelectedIndexChanged (c);
		}

		/// <summary>
		/// Edit stays visible only with an explicitly set provider and a brand other than the one
		/// checked, and is enabled only when the selected set is a URL; text boxes, warning, device
		/// boxes, the Action group and the Action column all follow the current mode.
		/// </summary>
		protected override void OnUpdateUI(Control c)
		{
			if (mEdit.Visible)
				mEdit.Visible = mProvider != null && Branding.Name != Brand.Json;
			mEdit.Enabled = GetControl(mSets) is IUrl;
			mBasicExpression.Visible = mBasic.Checked;
			mAdvancedExpression.Visible = mAdvanced.Checked;
			mCopyFromBasic.Visible = mAdvanced.Checked;
			mCopyFromBasic.Enabled = !string.IsNullOrEmpty(mBasicExpression.Text);

			mWarning.Visible = mAdvanced.Checked && !string.IsNullOrEmpty(mWarningText.Text);
			mWarningText.Visible = mWarning.Visible;
			webCheckBox.Visible = ShowResponsiveUI;
            tabletCheckBox.Visible = ShowResponsiveUI;
            mobileCheckBox.Visible = ShowResponsiveUI;

            bool active = ShowResponsiveUI && mediumButton.Checked;
            webCheckBox.Enabled = active;
            tabletCheckBox.Enabled = active;
            mobileCheckBox.Enabled = active;

            // The Action group works only in basic mode with at least one selected row.
            ActionBox.Enabled = mTable.Inner.SelectedRows.Count > 0 && mBasic.Checked;



            mTable.Inner.Columns["Action"].Visible = !mAdvanced.Checked;

            base.OnUpdateUI (c);
		}

		#endregion
















		#region Not-So-Overridden API
		/// <summary>
		/// Rows, in order added: each provider tag set shown relative to the set folder (skipped in
		/// preview mode), the local file name when it has tags, a show-all row, and the
		/// "$undefined$" row when any undefined tags exist; the grid is then sorted ascending on
		/// its first column.
		/// </summary>
		protected void LoadSets()
		{
			ClearList(mSets);
			if (!PreviewMode)
			{
				foreach (Url url in Provider.CollectConditionTagSets())
				{
                    AddList(mSets, url, url.ToRelativeFileName(Provider.ConditionTagSetFolder));
				}
			}
			if (mLocalFile.ConditionTags.Count > 0)
                AddList(mSets, mLocalFile.Name);

            AddList(mSets, S.Get(38, "(show all tags)"));
			// Reading UndefinedTags here may build it for the first time.
			if (UndefinedTags.Count > 0)
				AddList(mSets, "$undefined$", S.Get(53, "(undefined tags)"));

			mSets.Sort(mSets.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Resets the Action group to Not Set, then filters the grid by the selected set value: a
        /// URL by its relative name, "$undefined$", "Movie" or "Project" by that text, and any
        /// other value (such as the show-all row) with a null filter; defaultTag goes to Filter
        /// unchanged.
        /// </summary>
        protected void LoadSet(string defaultTag)
        {
            SetControl(notSetButton, true);
            SetControl(includeButton, false);
            SetControl(excludeButton, false);
            SetControl(mediumButton, false);
            SetControl(webCheckBox, false);
            SetControl(tabletCheckBox, false);
            SetControl(mobileCheckBox, false);
			object o = GetControl(mSets);
			if (o is IUrl)
            {
				IUrl url = (IUrl)o;
                mTable.Inner.Filter(url.ToRelativeFileName(Provider.ConditionTagSetFolder), defaultTag);
            }
            else if (o as string == "$undefined$")
            {
                mTable.Inner.Filter("$undefined$", defaultTag);
            }
			else if (o as string == "Movie" || o as string == "Project")
			{
                mTable.Inner.Filter(o.ToString(), defaultTag);
			}
			else
            {
                mTable.Inner.Filter(null, defaultTag);
            }

        }

		/// <summary>
		/// The Options group is shown only when the first argument is true; in non-modal use its
		/// stored "visible" property is also updated when it differs. Modal use removes the maximum
		/// size and hides Edit, non-modal use hides OK and Cancel, and target controls are hidden
		/// when TargetExpressions is null, so set that first.
		/// </summary>
		public void ConfigureForTarget(bool frameMaker, bool modal)
		{
			SuspendLayout();
			if (!frameMaker)
			{
				mOptions.Visible = false;
				if (!modal && GetControlPropertyBool(mOptions, "visible", true))
                    SetControlProperty(mOptions, "visible", false);
            }
			else
			{
				mOptions.Visible = true;
				if (!modal && !GetControlPropertyBool(mOptions, "visible", true))
                    SetControlProperty(mOptions, "visible", true);

            }

			if (modal)
				this.MaximumSize = new Size(0, 0);
			else
			{
				mOK.Visible = false;
				mCancel.Visible = false;
            }

			if (modal)
				mEdit.Visible = false;

			if (TargetExpressions == null)
			{
                mTargetExpressionsLabel.Visible = false;
				mTargetExpressions.Visible = false;
			}

			ResumeLayout();

		}


		/// <summary>
		/// Every edit of the advanced text is validated; empty text clears the warning instead of
		/// being validated.
		/// </summary>
		protected override void OnTextChanged(Control c)
		{
			if (c == mAdvancedExpression)
			{
				if (!string.IsNullOrEmpty(mAdvancedExpression.Text))
					ShowWarning();
				else
				{
					mWarning.Visible = false;
					mWarningText.Visible = false;
					mWarningText.Text = "";
				}
				OnExpressionChanged();
			}
			base.OnTextChanged(c);
		}

		/// <summary>
		/// Validates the advanced text against ProjectConditions; a LogEntryException supplies
		/// message and character span, another exception only its message, and without a span
		/// mWarningIndex stays -1 so clicking the warning selects nothing.
		/// </summary>
		private void ShowWarning()
		{
			mWarningIndex = -1;
			Exception e;
			if (!ConditionApplyer.ValidateExpression(mAdvancedExpression.Text, ProjectConditions, out e))
			{
				mWarning.Visible = true;
				mWarningText.Visible = true;
				string msg = "";
				LogEntryException le = e as LogEntryException;
				if (le != null && le.LogEntry != null)
				{
					msg = le.LogEntry.Message;
					mWarningIndex = le.LogEntry.CharIndex;
					mWarningLength = le.LogEntry.CharLength;
				}
				else if (e != null)
				{
					msg = e.Message;
				}
				mWarningText.Text = msg;
			}
			else
			{
				mWarning.Visible = false;
				mWarningText.Visible = false;
				mWarningText.Text = "";
			}
		}

		/// <summary>
		/// In advanced mode mTable's value is the advanced text, with empty text reported as null.
		/// </summary>
		public override object GetControl1(Control c)
		{
			if (c == mTable && mAdvanced.Checked)
			{
				if (string.IsNullOrEmpty(mAdvancedExpression.Text))
					return null;
				return mAdvancedExpression.Text;
			}
			return base.GetControl1(c);
		}

		/// <summary>
		/// For mTable a null value becomes "". If ConditionApplyer cannot parse it, or advanced
		/// mode is already on, or the include or exclude expression reports IsAdvanced, the trimmed
		/// text goes to the advanced box; otherwise basic mode is selected and the original,
		/// untrimmed value goes to the base. Example: "  A  " that parses and is not advanced
		/// reaches the grid with its spaces.
		/// </summary>
		public override void SetControl1(Control c, object val)
		{
			if (c == mTable)
			{
				string text = (val as string) ?? "";
				ConditionApplyer applyer = null;
				try
				{
					applyer = new ConditionApplyer(text, null, null, null, null);
				}
				catch
				{}
				text = text.Trim();
				if (applyer == null)
				{
					mAdvanced.Checked = true;
					SetControl(mAdvancedExpression, text);
				}
				else if (mAdvanced.Checked || (applyer.IncludeExpression != null && applyer.IncludeExpression.IsAdvanced) || (applyer.ExcludeExpression != null && applyer.ExcludeExpression.IsAdvanced))
				{
					mAdvanced.Checked = true;
					SetControl(mAdvancedExpression, text);
				}
				else
				{
					if (!mAdvanced.Checked)
						mBasic.Checked = true;
					base.SetControl1(c, val);
				}
			}
			else if (c == mAdvancedExpression)
			{
				// Setting the advanced text programmatically validates it right away.
				base.SetControl1(c, val);
				ShowWarning();
			}
			else
				base.SetControl1(c, val);
		}

		/// <summary>
		/// Leaving the advanced box calls RunOperation on mTable.
		/// </summary>
		protected override void OnTextEditingEnded(Control c)
		{
			if (c == mAdvancedExpression)
                RunOperation(mTable);
			base.OnTextEditingEnded(c);
		}

		/// <summary>
		/// Prompts once per page instance when the mode not chosen still holds data that will be
		/// dropped: advanced mode with a non-empty mTable value, or basic mode with advanced text.
		/// Both prompts share the "ConditionalExpressionLost" key, and Cancel stops validation.
		/// </summary>
		protected override void OnValidateInput(System.ComponentModel.CancelEventArgs e)
		{
			if (!mModeWarningShown)
			{
				string text = mTable.Value as string;
				if (mAdvanced.Checked && !string.IsNullOrEmpty(text))
				{
					mModeWarningShown = true;

					if (ShowOnceDialog.RunOKCancelDialog(this, S.Get(46, "The conditional expression editor is in advanced mode and data from the basic expression will be lost."), "ConditionalExpressionLost", DialogResult.OK) == DialogResult.Cancel)
					{
						e.Cancel = true;
						return;
					}
				}
				else if (mBasic.Checked && !string.IsNullOrEmpty(mAdvancedExpression.Text))
				{
					mModeWarningShown = true;


					if (ShowOnceDialog.RunOKCancelDialog(this, S.Get(54, "The conditional expression editor is in basic mode and data from the advanced expression will be lost."), "ConditionalExpressionLost", DialogResult.OK) == DialogResult.Cancel)
					{
						e.Cancel = true;
						return;
					}
				}
			}
			base.OnValidateInput(e);

		}

		/// <summary>
		/// Text of the first cell in the selected set row, or null when nothing is selected or that
		/// cell is empty.
		/// </summary>
		protected string GetSelectedSetName()
		{
			if (mSets.SelectedRows.Count == 0 || mSets.SelectedRows[0].Cells[0].Value == null)
				return null;
			return mSets.SelectedRows[0].Cells[0].Value.ToString();

		}

		protected string GetSelectedTagName()
		{
			if (mTable.Inner.SelectedCells.Count == 0)
				return null;
			// Reads the second cell (index 1) of the row that owns the first selected cell.
			return mTable.Inner.SelectedCells[0].OwningRow.Cells[1].Value.ToString();
		}

		/// <summary>
		/// The set and tag stored here under two registry keys are read back by LoadSettings and
		/// reselected in OnDialogVisible.
		/// </summary>
		protected override void SaveSettings()
		{
            Registry.Set("SelectedConditionTagSet", GetSelectedSetName());
            Registry.Set("SelectedConditionTag", GetSelectedTagName());
			base.SaveSettings();
		}
		protected override void LoadSettings()
		{
			mDefaultConditionTagSet = Registry.GetString("SelectedConditionTagSet", null);
			mDefaultConditionTag = Registry.GetString("SelectedConditionTag", null);
			base.LoadSettings();
		}


		/// <summary>
		/// In basic mode nothing is focused here.
		/// </summary>
		public override void SelectPrimary()
		{
			if (mAdvanced.Checked)
				mAdvancedExpression.Select();
		}

        private void UpdateActionBox (bool selectionChanged = false)
        {
            if (mTable.Inner.SelectedRows.Count > 1 & selectionChanged)
            {
                SetControl(webCheckBox, false);
                SetControl(tabletCheckBox, false);
                SetControl(mobileCheckBox, false);

                webCheckBox.Enabled = false;
                tabletCheckBox.Enabled = false;
                mobileCheckBox.Enabled = false;

                SetControl(includeButton, false);
                SetControl(excludeButton, false);
                SetControl(mediumButton, false);
            }
            else if (mTable.Inner.SelectedRows.Count > 0 && mBasic.Checked)
            {
                includeButton.Enabled = true;
                excludeButton.Enabled = true;
                mediumButton.Enabled = true;
                DataGridViewRow selected = mTable.Inner.SelectedRows[0];
                TELTATRO.CoreKit.StringList tagActions = mTable.Inner.GetTagActions(selected);
                if (tagActions != null && tagActions.Count > 0)
                {
                    SetControl(webCheckBox, tagActions.Contains("@media web"));
                    SetControl(tabletCheckBox, tagActions.Contains("@media tablet"));
                    SetControl(mobileCheckBox, tagActions.Contains("@media mobile"));
                    SetControl(mediumButton, webCheckBox.Checked || tabletCheckBox.Checked || mobileCheckBox.Checked);
                }
                else
                {
                    SetControl(webCheckBox, false);
                    SetControl(tabletCheckBox, false);
                    SetControl(mobileCheckBox, false);
                    SetControl(includeButton, false);
                    SetControl(excludeButton, false);
                    SetControl(mediumButton, false);
                    SetControl(notSetButton, true);
                }
                // A row with a null Tag returns here, skipping the include and exclude checks and
                // UpdateUI.
                if (selected.Tag == null)
                    return;
                if (tagActions != null && tagActions.Count > 0)
                {
                    if (tagActions.Contains("include"))
                    {
                        SetControl(includeButton, true);
                    }
                    else if (tagActions.Contains("exclude"))
                    {
                        SetControl(excludeButton, true);
                    }
                }
            }
            UpdateUI();
        }

        protected override void OnValueChanged(Control c)
        {
            string tag = null;
            if (c == webCheckBox)
            {
                tag = "@media web";
            }
            else if (c == tabletCheckBox)
            {
                tag = "@media tablet";
            }
            else if (c == mobileCheckBox)
            {
                tag = "@media mobile";
            }
            else if (c == ActionBox)
            {
                if (includeButton.Checked)
                {
                    var actions = new StringList();
                    actions.Add("include");
                    mTable.Inner.SetTagActions(mTable.Inner.SelectedRows, actions);
                }
                if (excludeButton.Checked)
                {
                    var actions = new StringList();
                    actions.Add("exclude");
                    mTable.Inner.SetTagActions(mTable.Inner.SelectedRows, actions);
                }
                if (notSetButton.Checked)
                {
                    var actions = new StringList();
                    actions.Add("(include)");
                    mTable.Inner.SetTagActions(mTable.Inner.SelectedRows, actions);
                }
            }

            if (tag != null && mTable.Inner.SelectedRows.Count > 0)
            {
                var actions = new StringList();
                if (webCheckBox.Checked)
                {
                    actions.Add("@media web");
                }
                if (tabletCheckBox.Checked)
                {
                    actions.Add("@media tablet");
                }
                if (mobileCheckBox.Checked)
                {
                    actions.Add("@media mobile");
                }
                mTable.Inner.SetTagActions(mTable.Inner.SelectedRows, actions);
            }
            
            base.OnValueChanged(c);
        }
		#endregion


		#region IConditionTagProvider Members

		/// <summary>
		/// True only when the page has neither a local file nor foreign files.
		/// </summary>
		public bool GetTagsFromExpression
		{
			get { return !mEnableLocalFile && mForeignFiles.Count == 0; }
		}

		/// <summary>
		/// Cached tag list and the expression it was built from; a different expression rebuilds
		/// it.
		/// </summary>
		StringList mTagsFromExpression = null;
		string mLastExpression = null;
		/// <summary>
		/// Reads the ConditionTagExpression attribute (default ""), splits it into include, exclude
		/// and three media parts, parses each with Node.Parse and collects every referenced tag
		/// once.
		/// </summary>
		public StringList TagsFromExpression
		{
			get
			{
				string expr = GetStringFromPropertyBag(new DialogPropertyPath("attribute", "ConditionTagExpression"), "");
				if (mTagsFromExpression == null || expr != mLastExpression)
				{
					mLastExpression = expr;
					string inc, exc;
					string web, tablet, mobile;
					ConditionApplyer.GetExpressions(mLastExpression, out inc, out exc, out web, out tablet, out mobile);
					mTagsFromExpression = new StringList();
					AddConditionTags(Node.Parse(inc), mTagsFromExpression);
					AddConditionTags(Node.Parse(exc), mTagsFromExpression);
					AddConditionTags(Node.Parse(web), mTagsFromExpression);
					AddConditionTags(Node.Parse(tablet), mTagsFromExpression);
					AddConditionTags(Node.Parse(mobile), mTagsFromExpression);
				}
				return mTagsFromExpression;
			}
		}

		/// <summary>
		/// In expression mode this returns the cached TagsFromExpression list itself, shared with
		/// every caller; otherwise it unions the long names of the local file and then each foreign
		/// file, skipping duplicates.
		/// </summary>
		public StringList GetConditionTags()
		{
			StringList result = new StringList();
			if (GetTagsFromExpression)
				return TagsFromExpression;
			if (mEnableLocalFile)
				result.AddUnique(mLocalFile.CollectLongNames());
            foreach (ConditionTagSetFile set in mForeignFiles)
                result.AddUnique(set.CollectLongNames());
			return result;
		}

		/// <summary>
		/// Expression mode and long names without a second part give white. The first part is
		/// matched against foreign file names and the first match looks up the second part; the
		/// local file is asked only when no foreign file matched. ParseColor gets White as its
		/// fallback.
		/// </summary>
		public Color GetConditionTagBackgroundColor(string longname)
		{
			if (GetTagsFromExpression)
				return Color.White;
			string value = null;
			string def = "White";
			string name = null, setName = null;

			ConditionTagSetFile.SplitLongConditionTag(longname, ref name, ref setName);
			if (setName == null)
				value = def;
			else
			{
				// search each tag set for our condition tag
				foreach (ConditionTagSetFile set in mForeignFiles)
				{
					if (name == set.Name)
					{
						value = set.LookupBackgroundColor(setName, def);
						break;
					}
				}
				if (mEnableLocalFile && value == null)
					value = mLocalFile.LookupBackgroundColor(setName, def);
			}


			return ParseColor(value, Color.White);
		}
		/// <summary>
		/// Every tag reports false as its default state.
		/// </summary>
		public bool GetConditionTagDefaultState(string longname)
		{
			return false;
		}

        /// <summary>
        /// Recursive walk: a tag reference adds its token text once and a binary operator visits
        /// both operands; any other node type, and null, adds nothing and is not descended into.
        /// </summary>
        protected void AddConditionTags(Node source, StringList destination)
        {
            TagReferenceNode trn = source as TagReferenceNode;
            if (trn != null)
            {
                destination.AddUnique(trn.Token.Text);
                return;
            }
            BinaryOperatorNode bon = source as BinaryOperatorNode;
            if (bon != null)
            {
                AddConditionTags(bon.Operand1, destination);
                AddConditionTags(bon.Operand2, destination);
            }
        }
		/// <summary>
		/// With no folder, OnFileSystemChangedOutside reacts only to the file extension while the
		/// page is the provider.
		/// </summary>
		public IUrl ConditionTagSetFolder
		{
			get { return null; }
		}
        /// <summary>
        /// One Url per named foreign file; the local file is not listed here because LoadSets adds
        /// it as its own row.
        /// </summary>
        public UrlList CollectConditionTagSets()
        {
            var result = new UrlList();
            foreach (var set in mForeignFiles)
            {
                if (set.Name != null)
                    result.Add(new Url(set.Name));
            }
            return result;
        }
		#endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox mOptions;
		private System.Windows.Forms.CheckBox sync_attribute_PreserveConditionTags;
		private TELTATRO.AppKit.CustomDataGridView mSets;
		protected ConditionTagTableWrapper mTable;
		private System.Windows.Forms.Button mEdit;
		private System.Windows.Forms.TextBox mBasicExpression;
		private System.Windows.Forms.Button mCopyFromBasic;
		private System.Windows.Forms.Label mWarningText;
		private System.Windows.Forms.PictureBox mWarning;
		private System.Windows.Forms.RadioButton mBasic;
		private System.Windows.Forms.RadioButton mAdvanced;
		private System.Windows.Forms.TextBox mAdvancedExpression;
		private System.Windows.Forms.Label mTargetExpressionsLabel;
		private System.Windows.Forms.ComboBox mTargetExpressions;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button mCancel;
		private System.Windows.Forms.Button mOK;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.GroupBox ActionBox;
		private System.Windows.Forms.CheckBox mobileCheckBox;
		private System.Windows.Forms.CheckBox tabletCheckBox;
		private System.Windows.Forms.CheckBox webCheckBox;
		private System.Windows.Forms.RadioButton mediumButton;
		private System.Windows.Forms.RadioButton excludeButton;
		private System.Windows.Forms.RadioButton includeButton;
		private System.Windows.Forms.RadioButton notSetButton;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Disposes the designer component container before the base dialog.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: the set grid and tag grid with the Action group in a split container,
		/// then the mode radios and target combo, the overlapping basic and advanced text boxes,
		/// the warning row and the Options group, with OK and Cancel outside the layout table;
		/// basic mode starts checked and the advanced box hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
			this.mSets = new TELTATRO.AppKit.CustomDataGridView();
			this.mEdit = new System.Windows.Forms.Button();
			this.mOptions = new System.Windows.Forms.GroupBox();
			this.sync_attribute_PreserveConditionTags = new System.Windows.Forms.CheckBox();
			this.mBasicExpression = new System.Windows.Forms.TextBox();
			this.mCopyFromBasic = new System.Windows.Forms.Button();
			this.mWarningText = new System.Windows.Forms.Label();
			this.mWarning = new System.Windows.Forms.PictureBox();
			this.mBasic = new System.Windows.Forms.RadioButton();
			this.mAdvanced = new System.Windows.Forms.RadioButton();
			this.mAdvancedExpression = new System.Windows.Forms.TextBox();
			this.mTargetExpressionsLabel = new System.Windows.Forms.Label();
			this.mTargetExpressions = new System.Windows.Forms.ComboBox();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.ActionBox = new System.Windows.Forms.GroupBox();
			this.mediumButton = new System.Windows.Forms.RadioButton();
			this.excludeButton = new System.Windows.Forms.RadioButton();
			this.includeButton = new System.Windows.Forms.RadioButton();
			this.notSetButton = new System.Windows.Forms.RadioButton();
			this.mobileCheckBox = new System.Windows.Forms.CheckBox();
			this.tabletCheckBox = new System.Windows.Forms.CheckBox();
			this.webCheckBox = new System.Windows.Forms.CheckBox();
			this.mTable = new ConditionTagTableWrapper();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.mCancel = new System.Windows.Forms.Button();
			this.mOK = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.mSets)).BeginInit();
			this.mOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mWarning)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.ActionBox.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mSets
			// 
			this.mSets.AllowUserToAddRows = false;
			this.mSets.AllowUserToResizeRows = false;
			this.mSets.AutoCommitCheckBoxes = false;
			this.mSets.AutoPatchHeaderCellsWithNonBreakingSpaces = true;
			this.mSets.AutoSaveSettings = true;
			this.mSets.AutoSelectOnRightClick = true;
			this.mSets.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.mSets.BackgroundColor = System.Drawing.SystemColors.Window;
			this.mSets.BorderColor = System.Drawing.Color.DarkGray;
			this.mSets.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.mSets.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.mSets.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F);
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(1);
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.mSets.DefaultCellStyle = dataGridViewCellStyle2;
			this.mSets.DisplayRowIndeces = false;
			this.mSets.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mSets.HandleClipboardCommands = true;
			this.mSets.InLoadValue = 0;
			this.mSets.KeySearchColumnIndex = 0;
			this.mSets.Language = null;
			this.mSets.ListValueColumn = null;
			this.mSets.Location = new System.Drawing.Point(0, 0);
			this.mSets.MultiSelect = false;
			this.mSets.Name = "mSets";
			this.mSets.RemoveRowsOnDelete = false;
			this.mSets.RemoveSelectedRowsOnDelete = false;
			this.mSets.RowHeadersVisible = false;
			this.mSets.RowHeadersWidth = 4;
			this.mSets.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			stringFormat1.Alignment = System.Drawing.StringAlignment.Far;
			stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
			this.mSets.RowIndexFormat = stringFormat1;
			this.mSets.RowIndexFormatRightMargin = 5;
			this.mSets.SaveColumnOrder = true;
			this.mSets.SaveUniqueColumnOrder = true;
			this.mSets.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.mSets.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.mSets.ShowColumnHeaderContextMenu = false;
			this.mSets.Size = new System.Drawing.Size(195, 323);
			this.mSets.SupportsFind = false;
			this.mSets.SupportsReplace = false;
			this.mSets.SyncXml = false;
			this.mSets.SyncXmlChild = "Node";
			this.mSets.SyncXmlFromChildValues = false;
			this.mSets.SyncXmlRoot = "Root";
			this.mSets.TabIndex = 0;
			this.mSets.UpdateSelectedCheckBoxesInBulk = false;
			this.mSets.WithinInit = false;
			// 
			// mEdit
			// 
			this.mEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mEdit.Location = new System.Drawing.Point(18, 347);
			this.mEdit.Name = "mEdit";
			this.mEdit.Size = new System.Drawing.Size(130, 22);
			this.mEdit.TabIndex = 2;
			this.mEdit.Text = "Edit Set";
			// 
			// mOptions
			// 
			this.mOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.mOptions.Controls.Add(this.sync_attribute_PreserveConditionTags);
			this.mOptions.Location = new System.Drawing.Point(15, 542);
			this.mOptions.Margin = new System.Windows.Forms.Padding(0);
			this.mOptions.Name = "mOptions";
			this.mOptions.Size = new System.Drawing.Size(931, 65);
			this.mOptions.TabIndex = 5;
			this.mOptions.TabStop = false;
			this.mOptions.Text = "Options";
			// 
			// sync_attribute_PreserveConditionTags
			// 
			this.sync_attribute_PreserveConditionTags.Location = new System.Drawing.Point(14, 19);
			this.sync_attribute_PreserveConditionTags.Name = "sync_attribute_PreserveConditionTags";
			this.sync_attribute_PreserveConditionTags.Size = new System.Drawing.Size(492, 38);
			this.sync_attribute_PreserveConditionTags.TabIndex = 8;
			this.sync_attribute_PreserveConditionTags.Text = "Preserve Condition Tags when Generating FrameMaker Documents";
			this.sync_attribute_PreserveConditionTags.UseVisualStyleBackColor = true;
			// 
			// mBasicExpression
			// 
			this.mBasicExpression.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mBasicExpression.Location = new System.Drawing.Point(0, 0);
			this.mBasicExpression.Multiline = true;
			this.mBasicExpression.Name = "mBasicExpression";
			this.mBasicExpression.ReadOnly = true;
			this.mBasicExpression.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.mBasicExpression.Size = new System.Drawing.Size(925, 83);
			this.mBasicExpression.TabIndex = 1;
			// 
			// mCopyFromBasic
			// 
			this.mCopyFromBasic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.mCopyFromBasic.AutoSize = true;
			this.mCopyFromBasic.Location = new System.Drawing.Point(743, 3);
			this.mCopyFromBasic.Name = "mCopyFromBasic";
			this.mCopyFromBasic.Size = new System.Drawing.Size(179, 24);
			this.mCopyFromBasic.TabIndex = 7;
			this.mCopyFromBasic.Text = "Copy from Basic";
			// 
			// mWarningText
			// 
			this.mWarningText.AutoEllipsis = true;
			this.mWarningText.AutoSize = true;
			this.mWarningText.Dock = System.Windows.Forms.DockStyle.Left;
			this.mWarningText.Location = new System.Drawing.Point(25, 3);
			this.mWarningText.Margin = new System.Windows.Forms.Padding(3);
			this.mWarningText.Name = "mWarningText";
			this.mWarningText.Size = new System.Drawing.Size(0, 24);
			this.mWarningText.TabIndex = 0;
			this.mWarningText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// mWarning
			// 
			this.mWarning.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.mWarning.Location = new System.Drawing.Point(3, 7);
			this.mWarning.Name = "mWarning";
			this.mWarning.Size = new System.Drawing.Size(16, 16);
			this.mWarning.TabIndex = 19;
			this.mWarning.TabStop = false;
			this.mWarning.Visible = false;
			// 
			// mBasic
			// 
			this.mBasic.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.mBasic.AutoSize = true;
			this.mBasic.Checked = true;
			this.mBasic.Location = new System.Drawing.Point(3, 5);
			this.mBasic.Name = "mBasic";
			this.mBasic.Size = new System.Drawing.Size(96, 29);
			this.mBasic.TabIndex = 3;
			this.mBasic.TabStop = true;
			this.mBasic.Text = "Basic";
			this.mBasic.UseVisualStyleBackColor = true;
			// 
			// mAdvanced
			// 
			this.mAdvanced.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.mAdvanced.AutoSize = true;
			this.mAdvanced.Location = new System.Drawing.Point(105, 5);
			this.mAdvanced.Name = "mAdvanced";
			this.mAdvanced.Size = new System.Drawing.Size(139, 29);
			this.mAdvanced.TabIndex = 4;
			this.mAdvanced.Text = "Advanced";
			this.mAdvanced.UseVisualStyleBackColor = true;
			// 
			// mAdvancedExpression
			// 
			this.mAdvancedExpression.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mAdvancedExpression.Location = new System.Drawing.Point(0, 0);
			this.mAdvancedExpression.Multiline = true;
			this.mAdvancedExpression.Name = "mAdvancedExpression";
			this.mAdvancedExpression.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.mAdvancedExpression.Size = new System.Drawing.Size(925, 83);
			this.mAdvancedExpression.TabIndex = 6;
			this.mAdvancedExpression.Visible = false;
			// 
			// mTargetExpressionsLabel
			// 
			this.mTargetExpressionsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.mTargetExpressionsLabel.AutoSize = true;
			this.mTargetExpressionsLabel.Location = new System.Drawing.Point(250, 7);
			this.mTargetExpressionsLabel.Name = "mTargetExpressionsLabel";
			this.mTargetExpressionsLabel.Size = new System.Drawing.Size(204, 25);
			this.mTargetExpressionsLabel.TabIndex = 2;
			this.mTargetExpressionsLabel.Text = "Target Expressions:";
			// 
			// mTargetExpressions
			// 
			this.mTargetExpressions.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.mTargetExpressions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mTargetExpressions.FormattingEnabled = true;
			this.mTargetExpressions.Location = new System.Drawing.Point(460, 3);
			this.mTargetExpressions.Name = "mTargetExpressions";
			this.mTargetExpressions.Size = new System.Drawing.Size(184, 33);
			this.mTargetExpressions.TabIndex = 5;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(18, 18);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.mSets);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.ActionBox);
			this.splitContainer1.Panel2.Controls.Add(this.mTable);
			this.splitContainer1.Panel2.Margin = new System.Windows.Forms.Padding(3);
			this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(0, 0, 140, 0);
			this.splitContainer1.Size = new System.Drawing.Size(925, 323);
			this.splitContainer1.SplitterDistance = 195;
			this.splitContainer1.SplitterWidth = 8;
			this.splitContainer1.TabIndex = 29;
			// 
			// ActionBox
			// 
			this.ActionBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ActionBox.Controls.Add(this.mediumButton);
			this.ActionBox.Controls.Add(this.excludeButton);
			this.ActionBox.Controls.Add(this.includeButton);
			this.ActionBox.Controls.Add(this.notSetButton);
			this.ActionBox.Controls.Add(this.mobileCheckBox);
			this.ActionBox.Controls.Add(this.tabletCheckBox);
			this.ActionBox.Controls.Add(this.webCheckBox);
			this.ActionBox.Location = new System.Drawing.Point(538, 0);
			this.ActionBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.ActionBox.MinimumSize = new System.Drawing.Size(140, 0);
			this.ActionBox.Name = "ActionBox";
			this.ActionBox.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this.ActionBox.Size = new System.Drawing.Size(187, 323);
			this.ActionBox.TabIndex = 2;
			this.ActionBox.TabStop = false;
			this.ActionBox.Text = "Action";
			// 
			// mediumButton
			// 
			this.mediumButton.AutoSize = true;
			this.mediumButton.Location = new System.Drawing.Point(15, 71);
			this.mediumButton.Name = "mediumButton";
			this.mediumButton.Size = new System.Drawing.Size(272, 29);
			this.mediumButton.TabIndex = 5;
			this.mediumButton.TabStop = true;
			this.mediumButton.Text = "Display by Media Query";
			this.mediumButton.UseVisualStyleBackColor = true;
			// 
			// excludeButton
			// 
			this.excludeButton.AutoSize = true;
			this.excludeButton.Location = new System.Drawing.Point(15, 54);
			this.excludeButton.Name = "excludeButton";
			this.excludeButton.Size = new System.Drawing.Size(120, 29);
			this.excludeButton.TabIndex = 4;
			this.excludeButton.TabStop = true;
			this.excludeButton.Text = "Exclude";
			this.excludeButton.UseVisualStyleBackColor = true;
			// 
			// includeButton
			// 
			this.includeButton.AutoSize = true;
			this.includeButton.Location = new System.Drawing.Point(15, 37);
			this.includeButton.Name = "includeButton";
			this.includeButton.Size = new System.Drawing.Size(112, 29);
			this.includeButton.TabIndex = 3;
			this.includeButton.TabStop = true;
			this.includeButton.Text = "Include";
			this.includeButton.UseVisualStyleBackColor = true;
			// 
			// notSetButton
			// 
			this.notSetButton.AutoSize = true;
			this.notSetButton.Location = new System.Drawing.Point(15, 20);
			this.notSetButton.Name = "notSetButton";
			this.notSetButton.Size = new System.Drawing.Size(114, 29);
			this.notSetButton.TabIndex = 6;
			this.notSetButton.TabStop = true;
			this.notSetButton.Text = "Not Set";
			this.notSetButton.UseVisualStyleBackColor = true;
			// 
			// mobileCheckBox
			// 
			this.mobileCheckBox.AutoSize = true;
			this.mobileCheckBox.Location = new System.Drawing.Point(36, 128);
			this.mobileCheckBox.Name = "mobileCheckBox";
			this.mobileCheckBox.Size = new System.Drawing.Size(108, 29);
			this.mobileCheckBox.TabIndex = 2;
			this.mobileCheckBox.Text = "Mobile";
			this.mobileCheckBox.UseVisualStyleBackColor = true;
			// 
			// tabletCheckBox
			// 
			this.tabletCheckBox.AutoSize = true;
			this.tabletCheckBox.Location = new System.Drawing.Point(36, 111);
			this.tabletCheckBox.Name = "tabletCheckBox";
			this.tabletCheckBox.Size = new System.Drawing.Size(104, 29);
			this.tabletCheckBox.TabIndex = 1;
			this.tabletCheckBox.Text = "Tablet";
			this.tabletCheckBox.UseVisualStyleBackColor = true;
			// 
			// webCheckBox
			// 
			this.webCheckBox.AutoSize = true;
			this.webCheckBox.Location = new System.Drawing.Point(36, 93);
			this.webCheckBox.Name = "webCheckBox";
			this.webCheckBox.Size = new System.Drawing.Size(88, 29);
			this.webCheckBox.TabIndex = 0;
			this.webCheckBox.Text = "Web";
			this.webCheckBox.UseVisualStyleBackColor = true;
			// 
			// mTable
			// 
			this.mTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.mTable.AutoScroll = true;
			this.mTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.mTable.ConditionTagProvider = null;
			this.mTable.Location = new System.Drawing.Point(0, 0);
			this.mTable.Name = "mTable";
			this.mTable.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.mTable.Size = new System.Drawing.Size(532, 323);
			this.mTable.TabIndex = 1;
			this.mTable.Value = "";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.mWarning, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.mCopyFromBasic, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.mWarningText, 1, 0);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(18, 509);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(925, 30);
			this.tableLayoutPanel2.TabIndex = 5;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel3.AutoSize = true;
			this.tableLayoutPanel3.ColumnCount = 1;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Controls.Add(this.flowLayoutPanel1, 0, 2);
			this.tableLayoutPanel3.Controls.Add(this.panel1, 0, 3);
			this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 0, 4);
			this.tableLayoutPanel3.Controls.Add(this.mOptions, 0, 5);
			this.tableLayoutPanel3.Controls.Add(this.splitContainer1, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.mEdit, 0, 1);
			this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.Padding = new System.Windows.Forms.Padding(15);
			this.tableLayoutPanel3.RowCount = 6;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(961, 622);
			this.tableLayoutPanel3.TabIndex = 0;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.Controls.Add(this.mBasic);
			this.flowLayoutPanel1.Controls.Add(this.mAdvanced);
			this.flowLayoutPanel1.Controls.Add(this.mTargetExpressionsLabel);
			this.flowLayoutPanel1.Controls.Add(this.mTargetExpressions);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(18, 375);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(925, 39);
			this.flowLayoutPanel1.TabIndex = 4;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.mAdvancedExpression);
			this.panel1.Controls.Add(this.mBasicExpression);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(18, 420);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(925, 83);
			this.panel1.TabIndex = 33;
			// 
			// mCancel
			// 
			this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancel.Location = new System.Drawing.Point(882, 631);
			this.mCancel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.mCancel.Name = "mCancel";
			this.mCancel.Size = new System.Drawing.Size(79, 23);
			this.mCancel.TabIndex = 10;
			this.mCancel.Text = "Cancel";
			// 
			// mOK
			// 
			this.mOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mOK.Location = new System.Drawing.Point(797, 631);
			this.mOK.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.mOK.Name = "mOK";
			this.mOK.Size = new System.Drawing.Size(79, 23);
			this.mOK.TabIndex = 9;
			this.mOK.Text = "OK";
			// 
			// ConditionalExpressionDialogPage
			// 
			this.ClientSize = new System.Drawing.Size(972, 664);
			this.Controls.Add(this.mCancel);
			this.Controls.Add(this.mOK);
			this.Controls.Add(this.tableLayoutPanel3);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(740, 571);
			this.Name = "ConditionalExpressionDialogPage";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "  ";
			((System.ComponentModel.ISupportInitialize)(this.mSets)).EndInit();
			this.mOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mWarning)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ActionBox.ResumeLayout(false);
			this.ActionBox.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
