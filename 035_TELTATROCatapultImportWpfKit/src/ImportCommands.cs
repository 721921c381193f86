/*
 * Gives shared access to each import wizard command. Every property calls Singleton.FromType for
 * its command class. Responders such as ImportFilesListView and ImportProjectInfo pick handlers by
 * testing the command's type, not by comparing instances.
 */
using TELTATRO.CoreKit;
using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	public static class ImportCommands
	{
		public static Command ImportIntoNewProject => Singleton.FromType<ImportIntoNewProjectCommand>();
		public static Command ImportIntoExistingProject => Singleton.FromType<ImportIntoExistingProjectCommand>();
		public static Command SelectNewProjectFolder => Singleton.FromType<SelectNewProjectFolderCommand>();
		/// <summary>
		/// The property name leaves out "Import", but the command class is
		/// SelectExistingProjectImportFolderCommand.
		/// </summary>
		public static Command SelectExistingProjectFolder => Singleton.FromType<SelectExistingProjectImportFolderCommand>();
		public static Command SelectStylesheet => Singleton.FromType<SelectStylesheetCommand>();
		public static Command FileOpen => Singleton.FromType<FileOpenCommand>();
		public static Command AddFile => Singleton.FromType<AddFileCommand>();
		public static Command RemoveFile => Singleton.FromType<RemoveFileCommand>();
		public static Command AddFolder => Singleton.FromType<AddFolderCommand>();
		public static Command EditMoveUp => Singleton.FromType<EditMoveUpCommand>();
		public static Command EditMoveDown => Singleton.FromType<EditMoveDownCommand>();
		public static Command DiscardImportStylesCommand => Singleton.FromType<DiscardImportStylesCommand>();
		public static Command RestoreDefaults => Singleton.FromType<RestoreDefaultsCommand>();
		public static Command Finish => Singleton.FromType<FinishCommand>();
		public static Command Cancel => Singleton.FromType<CancelCommand>();
	}
}
