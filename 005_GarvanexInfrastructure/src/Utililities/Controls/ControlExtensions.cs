using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Utililities.Controls
{
    /// <summary>Thread-safe invocation and layout/redraw suspension for WinForms controls.</summary>
    public static class ControlExtensions
    {
        private const int WM_SETREDRAW = 0x000B;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>Runs the action on the control's thread and waits for it.</summary>
        public static void SafeInvoke(this Control control, Action action)
        {
            if (control.InvokeRequired && control.IsHandleCreated && !control.IsDisposed)
                control.Invoke(action);
            else
                action();
        }

        /// <summary>Queues the action on the control's thread without waiting.</summary>
        public static void SafeBeginInvoke(this Control control, Action action)
        {
            if (control.IsHandleCreated && !control.IsDisposed)
                control.BeginInvoke(action);
            else
                action();
        }

        /// <summary>The control among the given ones (searched in depth) bound to the property of the data source.</summary>
        public static Control FindControlBoundToProperty(this Control.ControlCollection controls, object dataSource, string propertyName)
        {
            return Garvanex.Infrastructure.Bindings.Helpers.FindControlBoundToProperty(controls, dataSource, propertyName);
        }

        /// <summary>Suspends the control's layout until the returned object is disposed.</summary>
        public static IDisposable NoLayout(this Control control, bool performLayout = false)
        {
            control.SuspendLayout();
            return new Scope(() => control.ResumeLayout(performLayout));
        }

        /// <summary>Stops the control from painting until the returned object is disposed, then repaints it.</summary>
        public static IDisposable NoRedraw(this Control control)
        {
            var windows = Environment.OSVersion.Platform == PlatformID.Win32NT && control.IsHandleCreated;
            if (windows)
                SendMessage(control.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);

            return new Scope(() =>
            {
                if (windows && !control.IsDisposed)
                    SendMessage(control.Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
                if (!control.IsDisposed)
                    control.Invalidate(true);
            });
        }

        private sealed class Scope : IDisposable
        {
            private Action _end;

            public Scope(Action end)
            {
                _end = end;
            }

            public void Dispose()
            {
                var end = _end;
                _end = null;
                if (end != null)
                    end();
            }
        }
    }
}
