/*
 * Measures HTML-formatted memo text with the default string painter, rounding the height and
 * keeping it at least as tall as the item's HTML images.
 */
using System.Drawing;

using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Editors.CustomMemoEdit
{
  public class CustomMemoEditViewInfo : MemoEditViewInfo
  {
    public CustomMemoEditViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item)
      : base(item)
    {
    }

    protected override Size CalcHtmlTextSize(GraphicsCache cache, string text, int maxWidth)
    {
      StringInfo info = StringPainter.Default.Calculate(
        new StringCalculateArgs(
          cache.Graphics,
          this.PaintAppearance,
          this.DefaultTextOptions,
          text,
          new Rectangle(0, 0, maxWidth, 0),
          null,
          this.GetHtmlContext()
        )
        {
          RoundTextHeight = true
        }
      );
      Size result = info.Bounds.Size;
      if (this.Item.HtmlImages != null)
      {
        // For example, text measured 13 pixels high with 16-pixel HTML images gives a height of
        // 16.
        result.Height = System.Math.Max(result.Height, this.Item.HtmlImages.ImageSize.Height);
      }

      // The measured layout is stored as the base StringInfo only when a width limit was given, so
      // a zero-width measurement leaves the stored layout as it was.
      if (maxWidth != 0)
      {
        base.StringInfo = info;
      }

      return result;
    }
  }
}
