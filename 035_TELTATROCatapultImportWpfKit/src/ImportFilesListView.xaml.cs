/*
 * Code-behind for the import file list: it adds, removes, moves and opens the files the importer
 * will import. OnCommand is the command router's entry point and sends each known command type to
 * its handler. Every handler runs in two modes: when cc.InUpdate is set it only sets Enabled (and,
 * for folders, Visible); otherwise it does the work. Each edit to the list runs between an
 * importer operation start and OperationManager.EndOperation, in try/finally, so the operation is
 * closed even if the edit throws. ViewModel and Importer are worked out again from DataContext on
 * every access.
 */
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.ControlsKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit.Extensions;
using TELTATRO.CssKit;
using TELTATRO.WpfKit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Form = System.Windows.Forms;
using TELTATRO.WindowsApiCodePackKit.Extensions;

namespace TELTATRO.CatapultImportWpfKit
{
	public partial class ImportFilesListView : UserControl, IResponder, IResponderController
	{
		/// <summary>
		/// Null when the DataContext is not a wizard page view model.
		/// </summary>
		private PageViewModel<WizardViewModel> ViewModel => (DataContext as PageViewModel<WizardViewModel>);
		/// <summary>
		/// Null when there is no view model or its parent wizard is not an ImportWizardViewModel.
		/// Handlers test this in update mode before they use it.
		/// </summary>
		private ImporterViewModel Importer => (ViewModel?.ParentWizard as ImportWizardViewModel)?.Importer;

		#region Constructors

		public ImportFilesListView()
		{
			InitializeComponent();
		}

		#endregion

		#region IResponder

		public IResponder GetNextResponder() => CommandRouter.FindNextResponder(this);
		public IResponder GetFirstResponder() => this;
		public void UpdateUI() {}

		public bool OnCommand(CommandContext cc)
		{
			if (cc.Command is FileOpenCommand) return OnFileOpenCommand(cc);
			else if (cc.Command is AddFileCommand) return OnAddFileCommand(cc);
			else if (cc.Command is RemoveFileCommand) return OnRemoveFileCommand(cc);
			else if (cc.Command is AddFolderCommand) return OnAddFolderCommand(cc);
			else if (cc.Command is EditMoveDownCommand) return OnEditMoveDownCommand(cc);
			else if (cc.Command is EditMoveUpCommand)	return OnEditMoveUpCommand(cc);
			return false;
		}

		/// <summary>
		/// Enabled only while at least one Url is selected. When run, selected items whose folder
		/// or file no longer exists on disk are skipped, and each remaining path goes to
		/// FileSystem.Shared.SendFile with "default".
		/// </summary>
		private bool OnFileOpenCommand(CommandContext cc)
		{
			var items = ImportFiles?.SelectedItems?.OfType<Url>()?.ToList();

			if (cc.InUpdate)
			{
				cc.Enabled = (items != null) && (items.Count > 0);
				return true;
			}

			foreach (var item in items)
			{
				var filePath = new Url(item);

				if (filePath != null)
				{
					var isDir = filePath.IsFolderPath;
					if ((isDir && !filePath.DoesDirectoryExist()) || (!isDir && !filePath.DoesFileExist()))
					{
						continue;
					}

					FileSystem.Shared.SendFile("default", filePath);
				}
			}


			return true;
		}

		/// <summary>
		/// Enabled whenever an importer is present. Runs a multi-select dialog for existing files
		/// only, filtered by the importer's FileFilter. Selected items are added to
		/// ImportFile.Files, and the folder is saved for next time.
		/// </summary>
		private bool OnAddFileCommand(CommandContext cc)
		{
			var importer = (ViewModel?.ParentWizard as ImportWizardViewModel)?.Importer;

			if (cc.InUpdate)
			{
				cc.Enabled = (importer != null);
				return true;
			}
			
			using (var dialog = ComponentLoader.TryLoadFileDialog())
			{
				dialog.MultiSelect = true;
				dialog.CanSelectFolder = false;
				dialog.CheckFileExists = true;
				dialog.Filter = importer.FileFilter;
				// The last folder is shared with OnAddFolderCommand under "SaveFileLastFolder". If
				// that folder no longer exists, it is ignored and the dialog keeps its own start
				// directory.
				var lastFolder = importer.Registry.GetString("SaveFileLastFolder", null);
				if ((lastFolder != null) && FileSystem.Shared.DoesDirectoryExist(new Url(lastFolder)))
				{
					dialog.InitialDirectory = lastFolder;
				}

				if (dialog.Run(this.GetWin32Window()) == Form.DialogResult.OK)
				{
					var urls = new UrlList();
					// A single selected folder URL is kept along with the selected file URLs.
					if ((dialog.SelectedUrl != null) && (dialog.SelectedUrl.IsFolderPath))
					{
						urls.Add((Url)dialog.SelectedUrl);
					}

					if (dialog.SelectedUrls != null)
					{
						urls.AddRange(dialog.SelectedUrls);
					}

					try
					{
						importer.StartEditFilesOperation(S.Get(52,"Add files"));

						// Shortcuts are resolved before they are added. AddUnique means picking a
						// file already in the list does not add it twice.
						foreach (var url in urls.ToResolvedShortcuts())
						{
							importer.ImportFile.Files.AddUnique(url);
						}

						// Stores the folder that holds the dialog's FileName, so the next Add file
						// dialog opens there.
						var urlString = new Url(dialog.FileName).ToFolderPath();
						importer.Registry.Set("SaveFileLastFolder", urlString);
					}
					finally
					{
						importer.OperationManager.EndOperation();
					}

					ImportFiles.Focus();
				}
			}

			return true;
		}

		/// <summary>
		/// Visible only when the importer's document type is Markdown, and enabled whenever an
		/// importer exists. A null folder from SelectFolder, such as after a cancel, leaves the
		/// list and registry as they are.
		/// </summary>
		private bool OnAddFolderCommand(CommandContext cc)
		{
			var importer = (ViewModel?.ParentWizard as ImportWizardViewModel)?.Importer;

			if (cc.InUpdate)
			{
				cc.Enabled = (importer != null);
				cc.Visible = (importer != null) ? importer.DocumentType == DocumentType.Markdown : false;
				return true;
			}

			var folder = Dialog.SelectFolder(null, "Add Folder");
			if (folder != null)
			{
				try
				{
					importer.StartEditFilesOperation(S.Get(92, "Add folder"));
					importer.ImportFile.Files.AddUnique(folder as Url);

					importer.Registry.Set("SaveFileLastFolder", folder.ToFileSystemPath());
				}
				finally
				{
					importer.OperationManager.EndOperation();
				}

				ImportFiles.Focus();
			}

			return true;
		}

		/// <summary>
		/// Enabled only with a non-empty selection and an importer. Files are removed only when
		/// ItemsSource is an IUrlList; otherwise the operation still starts and ends but nothing
		/// changes.
		/// </summary>
		private bool OnRemoveFileCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = CanModifyImportFiles(Importer);
				return true;
			}

			try
			{
				Importer.StartEditFilesOperation(S.Get(53, "Remove files"));
				if (ImportFiles.ItemsSource is IUrlList files)
				{
					// The walk goes from the last selected item to the first. If removing an item
					// from the source also drops it from SelectedItems, the indices still to be
					// visited stay valid.
					for (int i = ImportFiles.SelectedItems.Count - 1; i >= 0; i--)
					{
						if (ImportFiles.SelectedItems[i] is Url item)
						{
							files.Remove(item);
						}
					}
				}
			}
			finally
			{
				Importer.OperationManager.EndOperation();
			}

			return true;
		}

		private bool OnEditMoveDownCommand(CommandContext cc)
		{
			return OnEditMoveCommand(cc, false);
		}

		private bool OnEditMoveUpCommand(CommandContext cc)
		{
			return OnEditMoveCommand(cc, true);
		}

		/// <summary>
		/// Moves the whole selection as one contiguous block, one step up or down from its topmost
		/// item. For example, with [A,B,C,D], B and D selected, and moving up: the target index is
		/// 0, removal gives [A,C], then B goes in at 0 and D at 1, giving [B,D,A,C].
		/// </summary>
		private bool OnEditMoveCommand(CommandContext cc, bool moveUp)
		{
			var files = (IUrlList) ImportFiles?.ItemsSource;
			var indicies = GetOrderedSelectedIndices();
			// The indices come sorted, so indicies[0] is the topmost selected row; -1 when nothing
			// is selected.
			var index	= indicies.Any() ? indicies[0] : -1;

			if (cc.InUpdate)
			{
				// Up needs the topmost selection below row 0; down needs the row after it to
				// exist.
				cc.Enabled = CanModifyImportFiles(Importer) &&
							 indicies.Any() &&
							 ((moveUp && ((index -1) >= 0)) || (!moveUp && ((index+1) < files.Count)));
				return true;
			}

			string message = moveUp ? S.Get(54, "Move file up") : S.Get(55, "Move file down");
			if (moveUp)
			{
				index--;
			}
			else
			{
				index++;
			}

			try
			{
				Importer.OperationManager.StartOperation(message);

				// The ordered copy is taken before removal: IndexOf needs the items still in the
				// list, and removing them may also drop them from SelectedItems.
				var copy = new List<Url>(ImportFiles.SelectedItems.Cast<Url>().OrderBy(u => files.IndexOf(u)));

				// Removing from the highest index down keeps the lower indices still to be removed
				// valid.
				for (int i = indicies.Count - 1; i >= 0; i--)
				{
					files.RemoveAt(indicies[i]);
				}

				foreach (Url item in copy)
				{
					// When the target is past the end after removal, the item is appended. For
					// example, moving B down in [A,B,C] gives target 2 against [A,C], so B is
					// added last.
					if (index < files.Count)
					{
						files.Insert(index, item);
					}
					else
					{
						files.Add(item);
					}
					// Selects each moved item again so the block stays selected at its new place.
					ImportFiles.SelectedItems.Add(item);

					// Advances the target so the next item lands right after the one just placed,
					// keeping the block contiguous.
					if (index + 1 <= files.Count)
					{
						index++;
					}
				}
			}
			finally
			{
				Importer.OperationManager.EndOperation();
			}

			ImportFiles.Focus();
			return true;
		}

		// Returns an ordered list of indicies of selected items in ListView
		private List<int> GetOrderedSelectedIndices()
		{
			// Each selected item is mapped to its position in ItemsSource. The result is empty
			// when ItemsSource is not an IUrlList, which disables the move commands.
			var indices = new List<int>();
			if (ImportFiles?.ItemsSource is IUrlList) {
				for (int i = 0; i < ImportFiles.SelectedItems.Count; i++)
				{
					indices.Add(((IUrlList)ImportFiles.ItemsSource).IndexOf((Url)ImportFiles.SelectedItems[i]));
				}
			}
			return indices.OrderBy((x) => { return x; }).ToList();
		}
		#endregion Responders

		#region Private API
		/// <summary>
		/// A null ImportFiles or SelectedItems makes the lifted comparison false, so this returns
		/// false as well.
		/// </summary>
		private bool CanModifyImportFiles(ImporterViewModel importer)
		{
			return ((ImportFiles?.SelectedItems?.Count > 0) && (importer != null));
		}
		#endregion
	}
}
