/*
 * The base wizard holds the pages, a view over them, the selected page and a CanFinish flag.
 * Whenever a CanFinish change notification is raised, OnCanFinishPropertyChanged recomputes the
 * flag. Here it is true only when no page has errors, and subclasses can override that rule.
 */
namespace TELTATRO.CatapultImportWpfKit
{
    using TELTATRO.CoreKit;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Data;

    public class WizardViewModel : PropertyChangedBase
    {
        private PageViewModel<WizardViewModel> _selectedPage;

        public virtual ObservableCollection<PageViewModel<WizardViewModel>> Pages { get; private set; } = new ObservableCollection<PageViewModel<WizardViewModel>>();
        public virtual ListCollectionView ListViewPages { get; set; }
        public virtual PageViewModel<WizardViewModel> SelectedPage { get => _selectedPage; set => SetProperty(ref _selectedPage, value, nameof(SelectedPage)); }
        public bool CanFinish { get => _canFinish; set => SetProperty(ref _canFinish, value, nameof(CanFinish)); }
        /// <summary>
        /// Starts true, so a wizard with no pages can finish.
        /// </summary>
        protected bool _canFinish = true;

        public WizardViewModel() : base()
        {
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(CanFinish))
            {
                OnCanFinishPropertyChanged();
            }
        }

        /// <summary>
        /// E.g. pages with 1 and 0 errors sum to 1, so CanFinish becomes false; with no pages the
        /// sum is 0 and it is true.
        /// </summary>
        protected virtual void OnCanFinishPropertyChanged() => CanFinish = Pages.Select(x => x.Errors.Count).ToList().Sum() <= 0;
    }
}
