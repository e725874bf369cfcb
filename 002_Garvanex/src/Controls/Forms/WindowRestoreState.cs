/*
 * Holds a window's bounds and window state so it can be restored later. Equality compares both
 * fields. The hash uses only Bounds, which stays consistent because equal values always share
 * bounds.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace Garvanex.Controls.Forms
{
    [Serializable]
    public struct WindowRestoreState
    {
        public bool IsSet
        {
            get
            {
                // Rectangle.IsEmpty is true only when location and size are all zero, so a default
                // instance reports false.
                return !Bounds.IsEmpty;
            }
        }
        public Rectangle Bounds { get; set; }
        public FormWindowState WindowState { get; set; }

        public override bool Equals(object obj)
        {
            return obj is WindowRestoreState && this == (WindowRestoreState)obj;
        }

        public override int GetHashCode()
        {
            return Bounds.GetHashCode();
        }

        public static bool operator ==(WindowRestoreState x, WindowRestoreState y)
        {
            return x.Bounds == y.Bounds && x.WindowState == y.WindowState;
        }

        public static bool operator !=(WindowRestoreState x, WindowRestoreState y)
        {
            return !(x == y);
        }
    }
}
