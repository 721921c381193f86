using System;
using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A bindable object whose changes can be recorded as undoable operations: a value set through
    /// SetProperty(name, old, new, setter) while its operation manager has an operation open
    /// becomes a change of that operation.
    /// </summary>
    public partial class ViewModelBase : PropertyChangedBase
    {
        public virtual IOperationManager OperationManager { get; set; }

        protected bool SetProperty<T>(string propertyName, T oldValue, T newValue, Action<T> setter)
        {
            if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
                return false;
            var change = new SetValueChange<T>(setter, oldValue, newValue, () => OnPropertyChanged(propertyName));
            var operation = OperationManager?.CurrentOperation;
            if (operation != null)
                operation.AddChange(change);
            change.Do();
            return true;
        }

        private class SetValueChange<T> : Change
        {
            private readonly Action<T> _setter;
            private readonly T _oldValue, _newValue;
            private readonly Action _announce;

            public SetValueChange(Action<T> setter, T oldValue, T newValue, Action announce)
            {
                _setter = setter;
                _oldValue = oldValue;
                _newValue = newValue;
                _announce = announce;
            }

            public override void Do()
            {
                _setter(_newValue);
                _announce();
            }

            public override void Undo()
            {
                _setter(_oldValue);
                _announce();
            }
        }
    }
}
