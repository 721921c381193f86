/*
 * Base class for the nodes of the content tree. It holds the Confluence content, a title derived
 * from that content, the parent link and a nullable checked state. A change to IsChecked runs
 * UpdateCheckbox, which by default asks the parent to recompute its state. SetChecked and the
 * static DisableUpdate counter let callers change the state without that propagation.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public abstract class TreeNodeViewModel : CoreKit.PropertyChangedBase
    {
        public ContentSelectorViewModel ContentSelector { get; set; }
        public TreeNodeViewModel Parent { get; set; }
        public TELTATRO.CatapultConfluenceImportKit.Models.Content Content { get => _content; set => SetProperty(ref _content, value); }

        private string _title;
        public string Title { get => _title; private set => SetProperty(ref _title, value); }

        private bool? _isChecked = false;
        public bool? IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }

        public virtual IEnumerable<TreeNodeViewModel> AllItems
        {
            get
            {
                yield return this;
            }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "Content")
            {
                // The title is refreshed whenever Content is assigned.
                Title = Content?.Title;
            }
            else if (propertyName == "IsChecked")
            {
                // UpdateCheckbox runs after subscribers have been notified of the new value.
                UpdateCheckbox();
            }
        }

        protected virtual void UpdateCheckbox()
        {
            // The default passes the recount to the parent; the root, with no parent, stops the
            // chain.
            Parent?.UpdateCheckbox();
        }

        public void SetChecked(bool? isChecked)
        {
            // Because DisableUpdate is a counter, nested suppression such as SetChecked during
            // LoadSpace restores the outer level correctly.
            DisableUpdate++;

            IsChecked = isChecked;

            DisableUpdate--;
        }

        /// <summary>
        /// Static, so suppression applies to every node in every tree at once.
        /// </summary>
        public static int DisableUpdate;

        private TELTATRO.CatapultConfluenceImportKit.Models.Content _content;
    }
}
