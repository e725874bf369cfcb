/*
 * Handler signatures for clicks, mouse enter, leave and move on individual icon items, plus
 * whether images sit on the left or right.
 */
namespace Garvanex.Controls.Editors.IconTextEdit
{
    public delegate void IconItemClickEventHandler(object sender, IconItemMouseEventArgs e);

    public delegate void IconItemMouseEnterEventHandler(object sender, IconItemEventArgs e);

    public delegate void IconItemMouseLeaveEventHandler(object sender, IconItemEventArgs e);

    public delegate void IconItemMouseMoveEventHandler(object sender, IconItemMouseEventArgs e);

    public enum ImageHorizontalAlignment
    {
        Left,

        Right,
    }
}
