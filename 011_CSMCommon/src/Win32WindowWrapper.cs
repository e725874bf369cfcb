/*
 * Adapts a WPF window, or the window hosting a given element, to the Windows Forms IWin32Window
 * interface so that its native handle can be passed to Forms APIs.
 */
using System.Windows;
using System.Windows.Interop;

namespace CSM.Common {
    public class Win32WindowWrapper : System.Windows.Forms.IWin32Window {
        public Win32WindowWrapper (Window window) {
            Handle = new WindowInteropHelper (window).Handle;
        }
        public Win32WindowWrapper (object sender) : this (GetWindow (sender)) {
            
        }

        public System.IntPtr Handle { get; private set; }

        /// <summary>
        /// Any sender that is not a DependencyObject throws ArgumentException.
        /// </summary>
        private static Window GetWindow (object sender) {
            Window win = sender as Window;
            if (win != null)
                return win;

            DependencyObject obj = sender as DependencyObject;
            if (obj == null)
                throw new System.ArgumentException ();

            return Window.GetWindow (obj);
        }
    }
}
