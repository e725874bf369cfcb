/*
 * Painter that draws the usual text editor content and then paints each icon into the rectangle
 * the view info computed for it. An icon with no image is shown as a white rectangle. In a
 * disabled editor, the image is drawn through the overload that takes the full icon size as the
 * source rectangle.
 */
using DevExpress.XtraEditors.ViewInfo;

using Rectangle = System.Drawing.Rectangle;

namespace Garvanex.Controls.Editors.IconTextEdit
{
  public class IconTextEditPainter : DevExpress.XtraEditors.Drawing.TextEditPainter
  {
    protected override void DrawContent(DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs info)
    {
      // Icons are painted after the base content so that the content does not cover them.
      base.DrawContent(info);
      this.DrawIcons(info);
    }

    protected virtual void DrawIcons(DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs info)
    {
      IconTextEditViewInfo view = (IconTextEditViewInfo)info.ViewInfo;
      foreach (var icon in view.IconItems)
      {
        if (icon.Image != null)
        {
          if (view.Enabled)
          {
            info.Cache.Paint.DrawImage(info.Cache.Graphics, icon.Image, icon.IconRect);
          }
          else
          {
            info.Cache.Paint.DrawImage(info.Cache.Graphics, icon.Image, icon.IconRect, new Rectangle(System.Drawing.Point.Empty, icon.IconRect.Size), false);
          }
        }
        else
        {
          info.Cache.Graphics.FillRectangle(info.Cache.GetSolidBrush(System.Drawing.Color.White), icon.IconRect);
        }
      }
    }
  }
}
