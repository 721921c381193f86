using System;
using System.Globalization;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlFormatUserInterfaceKit
{
	/// <summary>
	/// Edits a date/time variable's definition: which date it shows (now, or when the file was
	/// created or last changed) and the format it shows it in (a .NET date format such as
	/// "MMMM d, yyyy"), with a sample of the result. After OK, VariableFormatValue and
	/// VariableTypeValue hold the choice. (The part's callers name this dialog; it was not in the
	/// part.)
	/// </summary>
	public class EditFormatVariableDialog : Dialog
	{
		private readonly ComboBox mType = new ComboBox { Name = "mType", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
		private readonly TextBox mFormat = new TextBox { Name = "mFormat", Dock = DockStyle.Top };
		private readonly Label mSample = new Label { Name = "mSample", Dock = DockStyle.Top, AutoSize = false, Height = 24 };

		public EditFormatVariableDialog(string variableName, string format, DataGridView grid, string type, object arg5)
		{
			var content = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(8) };
			content.Controls.Add(new Label { Text = LocalStrings.Get(86, "Date:"), AutoSize = true });
			content.Controls.Add(mType);
			content.Controls.Add(new Label { Text = LocalStrings.Get(87, "Format:"), AutoSize = true });
			content.Controls.Add(mFormat);
			content.Controls.Add(mSample);
			mType.Width = mFormat.Width = mSample.Width = 320;
			LayOutWithButtons(content, SharedStrings.DialogOK, SharedStrings.DialogCancel);
			ClientSize = new System.Drawing.Size(360, 210);
			Text = string.Format(LocalStrings.Get(88, "Date/Time Variable {0}"), variableName);
			HelpSystemCSHID = "Variables_Dialog";

			mType.Items.Add(new DialogItem(VariableType.DateTime, LocalStrings.Get(89, "Current date/time")));
			mType.Items.Add(new DialogItem(VariableType.CreatedDateTime, LocalStrings.Get(90, "Date/time the file was created")));
			mType.Items.Add(new DialogItem(VariableType.ModifiedDateTime, LocalStrings.Get(91, "Date/time the file was last changed")));
			VariableType current;
			if (!Enum.TryParse(type, out current) || current == VariableType.NoDefinitionType)
				current = VariableType.DateTime;
			SetControl(mType, current);
			mFormat.Text = format ?? string.Empty;
			mFormat.TextChanged += (o, e) => ShowSample();
			ShowSample();
		}

		public bool DialogOK => DialogResult == DialogResult.OK;

		public string VariableFormatValue => mFormat.Text;

		public VariableType VariableTypeValue => (VariableType)GetControl(mType);

		protected override void OnValidateInput(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidateInput(e);
			if (!e.Cancel && Sample() == null)
			{
				UA.ReportException(string.Format(LocalStrings.Get(92, "'{0}' is not a date/time format."), mFormat.Text));
				e.Cancel = true;
			}
		}

		private void ShowSample()
		{
			mSample.Text = Sample() ?? string.Empty;
		}

		private string Sample()
		{
			try
			{
				return DateTime.Now.ToString(string.IsNullOrEmpty(mFormat.Text) ? "d" : mFormat.Text, CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
				return null;
			}
		}
	}
}
