/*
 * Handler signatures for mouse clicks, enter, leave and move on an editor icon, plus whether that
 * icon is placed left or right of the text.
 */
namespace Garvanex.Controls.Editors.CustomIconTextEdit
{
    using System;
    using System.Windows.Forms;

    public delegate void IconClickEventHandler(object sender, MouseEventArgs e);

    public delegate void IconMouseEnterEventHandler(object sender, EventArgs e);

    public delegate void IconMouseLeaveEventHandler(object sender, EventArgs e);

    public delegate void IconMouseMoveEventHandler(object sender, MouseEventArgs e);

    public enum ImageHorizontalAlignment
    {
        Left,

        Right,
    }
}
