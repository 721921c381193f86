using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Base of the objects that views bind to: a property set to a new value announces it.
    /// </summary>
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the field and announces the property, unless the value is the same; tells whether
        /// it changed.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Announces the property as changed (for values that are computed from others).
        /// </summary>
        public void ExecutePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
