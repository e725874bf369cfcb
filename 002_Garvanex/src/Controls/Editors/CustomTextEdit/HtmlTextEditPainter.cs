/*
 * Draws the editor's display text word-wrapped. It fills the content area with the background
 * brush, then lays out and draws the text with the shared StringPainter.
 */
namespace Garvanex.Controls.Editors.CustomTextEdit
{
  using System.Drawing.Drawing2D;

  using DevExpress.Utils.Drawing;
  using DevExpress.Utils.Text;
  using DevExpress.XtraEditors.Drawing;
  using DevExpress.XtraEditors.ViewInfo;

  public class HtmlTextEditPainter : TextEditPainter
  {
    protected override void DrawContent(ControlGraphicsInfoArgs info)
    {
      // Wrapping is forced on every paint, whatever the appearance settings say.
      info.ViewInfo.PaintAppearance.Options.UseTextOptions = true;
      info.ViewInfo.PaintAppearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;

      var r = info.ViewInfo.ContentRect;
      // The rectangle copies the content rectangle's position and size, and is used for both the
      // fill and the text layout.
      var rectAnotherHeight = new System.Drawing.Rectangle(r.X, info.ViewInfo.ContentRect.Y, info.ViewInfo.ContentRect.Width, info.ViewInfo.ContentRect.Height);

      info.Graphics.FillRectangle(info.ViewInfo.PaintAppearance.GetBackBrush(info.Cache), rectAnotherHeight);

      var StrInfo = StringPainter.Default.Calculate(info.Graphics, info.ViewInfo.PaintAppearance, info.ViewInfo.DisplayText, rectAnotherHeight);
      StringPainter.Default.DrawString(info.Cache, StrInfo);
    }
  }
}
