/*
 * Edits an auto-number format string with a live preview, a table of commands that can be
 * inserted, and optional position, offset and span-class settings. OnDialogInit fills the position
 * and class lists, builds the command table and loads the command categories from mDatabase into
 * mShow. Choosing a category refills the table through LoadCategory. Double-clicking a row inserts
 * that row's template into mFormat. When OnUpdateUI is raised for mFormat, UpdatePreview runs the
 * text through Formatter and shows the result in mPreview. The controls sync to block-style
 * properties through GetSyncName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using TELTATRO.AppKit;
using TELTATRO.ControlsKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlFormatKit;
using S = TELTATRO.XmlFormatUserInterfaceKit.LocalStrings;  // 028's string class is LocalStrings


namespace TELTATRO.XmlFormatUserInterfaceKit
{
	public class EditAutoNumberFormatDialog : Dialog
	{
		public CssComputedStylesheet Stylesheet { get; set; }
		
		public Formatter Formatter { get; set; }
		
		/// <summary>
		/// Reads and writes the mPosition combo box directly, so it works only after
		/// InitializeComponent has created the controls in the constructor.
		/// </summary>
		public string Position { get { return GetControlString(mPosition); } set { SetControl(mPosition, value); } }
		
		public string XmlFormat { get { return GetControlString(mFormat); } set { SetControl(mFormat, value); } }

		/// <summary>
		/// Checked only in OnDialogInit, so it must be set before the dialog initializes. When
		/// false, the position, offset and span-class controls and their labels are hidden, but
		/// their lists are still filled.
		/// </summary>
		public bool EnablePosition { get; set; } = true;

		public EditAutoNumberFormatDialog()
		{
			InitializeComponent();
			// The preview formatter gets its own four counter managers. A caller that assigns
			// Formatter later replaces all of these with its own.
			Formatter = new Formatter();
			Formatter.CounterManager = new CounterManager();
			Formatter.SectionCounterManager = new CounterManager();
			Formatter.ChapterCounterManager = new CounterManager();
			Formatter.GlobalCounterManager = new CounterManager();
			HelpSystemCSHID = "Auto_Number_Format_Dialog";
			SetControlProperty(mFormat, "SupportsNonBreakingChars", true);
		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			mOK.Text = AppKit.SharedStrings.DialogOK;
			mCancel.Text = AppKit.SharedStrings.DialogCancel;
			mLabel.Text = S.Get(12, "Enter format (preview below):");
			label1.Text = S.Get(13, "Available commands:");
			label2.Text = S.Get(14, "(Double-click command to insert)");
			mPositionLabel.Text = S.Get(15, "Position:");
			mOffsetLabel.Text = S.Get(16, "Offset:");
			mTagClassLabel.Text = S.Get(17, "Span Class:");
			Text = S.Get(18, "Auto-Number Format");
			Text = S.Get(84, "Auto-Number Format");
		}
		

		public override object GetControl1(Control c)
		{
			// The format value is escaped when it is read and unescaped when it is written. The
			// text box holds the unescaped text, while the dialog's values use the escaped form.
			if (c == mFormat) return StringHelpers.TorbeTraFormatEscape(base.GetControl1(c));
			else return base.GetControl1(c);
		}
		

		public override void SetControl1(Control c, object val)
		{
			if (c == mFormat) base.SetControl1(c, StringHelpers.TorbeTraFormatUnescape(val));
			else base.SetControl1(c, val);
		}
		

		public override DialogPropertyPath GetSyncName(Control c)
		{
			const string s = "block-style";
			// Each of the four controls maps to one property under "block-style". Any other
			// control falls through to the base mapping.
			if (c == mPosition) return new DialogPropertyPath(s, "mc-auto-number-position");
			else if (c == mOffset) return new DialogPropertyPath(s, "mc-auto-number-offset");
			else if (c == mFormat) return new DialogPropertyPath(s, "mc-auto-number-format");
			else if (c == mTagClass) return new DialogPropertyPath(s, "mc-auto-number-class");
			else return base.GetSyncName(c);
		}

		
		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);
			if (!EnablePosition)
			{
				mPosition.Hide();
				mPositionLabel.Hide();
				mOffset.Hide();
				mOffsetLabel.Hide();
				mTagClass.Hide();
				mTagClassLabel.Hide();
			}
			// The default entry is added before the named positions, so it is always listed first.
			// "none" is always added last, including in the TorbeTra60 case where the float and
			// frame positions are left out.
			AddDefaultList(mPosition);
			AddList(mPosition, "inside-head", S.Get(3, "Inside Head"));
			AddList(mPosition, "outside-head", S.Get(4, "Outside Head"));
			AddList(mPosition, "inside-tail", S.Get(5, "Inside Tail"));
			AddList(mPosition, "outside-tail", S.Get(6, "Outside Tail"));
			if (!Branding.MatchesVersion(BrandVersion.TorbeTra60))
			{
				AddList(mPosition, "float-left", S.Get(51, "Float Left"));
				AddList(mPosition, "float-right", S.Get(52, "Float Right"));
				AddList(mPosition, "outside-frame", S.Get(53, "Outside Frame"));
				AddList(mPosition, "outside-frame-left", S.Get(54, "Outside Frame (Left Side)"));
				AddList(mPosition, "outside-frame-right", S.Get(55, "Outside Frame (Right Side)"));
			}
			AddList(mPosition, "none", S.Get(7, "None"));
			// Only mTagClass is cleared before filling. Its default entry comes first, followed by
			// the span classes that Stylesheet collects, when a stylesheet is set.
			ClearList(mTagClass);
			AddDefaultList(mTagClass);
			if (Stylesheet != null)
			{
				StringList lst = new StringList();
				Stylesheet.CollectClasses("span", lst);
				AddList(mTagClass, lst, false);
			}
			mTable.AllowUserToAddRows = false;
			mTable.AllowUserToDeleteRows = false;
			mTable.AllowUserToOrderColumns = false;
			mTable.AllowUserToResizeColumns = true;
			mTable.AllowUserToResizeRows = false;
			mTable.BackgroundColor = Color.White;
			mTable.RowHeadersVisible = false;
			mTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			mTable.MultiSelect = false;
			// Command and Description size to their content and Filler takes the remaining width.
			// Only Description can be resized by the user.
			DataGridViewTextBoxColumn dg1 = new DataGridViewTextBoxColumn();
			dg1.Name = "Command";
			dg1.HeaderText = S.Get(8, "Command");
			dg1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dg1.Resizable = DataGridViewTriState.False;
			dg1.ReadOnly = true;
			mTable.Columns.Add(dg1);
			DataGridViewTextBoxColumn dg2 = new DataGridViewTextBoxColumn();
			dg2.Name = "Description";
			dg2.HeaderText = S.Get(9, "Description");
			dg2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dg2.Resizable = DataGridViewTriState.True;
			dg2.ReadOnly = true;
			mTable.Columns.Add(dg2);
			DataGridViewTextBoxColumn dg3 = new DataGridViewTextBoxColumn();
			dg3.Name = "Filler";
			dg3.HeaderText = "";
			dg3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dg3.Resizable = DataGridViewTriState.False;
			dg3.ReadOnly = true;
			mTable.Columns.Add(dg3);
			mTable.CellDoubleClick += new DataGridViewCellEventHandler(TableCellDoubleClick);
			mDatabase = new XmlAutoNumberFormats();
			// "$all$" is listed before the category names that come from enumerating mDatabase.
			AddList(mShow, "$all$", S.Get(10, "Show All"));
			foreach (string cat in mDatabase)
			{
				AddList(mShow, cat, string.Format(S.Get(11, "Show {0} Commands"), cat));
			}
			// OnSelectedIndexChanged is called directly so the command table is filled for the
			// initial "AutoNumber" selection.
			SetControl(mShow, "AutoNumber");
			OnSelectedIndexChanged(mShow);
		}
		
		
		protected override void OnDialogVisible(EventArgs e)
		{
			base.OnDialogVisible(e);
			// The preview is built once the dialog is visible, and focus goes to the format box
			// for typing.
			UpdatePreview();
			mFormat.Select();
		}


		protected override void OnSelectedIndexChanged(Control c)
		{
			if (c == mShow)
			{
				string s = GetControlString(mShow);
				LoadCategory(s);
			}
			else base.OnSelectedIndexChanged(c);
		}
		
		
		protected override void OnUpdateUI(Control c)
		{
			if (c == mFormat) UpdatePreview();
			else base.OnUpdateUI(c);
		}
		

		void TableCellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A RowIndex of -1 is the column header, which has no template to insert.
			if (e.RowIndex < 0) return;
			string s = mTable.Rows[e.RowIndex].Tag as string;
			// Assigning SelectedText inserts the template at the caret or replaces the current
			// selection. The next two lines then collapse the selection to its end, so the caret
			// sits after the inserted text.
			mFormat.SelectedText = s;
			mFormat.SelectionStart = mFormat.SelectionStart + mFormat.SelectionLength;
			mFormat.SelectionLength = 0;
			mFormat.Focus();
		}


		protected void LoadCategory(string cat)
		{
			mTable.Rows.Clear();
			foreach (XmlNode i in mDatabase[cat])
			{
				// Name and Comment fall back to empty strings. Template falls back to null, so a
				// missing Template becomes the name in braces: Name "chapnum" gives "{chapnum}".
				string name = XmlNodeWrapper.GetAttributeString(i, "Name", "", true, null, true);
				string comment = XmlNodeWrapper.GetAttributeString(i, "Comment", "", true, null, true);
				string template = XmlNodeWrapper.GetAttributeString(i, "Template", null, true, null, true);
				if (template == null)
				{
					template = "{" + name + "}";
				}
				DataGridViewRow step = AddRow(mTable, new object[]{template, comment});
				// The row Tag keeps the template text that TableCellDoubleClick inserts.
				step.Tag = template;
			}
		}


		protected void UpdatePreview()
		{
			StringBuilder html = new StringBuilder();
			html.AppendLine("<?xml version=\"1.0\" encoding=\"utf-16\"?>");
			html.AppendLine("<html>");
			html.AppendLine("<head>");
			html.AppendLine("<style>");
			html.AppendLine("p { margin: 0px; }");
			html.AppendLine("p { font-family: Arial; }");
			html.AppendLine("p { font-size: 10pt; }");
			html.AppendLine("body { margin: 4px; }");
			html.AppendLine("</style>");
			html.AppendLine("</head>");
			html.AppendLine("<body bgcolor='silver'>");
			// The preview formats the raw text-box contents, not the escaped XmlFormat value. The
			// formatted result goes into the span as-is, followed by the shared preview text.
			string s = Formatter.FormatAutoNumber(mFormat.Text);
			html.AppendLine("<p><span>");
			html.Append(s);
			html.Append("</span>");
			html.Append(ControlsKit.SharedStrings.PreviewText);
			html.AppendLine("</p>");
			html.AppendLine("</body>");
			html.AppendLine("</html>");
			
			// One temporary file is created per dialog and then reused. Each update overwrites it
			// and reloads the browser. Encoding.Unicode matches the utf-16 declaration written at
			// the top of the page.
			if (TempUrl == null) TempUrl = Url.GenerateTemporary("htm");
			FileSystem.Shared.WriteToDisk(html.ToString(), TempUrl, Encoding.Unicode);
			mPreview.Navigate(TempUrl.ToString());
			mPreview.Reload();
		}
		
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}
		
		
		void InitializeComponent()
		{
			this.mOK = new System.Windows.Forms.Button();
			this.mCancel = new System.Windows.Forms.Button();
			this.mLabel = new System.Windows.Forms.Label();
			this.mFormat = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.mTable = new TELTATRO.AppKit.DataGridViewEx();
			this.mShow = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.mPreview = new TELTATRO.AppKit.CustomWebBrowser();
			this.mPositionLabel = new System.Windows.Forms.Label();
			this.mPosition = new System.Windows.Forms.ComboBox();
			this.mOffsetLabel = new System.Windows.Forms.Label();
			this.mOffset = new TELTATRO.ControlsKit.CssLengthFlatDropDownButton();
			this.mTagClassLabel = new System.Windows.Forms.Label();
			this.mTagClass = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.mTable)).BeginInit();
			this.SuspendLayout();
			// 
			// mOK
			// 
			this.mOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mOK.Location = new System.Drawing.Point(257, 381);
			this.mOK.Name = "mOK";
			this.mOK.Size = new System.Drawing.Size(75, 23);
			this.mOK.TabIndex = 13;
			this.mOK.Text = "OK";
			// 
			// mCancel
			// 
			this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancel.Location = new System.Drawing.Point(339, 381);
			this.mCancel.Name = "mCancel";
			this.mCancel.Size = new System.Drawing.Size(75, 23);
			this.mCancel.TabIndex = 14;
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
			this.mFormat.Size = new System.Drawing.Size(400, 36);
			this.mFormat.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 115);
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
			this.mTable.Location = new System.Drawing.Point(15, 155);
			this.mTable.Name = "mTable";
			this.mTable.Size = new System.Drawing.Size(399, 164);
			this.mTable.TabIndex = 6;
			// 
			// mShow
			// 
			this.mShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mShow.FormattingEnabled = true;
			this.mShow.Location = new System.Drawing.Point(196, 112);
			this.mShow.Name = "mShow";
			this.mShow.Size = new System.Drawing.Size(218, 21);
			this.mShow.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 139);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(161, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "(Double-click command to insert)";
			// 
			// mPreview
			// 
			this.mPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mPreview.BorderColor = System.Drawing.Color.DarkGray;
			this.mPreview.Location = new System.Drawing.Point(14, 70);
			this.mPreview.MinimumSize = new System.Drawing.Size(20, 20);
			this.mPreview.Name = "mPreview";
			this.mPreview.Padding = new System.Windows.Forms.Padding(1);
			this.mPreview.Size = new System.Drawing.Size(399, 36);
			this.mPreview.TabIndex = 2;
			this.mPreview.Url = "about:blank";
			// 
			// mPositionLabel
			// 
			this.mPositionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mPositionLabel.AutoSize = true;
			this.mPositionLabel.Location = new System.Drawing.Point(13, 346);
			this.mPositionLabel.Name = "mPositionLabel";
			this.mPositionLabel.Size = new System.Drawing.Size(47, 13);
			this.mPositionLabel.TabIndex = 8;
			this.mPositionLabel.Text = "Position:";
			// 
			// mPosition
			// 
			this.mPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mPosition.FormattingEnabled = true;
			this.mPosition.Location = new System.Drawing.Point(76, 343);
			this.mPosition.Name = "mPosition";
			this.mPosition.Size = new System.Drawing.Size(148, 21);
			this.mPosition.TabIndex = 9;
			// 
			// mOffsetLabel
			// 
			this.mOffsetLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mOffsetLabel.AutoSize = true;
			this.mOffsetLabel.Location = new System.Drawing.Point(13, 375);
			this.mOffsetLabel.Name = "mOffsetLabel";
			this.mOffsetLabel.Size = new System.Drawing.Size(38, 13);
			this.mOffsetLabel.TabIndex = 11;
			this.mOffsetLabel.Text = "Offset:";
			// 
			// mOffset
			// 
			this.mOffset.AltHotImage = null;
			this.mOffset.AlwaysUseAltHotState = false;
			this.mOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mOffset.BorderColor = System.Drawing.Color.DarkGray;
			this.mOffset.BorderWidth = 1;
			this.mOffset.Checked = System.Windows.Forms.CheckState.Unchecked;
			this.mOffset.DefaultValue = "1px";
			this.mOffset.DisabledImage = null;
			this.mOffset.DrawChecked = true;
			this.mOffset.EnableDropDownIcon = true;
			this.mOffset.HighlightHot = false;
			this.mOffset.HotImage = null;
			this.mOffset.Image = null;
			this.mOffset.ImageIndex = 0;
			this.mOffset.ImageList = null;
			this.mOffset.Location = new System.Drawing.Point(76, 370);
			this.mOffset.Name = "mOffset";
			this.mOffset.Padding = new System.Windows.Forms.Padding(1);
			this.mOffset.RotateImageOnChecked = false;
			this.mOffset.Size = new System.Drawing.Size(148, 21);
			this.mOffset.TabIndex = 12;
			this.mOffset.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.mOffset.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.mOffset.UseAltHotState = false;
			this.mOffset.Value = null;
			// 
			// mTagClassLabel
			// 
			this.mTagClassLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mTagClassLabel.AutoSize = true;
			this.mTagClassLabel.Location = new System.Drawing.Point(254, 327);
			this.mTagClassLabel.Name = "mTagClassLabel";
			this.mTagClassLabel.Size = new System.Drawing.Size(63, 13);
			this.mTagClassLabel.TabIndex = 7;
			this.mTagClassLabel.Text = "Span Class:";
			// 
			// mTagClass
			// 
			this.mTagClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mTagClass.FormattingEnabled = true;
			this.mTagClass.Location = new System.Drawing.Point(257, 343);
			this.mTagClass.Name = "mTagClass";
			this.mTagClass.Size = new System.Drawing.Size(157, 21);
			this.mTagClass.TabIndex = 10;
			// 
			// EditAutoNumberFormatDialog
			// 
			this.AcceptButton = this.mOK;
			this.CancelButton = this.mCancel;
			this.ClientSize = new System.Drawing.Size(426, 416);
			this.Controls.Add(this.mTagClass);
			this.Controls.Add(this.mOffset);
			this.Controls.Add(this.mOffsetLabel);
			this.Controls.Add(this.mPosition);
			this.Controls.Add(this.mPositionLabel);
			this.Controls.Add(this.mPreview);
			this.Controls.Add(this.mShow);
			this.Controls.Add(this.mTable);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mFormat);
			this.Controls.Add(this.mLabel);
			this.Controls.Add(this.mCancel);
			this.Controls.Add(this.mOK);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.mTagClassLabel);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(434, 370);
			this.Name = "EditAutoNumberFormatDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Auto-Number Format";
			((System.ComponentModel.ISupportInitialize)(this.mTable)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Holds the command categories. It is created in OnDialogInit and indexed by category name
		/// in LoadCategory.
		/// </summary>
		XmlFormatsBase mDatabase;
		System.ComponentModel.IContainer components;
		System.Windows.Forms.Button mOK;
		System.Windows.Forms.Button mCancel;
		System.Windows.Forms.Label mLabel;
		System.Windows.Forms.TextBox mFormat;
		System.Windows.Forms.Label label1;
		/// <summary>
		/// Declared as DataGridView but constructed as DataGridViewEx in InitializeComponent.
		/// </summary>
		System.Windows.Forms.DataGridView mTable;
		System.Windows.Forms.ComboBox mShow;
		System.Windows.Forms.Label label2;
		TELTATRO.AppKit.CustomWebBrowser mPreview;
		System.Windows.Forms.Label mPositionLabel;
		System.Windows.Forms.ComboBox mPosition;
		System.Windows.Forms.Label mOffsetLabel;
		TELTATRO.ControlsKit.CssLengthFlatDropDownButton mOffset;
		System.Windows.Forms.Label mTagClassLabel;
		System.Windows.Forms.ComboBox mTagClass;
	}
}
