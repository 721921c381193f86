using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A named, undoable unit of changes. Run does the changes in order and records the operation
    /// with its originator; Undo takes them back in reverse order.
    /// </summary>
    public partial class Operation
    {
        private readonly List<Change> _changes = new List<Change>();
        private readonly OperationOriginator _originator;

        public Operation(OperationOriginator originator, string name)
        {
            _originator = originator;
            Name = name;
        }

        public string Name { get; }

        public void AddChange(Change change)
        {
            _changes.Add(change);
        }

        public void Run()
        {
            foreach (var change in _changes)
                change.Do();
            _originator?.Record(this);
            Ran?.Invoke(this, System.EventArgs.Empty);
        }

        public void Undo()
        {
            for (int i = _changes.Count - 1; i >= 0; i--)
                _changes[i].Undo();
        }
    }

    /// <summary>
    /// Starts operations on a selection (the property holder they change) and keeps the ones that
    /// ran, so they can be undone.
    /// </summary>
    public class OperationOriginator
    {
        private readonly Stack<Operation> _done = new Stack<Operation>();

        public OperationOriginator(IPropertyHolder selection)
        {
            SelectionAsPropertyHolder = selection;
        }

        public IPropertyHolder SelectionAsPropertyHolder { get; }

        public Operation StartOperation(string name)
        {
            return new Operation(this, name);
        }

        internal void Record(Operation operation)
        {
            _done.Push(operation);
        }

        /// <summary>
        /// Undoes the last operation that ran; false when there is none.
        /// </summary>
        public bool Undo()
        {
            if (_done.Count == 0)
                return false;
            _done.Pop().Undo();
            return true;
        }
    }
}
