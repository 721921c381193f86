using System;

namespace TELTATRO.AppKit
{
    public partial class Dialog
    {
        /// <summary>
        /// The wizard that shows the dialog as a page (its WizardDialog's), or the dialog itself.
        /// </summary>
        public Dialog ParentWizard => WizardDialog?.ParentWizard ?? this;

        /// <summary>
        /// The line under a wizard's heading that names the step shown.
        /// </summary>
        public virtual string WizardSubheading { get; set; }

        /// <summary>
        /// What a wizard's Finish does, shown on its button ("Import").
        /// </summary>
        public virtual string FinishAction { get; set; }

        /// <summary>
        /// Makes the page of that key the next one of a wizard (null: the page shown is the last).
        /// </summary>
        public virtual void SetNextPage(string key)
        {
        }

        /// <summary>
        /// Tells a page that its wizard shows it (again): it shows its values (OnDialogVisible) and
        /// its step (OnDialogActivated).
        /// </summary>
        public void ActivatePage()
        {
            OnDialogVisible(EventArgs.Empty);
            OnDialogActivated(EventArgs.Empty);
        }

        /// <summary>
        /// Called each time the page becomes the one its wizard shows.
        /// </summary>
        protected virtual void OnDialogActivated(EventArgs e)
        {
        }
    }
}
