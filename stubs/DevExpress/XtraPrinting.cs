// Stand-in for the DevExpress WinForms suite: the printing library's helpers (DevExpress.XtraPrinting.Native) that the project uses: ForEach over a sequence and the window message call.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraPrinting.Native
{
    public static class WinApi
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr SendMessageW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>Sends a window message; where there is no Win32 window manager it does nothing.</summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return IntPtr.Zero;
            return SendMessageW(hWnd, msg, wParam, lParam);
        }
    }

    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source) action(item);
        }
    }
}
