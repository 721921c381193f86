/*
 * Shows variable set files in the left grid and, for the selected set, a grid of its variables
 * with name, definition, comment and a hidden type column, and turns edits into property-bag
 * operations. Bag paths take the form "variable", set name relative to VariableSetFolder, variable
 * name, with an optional fourth "Type" segment. OnValueChanged writes them, and OnSetPath copies
 * incoming bag values back into the matching grid row. Displayed definitions layer pending
 * NewPropertyBag entries over the VariableSource lookup, where a null entry means reset to the
 * parent source. OnDialogInit must create the named columns before LoadSets and LoadSet run,
 * because later code looks cells up by column name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.ControlsKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;  // Value and Unit (NormalizeBagValue)
using TELTATRO.XmlKit;
using S = TELTATRO.XmlFormatUserInterfaceKit.LocalStrings;  // 028's string class is LocalStrings


namespace TELTATRO.XmlFormatUserInterfaceKit
{
	public partial class VariableOverrideDialog : Dialog
	{
		/// <summary>
		/// True from mVariables' CellBeginEdit until its CellEndEdit; OnSetPath reads it to hold
		/// back VariablesChanged while an inline editor is open.
		/// </summary>
		bool _isEditing;


		/// <summary>
		/// Direction for the next top-left-header sort. OnClick flips it after each such sort and
		/// resets it to Ascending on a column-header click, and OnSortCompare reads it to orient
		/// the child-index tiebreak.
		/// </summary>
		ListSortDirection RowHeaderSort { get; set; }
		
		
		/// <summary>
		/// While true, OnValueChanged refreshes the row's comment and may write a Type sub-path.
		/// SetDropDownComboCellCommentAndType turns it off only while it writes cells itself.
		/// </summary>
		public bool UpdateVariableType{get; set;}
		
	   
		/// <summary>
		/// Type picked in EditFormatVariableDialog, stored by DateTimeVariableUpdated.
		/// OnValueChanged writes it to the Type path unless it is NoDefinitionType.
		/// </summary>
		public VariableType DropDownComboCellVariableType{get; set;}

		
		/// <summary>
		/// Must be set before the dialog initialises, since LoadSets, LoadSet, CurrentVariables and
		/// GetVariableSetFile all dereference it.
		/// </summary>
		public IVariableSource VariableSource { get; set; }


		/// <summary>
		/// Read once in OnDialogInit; false hides both OK and Cancel.
		/// </summary>
		public bool ShowOKCancel { get; set; }


		public bool ShowEditSet { get; set; }


		/// <summary>
		/// When true, OnDialogInit and AssureLocalizedStrings replace the title with the snippet
		/// wording.
		/// </summary>
		public bool ForSnippets { get; set; }


		/// <summary>
		/// Builds a new VariableSet covering every set file from the source, skipping files that
		/// fail to load. Returns null without a NewPropertyBag, and an empty set when PropertyBag
		/// is null, because each variable is defined only when both bags exist.
		/// </summary>
		public VariableSet CurrentVariables
		{
			get
			{
				if (RootDialog.NewPropertyBag == null)
				{
					return null;
				}

				VariableSet variables = new VariableSet();

				UrlList files = VariableSource.CollectVariableSets();

				if (files != null)
				{
					foreach (Url url in files)
					{
						VariablesFile file = GetVariableSetFile(url);

						if (file == null)
						{
							continue;
						}

						foreach (List<VariableDefinition> defs in file.VariableSet.AllDefinitions)
						{
							// Only the first definition of each group supplies the name; the value
							// and type come from the source lookup of its long name.
							VariableDefinition def = defs[0];

							VariableDefinition d = VariableSource.LookupVariable(def.LongName);

							string definition = d.Definition;

							// The comment is looked up against the source's definition, not the
							// pending or overridden value chosen below.
							string comment = GetDisplayedComment(file, def.Name, d.Definition);

							VariableType t = d.Type;

							if (RootDialog.PropertyBag != null && RootDialog.NewPropertyBag != null)
							{
								PropertyPath path = new PropertyPath("variable", def.SetName, def.Name);
								object val = null;

								VariableOverrideSource overrideSource = VariableSource as VariableOverrideSource;

								if (overrideSource != null)
								{
									// Null when the override set has no entry for this variable.
									val = overrideSource.OverrideSet.Lookup(def.LongName)?.Definition;
								}

								// A pending entry in the dialog's bag beats the override set's
								// value, which in turn beats the source definition. A bag entry
								// that holds null marks a reset and yields the parent source's definition.
								if (RootDialog.NewPropertyBag.Keys.Contains(path))
								{
									val = RootDialog.NewPropertyBag[path];

									// Example: a bag entry of null, where the parent source
									// defines the variable as "12pt", leaves val null, so
									// definition becomes "12pt" and the later val assignment is
									// skipped.
									if (val == null && overrideSource != null && overrideSource.ParentSource != null)
									{
										VariableDefinition pVar = overrideSource.ParentSource.LookupVariable(def.LongName);
										if (pVar != null)
										{
											definition = pVar.Definition;
										}
									}
								}

								if (val != null)
								{
									definition = val.ToString();
								}

								// The type always comes from the source definition, even when the
								// value was overridden.
								variables.Define(def.LongName, definition, comment, t, null);
							}
						}
					}
				}

				return variables;
			}
		}
		
	
		public event EventHandler VariablesChanged;
		/// <summary>
		/// Raised after a file-system reload, after a reset, and by OnSetPath when no cell edit is
		/// in progress.
		/// </summary>
		void OnVariablesChanged()
		{
			if (VariablesChanged != null)
			{
				VariablesChanged(this, new EventArgs());
			}
		}
				

		/// <summary>
		/// Defaults are set here because OnDialogInit reads them. The row header width leaves room
		/// for the icon drawn in OnRowPostPaint, and the two extra handlers only track _isEditing,
		/// running alongside the designer's OnCellBeginEdit.
		/// </summary>
		public VariableOverrideDialog()
		{
			InitializeComponent();
			
			HelpSystemCSHID = "Snippet_Variables_Dialog";

            RowHeaderSort = ListSortDirection.Ascending;

			UpdateVariableType = true;
			mVariables.VariablesDialog = this;
			
			ShowOKCancel = true;
			ShowEditSet = true;
			ForSnippets = false;

			mVariables.RowHeadersWidth = DpiScaleHelper.GetScaledIntX(38);

			mVariables.CellBeginEdit += mVariablesOnCellBeginEdit;
			mVariables.CellEndEdit += mVariablesOnCellEndEdit;
		}


		/// <summary>
		/// Replaces the designer's literal button and title texts with localized strings.
		/// </summary>
		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();

			mCancel.Text = AppKit.SharedStrings.DialogCancel;
			mOK.Text = AppKit.SharedStrings.DialogOK;
			mReset.Text = S.Get(76, "Restore Defaults...");
			mEdit.Text = S.Get(61, "Edit Set");
			Text = S.Get(37, "Variables");
		}

		public override void AssureLocalizedStrings()
		{
			base.AssureLocalizedStrings();

			if (ForSnippets)
			{
				Text = S.Get(82, "Snippet Variables");
			}
		}

		/// <summary>
		/// Refills the variable grid from the selected set. With no caller editor it returns before
		/// clearing, and with nothing selected it returns after clearing. Unlike CurrentVariables,
		/// it takes overrides only from NewPropertyBag plus the source lookup, and doesn't read the
		/// override set directly.
		/// </summary>
		protected void LoadSet()
		{
			if (FindCallerEditor() == null)
			{
				return;
			}

			ClearList (mVariables);

			object o = GetControl (mSets);

			if (o == null)
			{
				return;
			}

			VariablesFile file = GetSelectedVariableSetFile();
			
			if (file == null)
			{
				UA.ReportLastException(S.Get(77, "Failed to load variable set file"), ExecContext);
				return;
			}

			foreach (List<VariableDefinition> defs in file.VariableSet.AllDefinitions)
			{
				VariableDefinition def = defs[0];
				
				VariableDefinition d = VariableSource.LookupVariable(def.LongName);
				
				string definition = d.Definition;

				// A pending bag entry wins, and a null entry falls back to the parent source's
				// definition, matching CurrentVariables.
				if (RootDialog.PropertyBag != null && RootDialog.NewPropertyBag != null)
				{
					PropertyPath path = new PropertyPath("variable", def.SetName, def.Name);
					object val = null;
					if (RootDialog.NewPropertyBag.Keys.Contains(path))
					{
						val = RootDialog.NewPropertyBag[path];

						
						if (val == null)
						{
							VariableOverrideSource overrideSource = VariableSource as VariableOverrideSource;
							
							if (overrideSource != null && overrideSource.ParentSource != null)
							{
								VariableDefinition pVar = overrideSource.ParentSource.LookupVariable(def.LongName);
								if (pVar != null)
								{
									definition = pVar.Definition;
								}
							}
						}
					}
				
					if (val != null)
					{
						definition = val.ToString();
					}
				}

				string comment = GetDisplayedComment(file, def.Name, d.Definition);

				VariableType t = d.Type;

				// A variable with several definitions gets a row with a null value, whose Value
				// cell AddMultiDefs then replaces. That call must follow AddRow directly, because
				// it edits the last row.
				if (defs.Count > 1)
				{
					AddRow(mVariables, new object[]
					{
						def.Name,
                        null,
						comment,
 						t
					});

					AddMultiDefs(mVariables, defs, definition);
				}
				else
				{

					AddRow(mVariables, new object[]
					{
						def.Name,
						definition,
						comment,
						t 
					});
				}
			}

			mVariables.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
			// Column 0 is the "Variable" name column, so rows are shown in name order.
			mVariables.Sort(mVariables.Columns[0], ListSortDirection.Ascending);
			UpdateColumns(mVariables);
		}

		/// <summary>
		/// Lists every set file the source collects, passing each Url together with its name
		/// relative to VariableSetFolder, then sorts the list.
		/// </summary>
		protected void LoadSets()
		{
			if (FindCallerEditor() == null)
			{
				return;
			}

			ClearList (mSets);

			UrlList files = VariableSource.CollectVariableSets();

			if (files != null)
			{
				foreach (Url file in files)
				{
					AddList (mSets, file, file.ToRelativeFileName (VariableSource.VariableSetFolder));
				}
			}

			mSets.Sort(mSets.Columns[0], ListSortDirection.Ascending);
		}

		/// <summary>
		/// Ending edits and committing the grid first lets a half-typed value reach the bag before
		/// the grid is cleared. The set selection is saved before LoadSets and restored after, so
		/// LoadSet reloads the same set.
		/// </summary>
		protected void Reload()
		{
			CommandRouter.EndEditing();

			mVariables.CommitEdit(DataGridViewDataErrorContexts.Commit);
			
			object o = GetControl(mSets);

			LoadSets();

			SetControl(mSets, o);
			
			LoadSet();
		}

		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);

			if (ForSnippets)
			{
				Text = S.Get(83, "Snippet Variables");
			}

			if (!ShowOKCancel)
			{
				mOK.Visible = false;
				mCancel.Visible = false;
			}

			if (!ShowEditSet)
			{
				mEdit.Visible = false;
			}
			
			// HasInit guards against adding duplicate columns when the dialog initialises again.
			// The column names "Sets", "Variable", "Value", "Comment" and "VariableType" are
			// relied on elsewhere.
			if (!HasInit)
			{
				DataGridViewTextBoxColumn c = DataGridViewHelper.CreateStandardTextBoxColumn("Sets", S.Get(39, "Variable Sets"), true);
				c.MinimumWidth = c.Width;
				c.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				mSets.Columns.Add (c);
			}
			
			if (!HasInit)
			{
				DataGridViewTextBoxColumn name = DataGridViewHelper.CreateStandardTextBoxColumn("Variable", S.Get(67, "Name"), true);
				name.MinimumWidth = name.Width;
				mVariables.Columns.Add (name);

				DataGridViewTextBoxColumn value = DataGridViewHelper.CreateStandardTextBoxColumn ("Value", S.Get(34, "Definition"), false);
				value.MinimumWidth = value.Width;
				value.DefaultCellStyle = DataGridViewHelper.CreateInfoTextCellStyle();
				mVariables.Columns.Add(value);

				DataGridViewTextBoxColumn comment = DataGridViewHelper.CreateStandardTextBoxColumn ("Comment", S.Get(42, "Comment"), true);
				comment.MinimumWidth = comment.Width;
				comment.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				mVariables.Columns.Add (comment);

				// Hidden holder for each row's VariableType, cast by OnRowPostPaint and
				// OnCellBeginEdit and used as the sort key for top-left-header clicks.
				DataGridViewTextBoxColumn varType = DataGridViewHelper.CreateStandardTextBoxColumn("VariableType", "VariableType", true);
				varType.Visible = false;
				mVariables.Columns.Add (varType);
				
				mVariables.AllowUserToDeleteRows = false;
				mVariables.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
			}
		
			LoadSets();

			// Selects the first set so LoadSet has something to show.
			SelectItemAt(mSets, 0);

			LoadSet();
		}

		protected override void OnDialogVisible(EventArgs e)
		{
			base.OnDialogVisible(e);

			SafeFocus(mSets);
		}

		/// <summary>
		/// Reloads only when the changed file has a variable set extension, then notifies
		/// listeners.
		/// </summary>
		public override void OnFileSystemChangedOutside(FileSystemEventArgs e)
		{
			Url u = new Url(e.FullPath, UrlParseOptions.NoNormalize, UriKind.RelativeOrAbsolute);
			if (u.HasExtensionIn(FileExtensions.VariableSet))
			{
				Reload();
				OnVariablesChanged();
			}
		}

		/// <summary>
		/// Handles bag paths whose first segment is "variable". Segment 2 is the variable name, and
		/// a non-null segment 3 means the value is the variable's type. Only the first row whose
		/// name matches is updated, and the set name in segment 1 is not compared.
		/// </summary>
		protected override void OnSetPath(PropertyPath path, object val)
		{
			if (path.TryGetAt(0) == "variable")
			{
				string variableName = path.TryGetAt(2);
				string varName = path.TryGetAt (3);
				foreach (DataGridViewRow r in mVariables.Rows)
				{
					if (r.Cells["Variable"].Value.ToString() == variableName)
					{
						// The InSetControl increment and decrement must stay paired, so the
						// decrement comes before the break.
						RootDialog.InSetControl++;

						if (varName == null)
						{
							r.Cells["Value"].Value = val;
							
							// With a null file, the comment is resolved against the selected set.
							// A non-string value passes null as the definition, leaving only the
							// name-based fallback.
							r.Cells["Comment"].Value = GetDisplayedComment(null, variableName, val as string);
						}
						else
						{
							r.Cells["VariableType"].Value = val;
						}

						RootDialog.InSetControl--;
						break;
					}
				}
				
				if (!_isEditing)
				{
					OnVariablesChanged();
				}

			}
			else
			{
				base.OnSetPath(path, val);
			}
		}

		/// <summary>
		/// Edit opens the selected set file in the caller editor. Reset asks for confirmation and
		/// then stores null for every listed variable in one "Reset Variable Set" operation, which
		/// LoadSet then reads back as parent values.
		/// </summary>
		protected override bool OnControlClicked(Control c)
		{
			if (c == mEdit)
			{
				string urlInputString = GetControlString (mSets);
				Url u = new Url (VariableSource.VariableSetFolder, urlInputString);
				Editor editor = FindCallerEditor();
				if (editor != null)
				{
					Command cmd = new FileOpenThisFileCommand();
					cmd.DefaultArgument = u;
					CommandRouter.TryInvoke(editor, this, cmd, null);
				}

				return true;
			}
			
			if (c == mReset)
			{
			
				string urlInputString = GetControlString (mSets);
				Url url = new Url(urlInputString, UrlParseOptions.NoNormalize, UriKind.RelativeOrAbsolute);
				urlInputString = url.ToRelativeFileName(VariableSource.VariableSetFolder);
				UA.Format(S.Get(78, "Confirm resetting all variables in selected set ({0}) to their default values"), urlInputString);
								
				if (UA.ConfirmOKCancel())
				{
					PropertyBag newBag = new PropertyBag();
					foreach (string varName in GetList(mVariables))
					{
						DialogPropertyPath p = new DialogPropertyPath();
						p.Add("variable");
						// Uses the same relative set name form as OnValueChanged, so these keys
						// match the entries that edits wrote.
						p.Add(urlInputString);
						p.Add(varName);
						newBag[p] = null;
					}   
					
					RunOperation(newBag, S.Get(79, "Reset Variable Set"));

					LoadSet();

					OnVariablesChanged();
				}
				
				return true;
			}
			
			return base.OnControlClicked(c);
		}

		protected override void OnSelectedIndexChanged(Control c)
		{
			if (c == mSets)
			{
				LoadSet ();
			}
			else
			{
				base.OnSelectedIndexChanged(c);
			}
		}
			
		/// <summary>
		/// Edit is enabled only while the set list has a selected string.
		/// </summary>
		protected override void OnUpdateUI(Control c)
		{

			object o = GetControlString(mSets);
			
			if (o == null)
			{
				mEdit.Enabled = false;
			}
			else
			{
				mEdit.Enabled = true;
			}

            base.OnUpdateUI(c);
		}
		
		/// <summary>
		/// A Type value other than NoDefinitionType is reported as handled without reaching the
		/// base store; only NoDefinitionType goes through.
		/// </summary>
		public override bool SaveToBag(Control c, PropertyBag bag, PropertyPath path, object newval)
		{
			if (path.TryGetAt(3) == "Type" && (VariableType)newval != VariableType.NoDefinitionType)
			{
				return true;
			}
			return base.SaveToBag(c, bag, path, newval);
		}

		/// <summary>
		/// Reads the current row's name and definition and strips any reference to the variable
		/// itself from the definition. It then writes the optional Type path and the value path,
		/// wrapped in a "Set Variable" operation when an OperationOriginator exists.
		/// </summary>
		protected override void OnValueChanged(Control c)
		{
			if (c == mVariables)
			{
				Debug.Assert(mVariables.CurrentCell != null);
				int rowIndex = mVariables.CurrentCell.RowIndex;
				string urlInputString = GetControlString (mSets);
				string variableName = mVariables.Rows[rowIndex].Cells[0].Value as string;
				string variableDefinition = mVariables.Rows[rowIndex].Cells[1].Value as string;
				
				// get relative fileName
				urlInputString = new Url(urlInputString, UrlParseOptions.NoNormalize, UriKind.RelativeOrAbsolute).ToRelativeFileName(VariableSource.VariableSetFolder);

				if (!string.IsNullOrEmpty(variableName) && !string.IsNullOrEmpty(variableDefinition))
				{
					string variableSearch = VariableFormatter.FormatLongVariable(urlInputString, variableName);
					variableSearch = VariableFormatter.FormatTextVariable(variableSearch);
					if (variableDefinition.Contains(variableSearch))
					{
                        UA.Format(S.Get(85, "You cannot insert the same variable into its definition."));
						UA.ReportException();
						// The cell keeps the stripped text, but the bag and the comment lookup
						// receive an empty definition.
						mVariables.CurrentRow.Cells[1].Value = variableDefinition.Replace(variableSearch, string.Empty);
						variableDefinition = string.Empty;
					}
				}

				object o = GetControl(mSets);

				VariablesFile f = GetSelectedVariableSetFile();


				var path = new DialogPropertyPath();
				path.Add("variable");
				path.Add(urlInputString);
				path.Add(variableName);
				// The operation is started before both writes and run after them. Without an
				// OperationOriginator, the writes go through RunOperation alone.
				Operation operation = null;
				var properties = RootDialog.OperationOriginator;
				if (properties != null)
				{
					operation = properties.StartOperation(S.Get(80, "Set Variable"));
				}        
				if (UpdateVariableType)
				{
                    mVariables.Rows[rowIndex].Cells["Comment"].Value = GetDisplayedComment(f, variableName, variableDefinition);
				
					if (DropDownComboCellVariableType != VariableType.NoDefinitionType)
					{
						// The Type path is written only if the set file also gives this variable a
						// type.
						VariableType type = f.VariableSet.Lookup(variableName).Type;
						if ( type != VariableType.NoDefinitionType)
						{
							DialogPropertyPath typePath = new DialogPropertyPath(path);
							typePath.Add("Type");
							RunOperation(typePath, DropDownComboCellVariableType, null);
						}
					}
				}
				RunOperation(path, variableDefinition, null);
				if (operation != null)
				{
					operation.Run();
				}
                return;
			}

			base.OnValueChanged(c);
		}

		/// <summary>
		/// For Value cells of typed rows that are not dropdown combo cells, this opens
		/// EditFormatVariableDialog in place of inline editing. OK sends the result through
		/// DateTimeVariableUpdated, and the inline edit is cancelled either way.
		/// </summary>
		public void OnCellBeginEdit(Object sender, DataGridViewCellCancelEventArgs e)
		{
			if (mVariables.Columns[e.ColumnIndex].Name == "Value" && ((VariableType)mVariables.Rows[e.RowIndex].Cells["VariableType"].Value != VariableType.NoDefinitionType))
			{
				if ((mVariables[e.ColumnIndex, e.RowIndex].Tag == null) || (mVariables[e.ColumnIndex, e.RowIndex].Tag.ToString() != "DropdownComboCell"))
				{
					using (EditFormatVariableDialog dlg = new EditFormatVariableDialog(mVariables.CurrentRow.Cells["Variable"].Value.ToString(), mVariables[e.ColumnIndex, e.RowIndex].Value.ToString(), mVariables, mVariables.Rows[e.RowIndex].Cells["VariableType"].Value.ToString(), null))
					{
						dlg.Run(this);
						
						if (dlg.DialogOK)
						{
						  DateTimeVariableUpdated(e.RowIndex, dlg.VariableFormatValue, dlg.VariableTypeValue);
						}
						
						e.Cancel = true;
					}
				}
			}
		}
		
		/// <summary>
		/// Draws the typed-variable icon or the plain one in the row header, and skips drawing when
		/// the image file is missing.
		/// </summary>
		void OnRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			Image img;

			Url url = null;
           if ((VariableType)this.mVariables.Rows[e.RowIndex].Cells["VariableType"].Value != VariableType.NoDefinitionType)
			{
				url = new Url(string.Format("resources:/Images/DateTimeVariable.bmp"), UrlParseOptions.NoNormalize, UriKind.RelativeOrAbsolute);
			}
			else
			{
				url = new Url(string.Format("resources:/Images/Variable.bmp"), UrlParseOptions.NoNormalize, UriKind.RelativeOrAbsolute);
			}
			if (url == null || !url.DoesFileExist())
			{
				return;
			}

			img = ExternalImageManager.Shared.GetImageDpiScaled(url);

			Graphics g = e.Graphics;

			// Example: with RowHeadersWidth 38, x is RowBounds.X + 20. A 22-pixel row with a
			// 16-pixel image gives y = RowBounds.Y + 3.
			int x = e.RowBounds.X + mVariables.RowHeadersWidth / 2 + 1;
			int y = e.RowBounds.Y + (mVariables.Rows[e.RowIndex].Height - img.Height) / 2;

			Rectangle r = new Rectangle(x, y, img.Width, img.Height); 

			g.DrawImage(img, r);
		}

		protected void OnClick(Object sender, EventArgs ee)
		{
			// The cast assumes Click is raised with mouse arguments.
			MouseEventArgs e = (MouseEventArgs)ee;

			DataGridView.HitTestInfo hti = mVariables.HitTest(e.X, e.Y);
			if (hti.Type == DataGridViewHitTestType.TopLeftHeader)
			{
				// Sort runs before the flip, so during the comparisons RowHeaderSort still equals
				// the direction being applied.
				mVariables.Sort(mVariables.Columns["VariableType"], RowHeaderSort);
				
				if (RowHeaderSort == ListSortDirection.Ascending) 
				{
					RowHeaderSort = ListSortDirection.Descending;
				}
				else
				{
					RowHeaderSort = ListSortDirection.Ascending;
				}

				return;
			}
			
			if (hti.Type == DataGridViewHitTestType.ColumnHeader)
			{
				RowHeaderSort = ListSortDirection.Ascending;
				return;
			}
			
			if (hti.Type == DataGridViewHitTestType.Cell)
			{
				// Clicking a dropdown combo cell enters edit mode at once, so the list opens on
				// the first click.
				if (mVariables.CurrentCell is VariablesDialogDropdownComboCell)
				{
					mVariables.BeginEdit (false);
				}
			}
		}
		
		/// <summary>
		/// Only equal cell values are handled, and unequal ones fall to the default comparison.
		/// Ties are broken by natural order of names, so "var2" sorts before "var10". In the
		/// VariableType column, equal names fall back to the XmlNode child index stored in each
		/// row's Tag, signed by RowHeaderSort.
		/// </summary>
		protected void OnSortCompare(Object sender, DataGridViewSortCompareEventArgs e)
		{
			string cv1 = e.CellValue1 == null ? null : e.CellValue1.ToString(); 
			string cv2 = e.CellValue2 == null ? null : e.CellValue2.ToString();

			if (cv1 == cv2)
			{
				cv1 = mVariables.Rows[e.RowIndex1].Cells["Variable"].Value.ToString();
				cv2 = mVariables.Rows[e.RowIndex2].Cells["Variable"].Value.ToString();
				
				e.SortResult = Win32.StrCmpLogicalW(cv1, cv2);
				
				int direction = 1;
				if (RowHeaderSort.ToString() != "Ascending")
					direction = -1;

				if (e.SortResult == 0 && e.Column.Name == "VariableType")
				{
					e.SortResult = Win32.StrCmpLogicalW(XmlNodeWrapper.GetChildIndex((XmlNode)mVariables.Rows[e.RowIndex1].Tag).ToString(), XmlNodeWrapper.GetChildIndex((XmlNode)mVariables.Rows[e.RowIndex2].Tag).ToString());
					e.SortResult *= direction;
				}
				
                e.Handled = true;
				
				return;
			}
		}

        /// <summary>
        /// Prefixes a zero to a string that starts with a single dot and parses as a Value with a
        /// real unit, so ".5" followed by a unit becomes "0.5" followed by that unit. Strings
        /// starting with ".." are left unchanged.
        /// </summary>
        protected override object NormalizeBagValue(PropertyPath path, object val)
        {
            string s;
            if ((s = (val as string)) != null)
            {
                if (s.StartsWith(".") && !s.StartsWith(".."))
                {
                    Value v = new Value(val);

                    if (v.Unit != Unit.NoUnit && v.Unit != Unit.FlexibleUnit)
                    {
                        val = "0" + s;
                    }
                }
            }

            return val;
        }
		
		/// <summary>
		/// Records the chosen type first, then writes the type and value cells inside one "Set
		/// Variable" operation when an originator exists, so an OnValueChanged raised by those
		/// writes sees the new type.
		/// </summary>
		public void DateTimeVariableUpdated(int rowIndex, object varDef, VariableType varType)
		{
			Operation operation = null;
			var properties = RootDialog.OperationOriginator;
			if (properties != null)
			{
				operation = properties.StartOperation(S.Get(80, "Set Variable"));
			}    

			DropDownComboCellVariableType = varType;
			mVariables.Rows[rowIndex].Cells["VariableType"].Value = varType;
			mVariables.Rows[rowIndex].Cells["Value"].Value = varDef;

			if (operation != null)
			{
				operation.Run();
			}
		}
		
		/// <summary>
		/// Returns the type of the selected set's definition matching the current row's name and
		/// the given value. It returns NoDefinitionType when the file, name, value or match is
		/// missing.
		/// </summary>
		public VariableType GetDefinitionDateTimeType(object varDef)
		{
			VariablesFile file = GetSelectedVariableSetFile();
			if (file != null)
			{
				string varName = mVariables.CurrentRow.Cells["Variable"].Value as string;
				if ((varName != null) && (varDef != null))
				{
					VariableDefinition definition = file.VariableSet.LookupDefinition(varName, varDef.ToString());

					if (definition != null)
					{
						return definition.Type;
					}
				}
			}

			return VariableType.NoDefinitionType;
		}

		/// <summary>
		/// Copies the comment, and any type other than NoDefinitionType, of the matching definition
		/// into the current row. UpdateVariableType is false only during these writes, so
		/// OnValueChanged skips its comment refresh and Type write meanwhile.
		/// </summary>
		public void SetDropDownComboCellCommentAndType(object varDef)
		{
			VariablesFile file = GetSelectedVariableSetFile();
			if (file != null)
			{
				string varName = mVariables.CurrentRow.Cells["Variable"].Value as string;

				if (varDef != null)
				{
					VariableDefinition definition = file.VariableSet.LookupDefinition(varName, varDef.ToString());

					if (definition != null)
					{
						UpdateVariableType = false;
						string comment = definition.Comment;
						mVariables.CurrentRow.Cells["Comment"].Value = comment;

						if (definition.Type != VariableType.NoDefinitionType)
						{
							mVariables.CurrentRow.Cells["VariableType"].Value = definition.Type;
						}

						UpdateVariableType = true;
					}
				}
			}
		}

		/// <summary>
		/// Prefers the comment of the definition matching both name and value, then falls back to
		/// the variable's comment found by name alone. A null file means the selected set, and the
		/// result is null when neither lookup finds anything.
		/// </summary>
		public string GetDisplayedComment(VariablesFile file, string varname, string vardef)
		{
			string comment = null;

			if (file == null)
			{
				file = GetSelectedVariableSetFile();
			}

			if (file != null)
			{
				VariableDefinition d = file.VariableSet.LookupDefinition(varname, vardef);
				if (d != null)
				{
					comment = d.Comment;
				}
				if (comment.IsNullOrWhiteSpace())
				{
					VariableDefinition defindition = file.VariableSet.Lookup(varname);
					if (defindition != null)
					{
						comment = defindition.Comment;
					}
				}
			}

			return comment;		
		}
		
		/// <summary>
		/// Replaces the Value cell of the grid's last row with a dropdown listing the definitions
		/// sorted by their text. The "DropdownComboCell" tag is what OnCellBeginEdit checks to keep
		/// inline editing for this cell.
		/// </summary>
		void AddMultiDefs(Control c, List<VariableDefinition> defs, string definition)
		{
			DataGridView d = (DataGridView)c;

			DataGridViewRow row = d.Rows[d.RowCount - 1];
			
            d.SuspendLayout();
            
            List<VariableDefinition> l = (from def in defs orderby def.Definition select def).ToList();
			
			VariablesDialogDropdownComboCell cell          = new VariablesDialogDropdownComboCell();
			cell.Definitions = l;
			cell.Value   = definition;
			cell.Tag = "DropdownComboCell";
			row.Cells["Value"]  = cell;
			
            d.ResumeLayout();
		}

        VariablesFile GetSelectedVariableSetFile()
        {
            string o = GetControlString(mSets);

            Url url = new Url(o, UrlParseOptions.NoNormalize, UriKind.RelativeOrAbsolute);

            return GetVariableSetFile(url);
        }

		/// <summary>
		/// Derives SetName from the file's place under VariableSetFolder, and returns null when the
		/// file does not load.
		/// </summary>
		VariablesFile GetVariableSetFile(IUrl variableSetFile)
		{
           var file = new VariablesFile()
			{
               SetName = VariableSet.GetSetName(variableSetFile, VariableSource.VariableSetFolder)
			};

           if (file.TryLoad(variableSetFile))
		   {
			   return file;
		   }
		   else
		   {
			   return null;
		   }
		}

		void mVariablesOnCellBeginEdit(object sender, EventArgs e)
		{
			_isEditing = true;
		}
		void mVariablesOnCellEndEdit(object sender, EventArgs e)
		{
			_isEditing = false;
		}
	}
}
