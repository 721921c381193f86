/*
 * A dialog for editing a cross-reference format string, with a live HTML preview and a table of
 * commands that can be inserted. OnDialogInit builds the command table and fills the category
 * combo with "Show All", each key of an XmlFormats set, and "Variable", then loads the first
 * category and draws the preview. Changing the combo clears the table and reloads it through
 * LoadCategory or LoadVariables. Each edit of the text box redraws the preview through the
 * Formatter, and double-clicking a row inserts that row's Tag text at the caret.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Xml;
using System.Windows.Forms;

using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.AppKit;
using TELTATRO.XmlFormatKit;
using TELTATRO.XmlKit;


namespace TELTATRO.XmlFormatUserInterfaceKit
{
	public class EditFormatDialog : Dialog
	{
		#region Init

		private System.Windows.Forms.Button mOK;
		private System.Windows.Forms.Button mCancel;
		private System.Windows.Forms.Label mLabel;
		private System.Windows.Forms.TextBox mFormat;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGridView mTable;
		private System.Windows.Forms.ComboBox mShow;
		private System.Windows.Forms.Label label2;
		private TELTATRO.AppKit.CustomWebBrowser mPreview;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Created in OnDialogInit. LoadCategory indexes it by category key, so no category can
		/// load before the dialog is initialised.
		/// </summary>
		private XmlFormats mDatabase;

		/// <summary>
		/// Used by UpdatePreview on every edit, so a Formatter set through the property changes
		/// every later preview.
		/// </summary>
		private Formatter mFormatter;

		public Formatter Formatter
		{
			get
			{
				return mFormatter;
			}
			set
			{
				mFormatter = value;
			}
		}

		/// <summary>
		/// The text box holds the unescaped form. The getter passes it through TorbeTraFormatEscape
		/// and the setter through TorbeTraFormatUnescape.
		/// </summary>
		public string XmlFormat
		{
			get
			{
				return StringHelpers.TorbeTraFormatEscape(mFormat.Text);
			}
			set
			{
				mFormat.Text = StringHelpers.TorbeTraFormatUnescape(value);
			}
		}
		
		public EditFormatDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The preview's counters come from four fresh CounterManager instances that belong
			// only to this dialog's Formatter.
			mFormatter = new Formatter();
			mFormatter.CounterManager = new CounterManager();

			mFormatter.SectionCounterManager = new CounterManager();
			mFormatter.ChapterCounterManager = new CounterManager();
			mFormatter.GlobalCounterManager = new CounterManager();

			HelpSystemCSHID = "Cross_Reference_Format_Dialog";

			SetControlProperty(mFormat, "SupportsNonBreakingChars", true);

		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings ();
			mOK.Text	= SharedStrings.DialogOK;
			mCancel.Text = SharedStrings.DialogCancel;
			
			mLabel.Text = LocalStrings.Get(12, "Enter format (preview below):");
			label1.Text = LocalStrings.Get(13, "Available commands:");
			label2.Text = LocalStrings.Get(14, "(Double-click command to insert)");
			Text = LocalStrings.Get(26, "Cross-Reference Format");
		}

		#endregion

		#region Events
		
		protected override void OnAcceptInput(EventArgs e)
		{
			base.OnAcceptInput (e);
		}
		
		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit (e);

			mTable.AllowUserToAddRows = false;
			mTable.AllowUserToDeleteRows = false;
			mTable.AllowUserToOrderColumns = false;
			mTable.AllowUserToResizeColumns = true;
			mTable.AllowUserToResizeRows = false;
			mTable.BackgroundColor = Color.White;
			mTable.RowHeadersVisible = false;
			mTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;	
			mTable.MultiSelect = false;
			DataGridViewTextBoxColumn col;

			col = new DataGridViewTextBoxColumn();
			col.Name = "Command";
			col.HeaderText = LocalStrings.Get(8, "Command");
			col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			col.Resizable = DataGridViewTriState.False;
			col.ReadOnly = true;
			mTable.Columns.Add(col);

			col = new DataGridViewTextBoxColumn();
			col.Name = "Description";
			col.HeaderText = LocalStrings.Get(9, "Description");
			col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			col.Resizable = DataGridViewTriState.True;
			col.ReadOnly = true;
			mTable.Columns.Add(col);

			col = new DataGridViewTextBoxColumn();
			col.Name = "Filler";
			col.HeaderText = "";
			col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			col.Resizable = DataGridViewTriState.False;
			col.ReadOnly = true;
			mTable.Columns.Add(col);

			// Inserting a command from the table depends on this handler, because the table
			// columns are built here and not by the designer code.
			mTable.CellDoubleClick += new DataGridViewCellEventHandler(mTable_CellDoubleClick);

			mDatabase = new XmlFormats();
			// "$all$" is added first so that index 0 is Show All. LoadCategory checks for the same
			// string and then appends the variables.
			AddList(mShow, "$all$", LocalStrings.Get(10, "Show All"));
			foreach (string key in mDatabase)
			{
				AddList(mShow, key, string.Format (LocalStrings.Get(11, "Show {0} Commands"), key));
			}
			// This entry is matched case-insensitively in OnSelectedIndexChanged, which sends it
			// to LoadVariables instead of mDatabase.
			AddList(mShow, "Variable", LocalStrings.Get(81, "Show Variable Commands"));

			mShow.SelectedIndex = 0;
			// Called directly so that the table is filled for the starting Show All selection.
			OnSelectedIndexChanged(mShow);

			UpdatePreview();
		}
		
		protected override void OnDialogVisible(EventArgs e)
		{
			base.OnDialogVisible (e);
			mFormat.Select();
		}
		
		protected override void OnSelectedIndexChanged(Control c)
		{
			if (c == mShow)
			{
				// Without this clear, rows from each category would pile up under the previous
				// ones.
				mTable.Rows.Clear();
				string cat = GetControlString(mShow);

				if (cat.EqualsIgnoreCase("Variable"))
				{
					LoadVariables();
					return;
				}

				LoadCategory(cat);
				return;
			}

			base.OnSelectedIndexChanged(c);
		}

		protected override void OnUpdateUI(Control c)
		{
			if (c == mFormat)
			{
				UpdatePreview();
				return;
			}

			base.OnUpdateUI(c);
		}
				
		protected override void OnValidateInput(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidateInput (e);

		}
		
		private void mTable_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{

			// A row index of -1 means the column header was double-clicked, and that has no row to
			// insert.
			if (e.RowIndex < 0)
			{
				return;
			}

			var row = mTable.Rows[e.RowIndex];

			string text = row.Tag as string;

			// This replaces any selected text with the row's Tag, then collapses the selection to
			// its end so the caret sits after the inserted command.
			mFormat.SelectedText = text;
			mFormat.SelectionStart += mFormat.SelectionLength;
			mFormat.SelectionLength = 0;
			mFormat.Focus();

		}

		#endregion

		#region Methods

		/// <summary>
		/// For each node, the Template attribute is the text to insert. If Template is missing, the
		/// Name is wrapped in braces, so Name "Page" gives "{Page}". The grid shows the template
		/// and the Comment, and Tag holds the same insert text.
		/// </summary>
		protected void LoadCategory(string cat)
		{
			foreach (XmlNode node in mDatabase[cat])
			{
				string name = XmlNodeWrapper.GetAttributeString (node, "Name", "", true);
				string desc = XmlNodeWrapper.GetAttributeString (node, "Comment", "", true);
				string tm = XmlNodeWrapper.GetAttributeString (node, "Template", null, true);

				if (tm == null)
				{
					tm = "{" + name + "}";
				}

				var row = AddRow (mTable, new object [] {tm, desc});
				row.Tag = tm;
			}	
		
			if (cat.Equals("$all$"))
			{
				LoadVariables();
			}
		}

		/// <summary>
		/// The formatted output is wrapped in a minimal HTML page with styled paragraphs and
		/// appended as raw text, so any markup in it is rendered. The page is written in Unicode to
		/// a temporary .htm file and loaded into the browser.
		/// </summary>
		protected void UpdatePreview()
		{
			var builder = new StringBuilder();
			builder.AppendLine("<html>");
			builder.AppendLine("<head>");
			builder.AppendLine("<style>");

			builder.AppendLine("p { margin: 0px; }");
			builder.AppendLine("p { font-family: Arial; }");
			builder.AppendLine("p { font-size: 10pt; }");
			
			builder.AppendLine("body { margin: 4px; }");

			builder.AppendLine("</style>");
			builder.AppendLine("</head>");
			builder.AppendLine("<body bgcolor='silver'>");

			string cr = mFormatter.Format(mFormat.Text);

			builder.AppendLine("<p>");
			builder.Append(cr);
			builder.AppendLine("</p>");

			builder.AppendLine("</body>");
			builder.AppendLine("</html>");

			// The temporary file is created on the first call and overwritten on each later one.
			if (TempUrl == null)
			{
				TempUrl = Url.GenerateTemporary("htm");
			}

			FileSystem.Shared.WriteToDisk(builder.ToString(), TempUrl, System.Text.Encoding.Unicode);
			mPreview.Navigate(TempUrl.ToFileSystemPath());
		}

		/// <summary>
		/// Adds one row per variable from the calling editor's root editor, but only when that
		/// editor implements IVariableSetProvider. The row shows the key and its processed value,
		/// and its Tag holds the key as formatted by VariableFormatter. With no provider or a null
		/// variable set, no rows are added.
		/// </summary>
		protected void LoadVariables()
		{
			var caller = FindCallerEditor();

			var prov = caller.RootEditor as IVariableSetProvider;
			if (prov != null)
			{
				var params_ = prov.GetVariables();
				if (params_ != null)
				{
					foreach (var kv in params_)
					{
						var row = AddRow (mTable, new object [] {kv.Key, prov.ProcessVariableText(kv.Value, null, null, null)});
						row.Tag = VariableFormatter.FormatTextVariable(kv.Key);
					}
				}
			}
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed designer components are released, and only when disposing is true. Base
			// cleanup runs in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditFormatDialog));
			this.mOK = new System.Windows.Forms.Button();
			this.mCancel = new System.Windows.Forms.Button();
			this.mLabel = new System.Windows.Forms.Label();
			this.mFormat = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.mTable = new TELTATRO.AppKit.DataGridViewEx();
			this.mShow = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.mPreview = new TELTATRO.AppKit.CustomWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.mTable)).BeginInit();
			this.SuspendLayout();
			// 
			// mOK
			// 
			this.mOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mOK.Location = new System.Drawing.Point(339, 381);
			this.mOK.Name = "mOK";
			this.mOK.Size = new System.Drawing.Size(75, 23);
			this.mOK.TabIndex = 7;
			this.mOK.Text = "OK";
			// 
			// mCancel
			// 
			this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancel.Location = new System.Drawing.Point(421, 381);
			this.mCancel.Name = "mCancel";
			this.mCancel.Size = new System.Drawing.Size(75, 23);
			this.mCancel.TabIndex = 8;
			this.mCancel.Text = "Cancel";
			// 
			// mLabel
			// 
			this.mLabel.AutoSize = true;
			this.mLabel.Location = new System.Drawing.Point(12, 13);
			this.mLabel.Name = "mLabel";
			this.mLabel.Size = new System.Drawing.Size(144, 13);
			this.mLabel.TabIndex = 0;
			this.mLabel.Text = "Enter format (preview below):";
			// 
			// mFormat
			// 
			this.mFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mFormat.Location = new System.Drawing.Point(14, 29);
			this.mFormat.Multiline = true;
			this.mFormat.Name = "mFormat";
			this.mFormat.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.mFormat.Size = new System.Drawing.Size(482, 55);
			this.mFormat.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 164);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(107, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Available commands:";
			// 
			// mTable
			// 
			this.mTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mTable.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.mTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.mTable.Location = new System.Drawing.Point(15, 188);
			this.mTable.Name = "mTable";
			this.mTable.Size = new System.Drawing.Size(481, 176);
			this.mTable.TabIndex = 5;
			// 
			// mShow
			// 
			this.mShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mShow.FormattingEnabled = true;
			this.mShow.Location = new System.Drawing.Point(312, 161);
			this.mShow.Name = "mShow";
			this.mShow.Size = new System.Drawing.Size(184, 21);
			this.mShow.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 386);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(161, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "(Double-click command to insert)";
			// 
			// mPreview
			// 
			this.mPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mPreview.BorderColor = System.Drawing.Color.DarkGray;
			this.mPreview.Location = new System.Drawing.Point(15, 91);
			this.mPreview.MinimumSize = new System.Drawing.Size(20, 20);
			this.mPreview.Name = "mPreview";
			this.mPreview.Padding = new System.Windows.Forms.Padding(1);
			this.mPreview.Size = new System.Drawing.Size(481, 50);
			this.mPreview.TabIndex = 2;
			this.mPreview.Url = "about:blank";
			// 
			// EditFormatDialog
			// 
			this.AcceptButton = this.mOK;
			this.CancelButton = this.mCancel;
			this.ClientSize = new System.Drawing.Size(508, 416);
			this.Controls.Add(this.mPreview);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.mShow);
			this.Controls.Add(this.mTable);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mFormat);
			this.Controls.Add(this.mLabel);
			this.Controls.Add(this.mCancel);
			this.Controls.Add(this.mOK);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(366, 359);
			this.Name = "EditFormatDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Cross-Reference Format";
			((System.ComponentModel.ISupportInitialize)(this.mTable)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion

	}
}
