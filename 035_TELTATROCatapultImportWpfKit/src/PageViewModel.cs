/*
 * The base for a wizard page holds its parent wizard, type, name and title, plus a list of the
 * names of controls currently in validation error. OnValidationChanged adds or removes a control's
 * name as WPF validation errors appear or clear, then notifies the parent wizard about CanFinish,
 * which the wizard derives from the total of Errors.Count over its pages.
 */
namespace TELTATRO.CatapultImportWpfKit
{
    using TELTATRO.CoreKit;
    using System.Collections.Generic;
    using System.Windows.Controls;

    public abstract class PageViewModel<T> : PropertyChangedBase where T : WizardViewModel
    {
        private List<string> _errors = new List<string>();

        public T ParentWizard { get; private set; }
        public PageType Type { get; set; }
        public string Name { get; private set; }
        public string Title { get; private set; }

        public virtual bool IsEnabled { get; set; }
        /// <summary>
        /// Adding to or removing from the list in place raises no Errors notification; only
        /// assigning a new list does.
        /// </summary>
        public List<string> Errors { get => _errors; set => SetProperty(ref _errors, value, nameof(Errors)); }

        public PageViewModel(T parentWizard, PageType type, string name, string title)
        {
            ParentWizard = parentWizard;
            Name = name;
            Type = type;
            Title = title;
        }

        public virtual void OnValidationChanged(object sender, ValidationErrorEventArgs e)
        {
            // Senders that are not named controls are ignored.
            var name = (sender as Control)?.Name;
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            if (e.Action == ValidationErrorEventAction.Added)
            {
                // Duplicate names are kept, so a control with two errors appears twice and each
                // removal drops one entry.
                Errors.Add(name);
            }

            if (e.Action == ValidationErrorEventAction.Removed)
            {
                Errors.Remove(name);
            }
            ParentWizard.ExecutePropertyChanged(nameof(WizardViewModel.CanFinish));
        }
    }
}
