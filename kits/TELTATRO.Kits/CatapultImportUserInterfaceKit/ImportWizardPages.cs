using System;
using System.Linq;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultImportUserInterfaceKit
{
    /// <summary>
    /// A page of an import wizard: each of its fields shows and sets one value of the wizard's
    /// property bag (the root dialog's), named by its key ("attribute_Name").
    /// </summary>
    public abstract class ImportWizardPage : Dialog
    {
        protected readonly FlowLayoutPanel Fields = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        protected ImportWizardPage()
        {
            Controls.Add(Fields);
        }

        protected PropertyBag Bag => RootDialog.PropertyBag;

        protected CheckBox AddCheckBox(string key, string text)
        {
            var box = new CheckBox { Name = key, Text = text, AutoSize = true };
            Fields.Controls.Add(box);
            box.CheckedChanged += (o, e) => Bag[key] = box.Checked;
            return box;
        }

        protected TextBox AddTextBox(string key, string label)
        {
            Fields.Controls.Add(new Label { Text = label, AutoSize = true });
            var box = new TextBox { Name = key, Width = 560 };
            Fields.Controls.Add(box);
            box.TextChanged += (o, e) => Bag[key] = box.Text;
            return box;
        }

        /// <summary>
        /// Shows the bag's values in the page's fields.
        /// </summary>
        protected override void OnDialogVisible(EventArgs e)
        {
            base.OnDialogVisible(e);
            foreach (Control control in Fields.Controls)
            {
                if (control is CheckBox box)
                    box.Checked = Bag.GetBoolean(box.Name, false);
                else if (control is TextBox text)
                    text.Text = Bag.GetString(text.Name) ?? string.Empty;
            }
        }
    }

    /// <summary>
    /// The project the import goes to: its name and folder.
    /// </summary>
    public class ImportEnterProjectInfoDialogPage : ImportWizardPage
    {
        public ImportEnterProjectInfoDialogPage(string importType)
        {
            Text = StringManager.Get(typeof(ImportEnterProjectInfoDialogPage), 1, "Project");
            AddTextBox("attribute_Name", StringManager.Get(typeof(ImportEnterProjectInfoDialogPage), 2, "Project name:"));
            AddTextBox("attribute_Folder", StringManager.Get(typeof(ImportEnterProjectInfoDialogPage), 3, "Project folder:"));
        }

        /// <summary>
        /// Whether the import makes a new project (else it goes into the open one).
        /// </summary>
        public bool ForNewProject { get; set; }

        /// <summary>
        /// The project file; setting it shows its name and folder.
        /// </summary>
        public IUrl ProjectUrl
        {
            set
            {
                Bag["attribute_Name"] = value.NameWithoutExtension;
                Bag["attribute_Folder"] = System.IO.Path.GetDirectoryName(value.ToFileSystemPath());
            }
        }
    }

    /// <summary>
    /// The files to import, '|'-separated (attribute_SourceFiles), typed or added with the file
    /// dialog.
    /// </summary>
    public class ImportSelectSourceFilesDialogPage : ImportWizardPage
    {
        public ImportSelectSourceFilesDialogPage(string importType)
        {
            Text = StringManager.Get(typeof(ImportSelectSourceFilesDialogPage), 1, "Source Files");
            var files = AddTextBox("attribute_SourceFiles", string.Format(StringManager.Get(typeof(ImportSelectSourceFilesDialogPage), 2, "{0} files to import (separated by '|'):"), importType));
            var add = new Button { Name = "Add", Text = StringManager.Get(typeof(ImportSelectSourceFilesDialogPage), 3, "Add Files..."), AutoSize = true };
            Fields.Controls.Add(add);
            add.Click += (o, e) =>
            {
                using (var dialog = ComponentLoader.TryLoadFileDialog())
                {
                    dialog.MultiSelect = true;
                    if (dialog.Run(this) == DialogResult.OK)
                        files.Text = string.Join("|", files.Text.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Concat(dialog.SelectedUrls.Select(url => url.ToFileSystemPath())).Distinct());
                }
            };
        }
    }

    /// <summary>
    /// The import's options: the true/false values of the wizard's bag (attribute_*), but the
    /// styles page's.
    /// </summary>
    public class ImportOptionsDialogPage : ImportWizardPage
    {
        public ImportOptionsDialogPage()
        {
            Text = StringManager.Get(typeof(ImportOptionsDialogPage), 1, "Options");
        }

        protected override void OnDialogVisible(EventArgs e)
        {
            if (Fields.Controls.Count == 0)
            {
                foreach (var path in Bag.Paths.Where(p => p.Path.StartsWith("attribute_") && Bag[p] is bool && p.Path != "attribute_PreserveSourceStyles").ToList())
                    AddCheckBox(path.Path, path.Path.Substring("attribute_".Length));
            }
            base.OnDialogVisible(e);
        }
    }

    /// <summary>
    /// The styles of the import: the sources' own, and the project's stylesheet to use.
    /// </summary>
    public class ImportSelectStylesDialogPage : ImportWizardPage
    {
        public ImportSelectStylesDialogPage()
        {
            Text = StringManager.Get(typeof(ImportSelectStylesDialogPage), 1, "Styles");
            AddCheckBox("attribute_PreserveSourceStyles", StringManager.Get(typeof(ImportSelectStylesDialogPage), 2, "Keep the sources' styles"));
            AddTextBox("attribute_Stylesheet", StringManager.Get(typeof(ImportSelectStylesDialogPage), 3, "Stylesheet:"));
        }
    }
}
