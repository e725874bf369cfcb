/*
 * Text editor that hit-tests the mouse against the icon rectangles computed by the view info and
 * turns mouse input into per-icon events raised by its repository item. The down, move and leave
 * handlers each loop over every icon index, ask the view info whether the point lies inside that
 * icon, and use each item's IsEntered flag so that enter and leave fire once per crossing. The
 * view info's IconItems is the repository item's own collection, so indexes match in both. Because
 * the icon events are stored on the repository item, handlers added through this control live
 * there as well.
 */
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace Garvanex.Controls.Editors.IconTextEdit
{
  [ToolboxItem(true)]
  public class IconTextEditControl : TextEdit
  {
    static IconTextEditControl()
    {
      RepositoryItemIconTextEdit.RegisterIconTextEdit();
    }

    public override string EditorTypeName
    {
      get { return "IconTextEdit"; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new RepositoryItemIconTextEdit Properties
    {
      get { return base.Properties as RepositoryItemIconTextEdit; }
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      IconTextEditViewInfo viewInfo = (IconTextEditViewInfo)this.ViewInfo;
      // Every icon that contains the point raises a click, and the base mouse-down handling runs
      // afterwards in every case.
      for (int i = 0; i < this.Properties.IconItems.Count; i++)
      {
        if (viewInfo.GetIsIconPoint(i, e.Location))
        {
          // The position is made relative to the icon, so a click at (105, 8) on an icon at (100,
          // 4) reports (5, 4).
          int x = e.X - viewInfo.IconItems[i].IconRect.Left;
          int y = e.Y - viewInfo.IconItems[i].IconRect.Top;
          IconItemMouseEventArgs args = new IconItemMouseEventArgs(i, e.Button, e.Clicks, x, y, e.Delta);
          this.Properties.RaiseIconClick(args);
        }
      }
      base.OnMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      IconTextEditViewInfo viewInfo = (IconTextEditViewInfo)this.ViewInfo;
      for (int i = 0; i < this.Properties.IconItems.Count; i++)
      {
        if (viewInfo.GetIsIconPoint(i, e.Location))
        {
          // Enter fires only on the first move inside the icon. The move event below then fires on
          // that move and on every later one.
          if (!viewInfo.IconItems[i].IsEntered)
          {
            viewInfo.IconItems[i].IsEntered = true;
            this.Properties.RaiseIconMouseEnter(new IconItemEventArgs(i));
          }

          int x = e.X - viewInfo.IconItems[i].IconRect.Left;
          int y = e.Y - viewInfo.IconItems[i].IconRect.Top;
          IconItemMouseEventArgs args = new IconItemMouseEventArgs(i, e.Button, e.Clicks, x, y, e.Delta);
          this.Properties.RaiseIconMouseMove(args);
        }
        else
        {
          // The pointer moved off this icon while still over the editor, so leave fires here and
          // the flag is cleared.
          if (viewInfo.IconItems[i].IsEntered)
          {
            viewInfo.IconItems[i].IsEntered = false;
            this.Properties.RaiseIconMouseLeave(new IconItemEventArgs(i));
          }
        }
      }
      base.OnMouseMove(e);
    }

    /// <summary>
    /// When the pointer leaves the whole control, any icon still marked as entered gets its leave
    /// event, so no icon stays in the hover state.
    /// </summary>
    protected override void OnMouseLeave(System.EventArgs e)
    {
      IconTextEditViewInfo viewInfo = (IconTextEditViewInfo)this.ViewInfo;
      for (int i = 0; i < this.Properties.IconItems.Count; i++)
      {
        if (viewInfo.IconItems[i].IsEntered)
        {
          viewInfo.IconItems[i].IsEntered = false;
          this.Properties.RaiseIconMouseLeave(new IconItemEventArgs(i));
        }
      }
      base.OnMouseLeave(e);
    }

    /// <summary>
    /// Occurs when the icon image is clicked.
    /// </summary>
    public event IconItemClickEventHandler IconClick
    {
      // The handler is stored on Properties, so it stays attached to the repository item and not
      // to this control.
      add { this.Properties.IconClick += value; }
      remove { this.Properties.IconClick -= value; }
    }
    /// <summary>
    /// Occurs when the cursor moves over the icon image.
    /// </summary>
    public event IconItemMouseMoveEventHandler IconMouseMove
    {
      add { this.Properties.IconMouseMove += value; }
      remove { this.Properties.IconMouseMove -= value; }
    }
    /// <summary>
    /// Occurs when the cursor enters in the mask of an editor and comes over the icon image.
    /// </summary>
    public event IconItemMouseEnterEventHandler IconMouseEnter
    {
      add { this.Properties.IconMouseEnter += value; }
      remove { this.Properties.IconMouseEnter -= value; }
    }
    /// <summary>
    /// Occurs when the cursor leaves the mask of an editor, currently placed over the icon image.
    /// </summary>
    public event IconItemMouseLeaveEventHandler IconMouseLeave
    {
      add { this.Properties.IconMouseLeave += value; }
      remove { this.Properties.IconMouseLeave -= value; }
    }
  }
}
