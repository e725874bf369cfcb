/*
 * Mouse event data that adds the index of the icon that was hit. The control passes X and Y
 * relative to that icon's top-left corner.
 */
using System.Windows.Forms;

using DevExpress.Utils;

namespace Garvanex.Controls.Editors.IconTextEdit
{
  public class IconItemMouseEventArgs : MouseEventArgs
  {
    public IconItemMouseEventArgs(int iconIndex, MouseButtons button, int clicks, int x, int y, int delta)
      : base(button, clicks, x, y, delta)
    {
      this.IconIndex = iconIndex;
    }

    public int IconIndex { get; private set; }
  }
}
