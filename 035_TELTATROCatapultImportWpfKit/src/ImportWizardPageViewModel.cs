/*
 * A wizard page tied to a typed importer. It reaches the importer through the parent
 * ImportWizardViewModel and enables non-filter pages only once the import file holds files. It
 * also records validation errors under a control name or a plain string so the parent wizard can
 * re-evaluate CanFinish.
 */
namespace TELTATRO.CatapultImportWpfKit
{
    using TELTATRO.CommonInterfacesKit;
    using TELTATRO.CoreKit;
    using System.Windows.Controls;

    public class ImportWizardPageViewModel<T> : PageViewModel<WizardViewModel> where T : ImporterViewModel
    {
        /// <summary>
        /// Null when the parent is not an ImportWizardViewModel or its importer is not a T.
        /// </summary>
        public T Importer => ((ParentWizard as ImportWizardViewModel)?.Importer) as T;

        /// <summary>
        /// Filter pages are always enabled; any other page stays disabled while the file list is
        /// empty.
        /// </summary>
        public override bool IsEnabled => Type == PageType.Filter ? true : ((ImporterViewModel)Importer).ImportFile.Files.Count > 0;

        public bool IsScanning => ((ImporterViewModel)Importer).IsScanning;

        /// <summary>
        /// Subscribes to the file collection so each add or remove re-raises IsEnabled and
        /// CanFinish; Importer and its ImportFile must already be set on the parent when a page is
        /// built.
        /// </summary>
        public ImportWizardPageViewModel(WizardViewModel parentWizard, PageType type, string name, string title) 
            : base(parentWizard, type, name, title)
        {
            ((ImporterViewModel)Importer).ImportFile.Files.CollectionChanged += (sender, e) => UpdateIsEnabled();
        }

        protected void UpdateIsEnabled()
        {
            OnPropertyChanged(nameof(IsEnabled));
            ParentWizard.ExecutePropertyChanged(nameof(WizardViewModel.CanFinish));
        }

        public override void OnValidationChanged(object sender, ValidationErrorEventArgs e)
        {
            // Unlike the base page, a plain string sender is accepted as the error name.
            var name = (sender as Control)?.Name ?? sender as string;
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            // A null event argument clears every error recorded for this page.
            if (e == null)
            {
                Errors.Clear();
            }
            else
            {
                if (e.Action == ValidationErrorEventAction.Added)
                {
                    Errors.Add(name);
                }

                if (e.Action == ValidationErrorEventAction.Removed)
                {
                    Errors.Remove(name);
                }
            }
            ParentWizard.ExecutePropertyChanged(nameof(WizardViewModel.CanFinish));
        }
    }
}
