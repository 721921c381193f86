using System.Windows;
using System.Windows.Input;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// Finds the focused element of a WPF window.
    /// </summary>
    public static class FocusHelper
    {
        /// <summary>
        /// The element that has the focus in the scope of the element (its window), or null.
        /// </summary>
        public static IInputElement GetFocusedElement(DependencyObject element)
        {
            var scope = FocusManager.GetFocusScope(element);
            return scope != null ? FocusManager.GetFocusedElement(scope) : null;
        }
    }
}
