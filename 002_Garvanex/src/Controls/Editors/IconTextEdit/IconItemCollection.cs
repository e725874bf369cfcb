/*
 * Observable list of icon items whose single IconSize, 16 by 16 by default, sizes every icon.
 * Setting IconSize raises no change event.
 */
using System.Collections.ObjectModel;
using System.Drawing;

namespace Garvanex.Controls.Editors.IconTextEdit
{
  public class IconItemCollection : ObservableCollection<IconItem>
  {
    private Size _iconSize = new Size(16, 16);

    public Size IconSize
    {
      get { return this._iconSize; }
      set { this._iconSize = value; }
    }
  }
}
