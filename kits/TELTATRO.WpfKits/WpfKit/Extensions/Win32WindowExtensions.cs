using System;
using System.Windows;
using System.Windows.Interop;

namespace TELTATRO.WpfKit.Extensions
{
    public static class Win32WindowExtensions
    {
        /// <summary>
        /// The window that holds the element, as a Windows Forms owner for dialogs.
        /// </summary>
        public static System.Windows.Forms.IWin32Window GetWin32Window(this DependencyObject element)
        {
            var window = Window.GetWindow(element);
            return new Owner(window != null ? new WindowInteropHelper(window).Handle : IntPtr.Zero);
        }

        private class Owner : System.Windows.Forms.IWin32Window
        {
            public Owner(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }
    }
}
