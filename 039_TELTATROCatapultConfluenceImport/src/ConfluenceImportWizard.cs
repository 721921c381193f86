/*
 * Adapts a one-page Confluence import screen to the IWizard contract. The constructor creates the
 * view model, hosts its WPF view in a single dialog page, and subscribes to the view model's
 * property changes so that CanFinish changes are passed on as CanFinishChanged. Finishing awaits
 * the view model's import, and CleanUp passes through to the view model.
 */
using TELTATRO.AppKit;
using TELTATRO.CatapultConfluenceImportKit;
using TELTATRO.CatapultImportUserInterfaceKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public class ConfluenceImportWizard : IWizard
    {
        public WizardDialog ParentWizard { get; set; }

        ConfluenceImportWizardViewModel _viewModel;

        public IList<Dialog> Pages { get; private set; }

        public bool CanFinish => _viewModel.CanFinish;

        public ConfluenceImportWizard(
            IImportFile importFile,
            PropertyBag propertyBag,
            bool openedFromEditor,
            bool isInNewProjectWizard = false)
        {
            _viewModel = new ConfluenceImportWizardViewModel(importFile, propertyBag, openedFromEditor, true, isInNewProjectWizard);
            _viewModel.PropertyChanged += WizardViewModel_PropertyChanged;

            // The page's Name must match the name that GetFirstPage returns, so that the wizard
            // can find this page as its starting page.
            var page1 = new ElementHostDialog(new ConfluenceImportWizardView(_viewModel))
            {
                Name = ConfluenceImportWizardView.DefaultName
            };

            Pages = new List<Dialog>();
            Pages.Add(page1);
        }

        public string GetFirstPage()
        {
            return ConfluenceImportWizardView.DefaultName;
        }

        public async Task RunFinishAsync(Control control)
        {
            // NOTE: Close wizard only when import was successful.
            if (_viewModel != null && await _viewModel.DoImportAsync())
            {
                (ParentWizard as Form)?.Close();
            }
        }

        public void RunCancel()
        {
        }

        public void UpdateUI(Control control)
        {
        }

        public void CleanUp()
        {
            _viewModel?.CleanUp();
        }

        public event System.EventHandler CanFinishChanged;

        private void WizardViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This works only if the view model raises the property name "CanFinish", which is the
            // text that nameof gives for this class's own property.
            if (e.PropertyName == nameof(CanFinish))
            {
                CanFinishChanged?.Invoke(this, new System.EventArgs());
            }
        }
    }
}
