/*
 * View model for the styles import settings page. It passes the importer's IsScanning change on as
 * its own, and sends start-new-topic requests to the StylesImporter. When the importer does not
 * implement IStylesImporterProvider, or has no StylesImporter, these requests do nothing.
 */
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using System.ComponentModel;

namespace TELTATRO.CatapultImportWpfKit
{
	public class StylesImportSettingsPageViewModel : ImportWizardPageViewModel<ImporterViewModel>
	{
		#region Constructor
		public StylesImportSettingsPageViewModel(WizardViewModel parentWizard, PageType type, string name, string title) : base(parentWizard, type, name, title)
		{
			// Importer is dereferenced right after the base constructor runs, so it must already
			// be non-null by then.
			Importer.PropertyChanged += Importer_PropertyChanged;
		}
		#endregion

		#region Event Handlers
		void Importer_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsScanning") OnPropertyChanged("IsScanning");
		}
		#endregion Event Handlers

		#region Public API
		/// <summary>
		/// Passes the flag to the styles importer; the default is true.
		/// </summary>
		public void StartNewTopics(bool startNewTopics = true)
		{
			(Importer as IStylesImporterProvider)?.StylesImporter?.StartNewTopics(startNewTopics);
		}

		public void StartNewTopic()
		{
			(Importer as IStylesImporterProvider)?.StylesImporter?.StartNewTopic();
		}
		#endregion Public API
	}
}
