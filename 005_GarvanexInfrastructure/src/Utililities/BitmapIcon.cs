using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// An icon made from a bitmap, for window icons and cursors; disposing it frees the icon.
    /// </summary>
    public sealed class BitmapIcon : IDisposable
    {
        private readonly IntPtr _handle;
        private Icon _icon;

        public BitmapIcon(Bitmap bitmap)
        {
            _handle = bitmap.GetHicon();
            _icon = Icon.FromHandle(_handle);
        }

        public Icon Icon
        {
            get { return _icon; }
        }

        public void Dispose()
        {
            if (_icon == null)
                return;

            _icon.Dispose();
            _icon = null;

            // On Windows the handle made by GetHicon is freed here; elsewhere the icon owns it.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                DestroyIcon(_handle);
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr handle);
    }
}
