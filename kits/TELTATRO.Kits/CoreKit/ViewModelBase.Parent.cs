namespace TELTATRO.CoreKit
{
    public partial class ViewModelBase
    {
        /// <summary>
        /// The view model this one is part of (the controller that fills it), or null.
        /// </summary>
        public ViewModelBase ParentModel { get; set; }

        /// <summary>
        /// Opens a named operation with the operation manager, so that the changes made until it
        /// runs are undone together.
        /// </summary>
        protected virtual Operation StartOperation(string name)
        {
            return OperationManager?.StartOperation(name) ?? new Operation(null, name);
        }
    }
}
