/*
 * Passes strings between windows with the Win32 WM_COPYDATA message. SendString copies a string
 * into unmanaged memory and sends it synchronously. The receiving side attaches a command to an
 * element through StringReceivedCommand, which installs a Hook on the element's window. The hook
 * turns each WM_COPYDATA into StringReceivedCommandArgs, reading the text with ReceiveString, and
 * runs the command if it can execute.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;
using CSM.Common.Extensions;
using Ralsavel.Diagnostics;

namespace CSM.Common.IPC
{
    /// <summary>
    /// http://msdn.microsoft.com/en-us/library/windows/desktop/ms649011%28v=vs.85%29.aspx
    /// http://msdn.microsoft.com/en-us/library/windows/desktop/98wcs3ss.aspx
    /// </summary>
    public static class CopyData
    {
        /// <summary>
        /// Message carries the sender's integer tag from dwData, Data the received text.
        /// </summary>
        public class StringReceivedCommandArgs
        {
            public int Message;
            public string Data;
        }

        // http://stackoverflow.com/questions/407687/using-wndproc-with-wpf-and-mvvm/407865#407865
        private class Hook : IDisposable
        {
            private readonly FrameworkElement _element;
            /// <summary>
            /// True once the Loaded handler is no longer subscribed, so Dispose knows whether to
            /// unsubscribe it.
            /// </summary>
            private bool _elementLoaded;
            private Window _window;

            public Hook(FrameworkElement element)
            {
                _element = element;

                // An element not yet in a visual tree has no window, so hooking waits for Loaded.
                var window = Window.GetWindow(_element);
                if (window == null)
                {
                    Trace.Assert(!_element.IsLoaded);

                    // To get the window we have to manually wait untill the element containing this reference is loaded.
                    _element.Loaded += OnElementLoaded;
                }
                else
                {
                    _elementLoaded = true;
                    AddHook();
                }
            }

            public void Dispose()
            {
                if (!_elementLoaded)
                    _element.Loaded -= OnElementLoaded;

                // Only set once AddHook ran, so a hook disposed before loading removes nothing.
                if (_window != null)
                    _window.RemoveHook(WndProc);
            }

            private void AddHook()
            {
                _window = Window.GetWindow(_element);
                Trace.Assert(_window != null);
                _window.AddHook(WndProc);
            }

            private void OnElementLoaded(object sender, RoutedEventArgs e)
            {
                _element.Loaded -= OnElementLoaded;
                _elementLoaded = true;

                AddHook();
            }

            /// <summary>
            /// The command is read at message time, so replacing one command with another takes
            /// effect without a new hook; handled is left false.
            /// </summary>
            private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
            {
                if (msg == NativeMethods.WM_COPYDATA && _element != null)
                {
                    var messageArgs = new StringReceivedCommandArgs();
                    messageArgs.Data = ReceiveString(lParam, out messageArgs.Message);

                    var command = GetStringReceivedCommand(_element);
                    if (command.CanExecute(messageArgs))
                        command.Execute(messageArgs);
                }
                return IntPtr.Zero;
            }
        }

        public static readonly DependencyProperty StringReceivedCommandProperty =
            DependencyProperty.RegisterAttached("StringReceivedCommand", typeof(ICommand), typeof(CopyData),
                new UIPropertyMetadata(null, OnStringReceivedCommandChanged));

        private static readonly DependencyProperty HookProperty =
            DependencyProperty.RegisterAttached("Hook", typeof(Hook), typeof(CopyData), new UIPropertyMetadata());

        public static ICommand GetStringReceivedCommand(DependencyObject d)
        {
            return (ICommand)d.GetValue(StringReceivedCommandProperty);
        }

        public static void SetStringReceivedCommand(DependencyObject d, ICommand command)
        {
            d.SetValue(StringReceivedCommandProperty, command);
        }

        public static void SendString(IntPtr windowHandle, int message, string str)
        {
            // StringToCoTaskMemUni allocates UTF-16 text with a terminator; cbData counts bytes
            // without it, so "abc" is sent as 6 bytes.
            var ptr = Marshal.StringToCoTaskMemUni(str);
            try
            {
                var copyData = new NativeMethods.COPYDATASTRUCT
                {
                    dwData = new IntPtr(message),
                    cbData = str.Length * sizeof(char),
                    lpData = ptr
                };
                // SendMessage returns only after the receiver has processed the message, so
                // freeing the buffer in finally does not cut off the reader.
                NativeMethods.SendMessage(windowHandle, NativeMethods.WM_COPYDATA, IntPtr.Zero, ref copyData);
            }
            finally
            {
                Marshal.FreeCoTaskMem(ptr);
            }
        }

        public static void SendString(IntPtr windowHandle, string str)
        {
            // Sends with message tag 0.
            SendString(windowHandle, default(int), str);
        }

        public static string ReceiveString(IntPtr dataPtr, out int message)
        {
            var data = new NativeMethods.COPYDATASTRUCT(dataPtr);
            message = data.dwData.ToInt32();

            // cbData must be a whole number of UTF-16 units; 6 bytes become 3 characters, read by
            // length so no terminator is needed.
            Trace.Assert(data.cbData % sizeof(char) == 0);
            return Marshal.PtrToStringUni(data.lpData, data.cbData / sizeof(char));
        }

        public static string ReceiveString(IntPtr dataPtr)
        {
            int message;
            return ReceiveString(dataPtr, out message);
        }

        /// <summary>
        /// Setting a command where none was set creates the hook; clearing it disposes the hook;
        /// swapping one non-null command for another keeps the existing hook.
        /// </summary>
        private static void OnStringReceivedCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                var hook = (Hook)d.GetValue(HookProperty);
                hook.SafeDispose();
            }
            else if (e.OldValue == null)
                d.SetValue(HookProperty, new Hook((FrameworkElement)d));
        }
    }
}
