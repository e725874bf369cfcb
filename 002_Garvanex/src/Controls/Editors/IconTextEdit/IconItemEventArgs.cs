/*
 * Event data carrying the collection index of the icon that an enter or leave event concerns.
 */
using System;

namespace Garvanex.Controls.Editors.IconTextEdit
{
  public class IconItemEventArgs : EventArgs
  {
    public IconItemEventArgs(int iconIndex)
    {
      this.IconIndex = iconIndex;
    }

    public int IconIndex { get; private set; }
  }
}
