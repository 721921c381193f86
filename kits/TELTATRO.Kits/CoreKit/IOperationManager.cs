using System;
using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Brackets a user's edit as one named operation: StartOperation opens it, the changes made
    /// meanwhile join it, EndOperation closes it (and lets its AfterDo handlers run).
    /// </summary>
    public interface IOperationManager
    {
        Operation CurrentOperation { get; }
        Operation StartOperation(string name);
        void EndOperation();
    }

    /// <summary>
    /// The framework's operation manager: the ended operations are kept, the last first, so that
    /// they can be undone.
    /// </summary>
    public class OperationManager : IOperationManager
    {
        private readonly Stack<Operation> _done = new Stack<Operation>();

        public Operation CurrentOperation { get; private set; }

        public Operation StartOperation(string name)
        {
            CurrentOperation = new Operation(null, name);
            return CurrentOperation;
        }

        public void EndOperation()
        {
            var operation = CurrentOperation;
            CurrentOperation = null;
            if (operation == null)
                return;
            _done.Push(operation);
            operation.OnAfterDo();
        }

        /// <summary>
        /// Takes the last ended operation back; false when there is none.
        /// </summary>
        public bool Undo()
        {
            if (_done.Count == 0)
                return false;
            _done.Pop().Undo();
            return true;
        }
    }

    public partial class Operation
    {
        /// <summary>
        /// Raised when the operation has been done (ended by its manager).
        /// </summary>
        public event EventHandler AfterDo;

        internal void OnAfterDo()
        {
            AfterDo?.Invoke(this, EventArgs.Empty);
        }
    }
}
