/*
 * Lays out the icon text edit. It narrows the text box to make room for the icons and shifts the
 * box right by the width of the left-aligned icons, then places each icon beside the box. Each
 * icon takes IconSize.Width plus a 5-pixel separator. CalcContentRect places the icons once the
 * base calculation has set the box, and Offset moves the icons along with the rest of the layout.
 * Best-fit width and minimum height grow to fit the icons.
 */
using System.Drawing;
using System.Linq;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Editors.IconTextEdit
{
  public class IconTextEditViewInfo : TextEditViewInfo
  {
    private const int SeparatorWidth = 5;

    public IconTextEditViewInfo(RepositoryItem item)
      : base(item)
    {
    }

    public IconItemCollection IconItems
    {
      get { return this.Item.IconItems; }
    }

    public virtual new RepositoryItemIconTextEdit Item
    {
      get { return base.Item as RepositoryItemIconTextEdit; }
    }

    protected internal virtual bool GetIsIconPoint(int index, Point p)
    {
      Rectangle rect = this.IconItems[index].IconRect;
      // The comparisons are strict, so edge pixels are outside: for a 16-wide icon at X 100, only
      // X from 101 to 115 counts.
      return p.X > rect.Left && p.X < rect.Right && p.Y > rect.Top && p.Y < rect.Bottom;
    }

    public override Size CalcBestFit(Graphics g)
    {
      Size size = base.CalcBestFit(g);
      // With two 16-pixel icons, the width grows by (16 + 5) * 2 = 42.
      size.Width += (this.IconItems.IconSize.Width + IconTextEditViewInfo.SeparatorWidth) * this.IconItems.Count;
      return size;
    }

    public override void Offset(int x, int y)
    {
      base.Offset(x, y);
      foreach (var icon in this.IconItems)
      {
        var iconRect = icon.IconRect;
        iconRect.Offset(x, y);
        icon.IconRect = iconRect;
      }
    }

    protected override System.Drawing.Rectangle CalcMaskBoxRect(System.Drawing.Rectangle content, ref System.Drawing.Rectangle contextImageBounds)
    {
      var result = base.CalcMaskBoxRect(content, ref contextImageBounds);
      result.Width -= (this.IconItems.IconSize.Width + IconTextEditViewInfo.SeparatorWidth) * this.IconItems.Count;
      // With three 16-pixel icons, one of them left-aligned, the box loses 63 pixels of width and
      // moves right by 21.
      result.Offset((this.IconItems.IconSize.Width + IconTextEditViewInfo.SeparatorWidth) * this.IconItems.Count(x => x.ImageHorizontalAlignment == ImageHorizontalAlignment.Left), 0);
      return result;
    }

    protected override void CalcContentRect(Rectangle bounds)
    {
      base.CalcContentRect(bounds);
      this.CalcIconRects(this.ContentRect);
    }

    protected virtual void CalcIconRects(Rectangle content)
    {
      // Left-aligned icons count down from their total, so the first is placed farthest from the
      // box. With two of them and the box left edge at 50, they land at X 8 and 29. Right-aligned
      // icons start 5 pixels past the right edge and step 21 pixels each, so with the right edge
      // at 200 they land at 205 and 226. Each icon is centred vertically in the content rectangle.
      var leftItemsRightAligned = this.IconItems.Count(x => x.ImageHorizontalAlignment == ImageHorizontalAlignment.Left);
      var rightItemsRightAligned = 0;
      foreach (var icon in this.IconItems)
      {
        // This reads fMaskBoxRect, so it must run after the base calculation has set the narrowed
        // box.
        var iconRect = this.fMaskBoxRect;
        iconRect.Size = this.IconItems.IconSize;
        if (icon.ImageHorizontalAlignment == ImageHorizontalAlignment.Left)
        {
          var offset = (iconRect.Width + SeparatorWidth) * leftItemsRightAligned;
          iconRect.Location = new System.Drawing.Point(this.fMaskBoxRect.Left - offset, content.Top + content.Height / 2 - iconRect.Height / 2);
          leftItemsRightAligned--;
        }
        else
        {
          var offset = SeparatorWidth + (iconRect.Width + SeparatorWidth) * rightItemsRightAligned;
          iconRect.Location = new System.Drawing.Point(this.fMaskBoxRect.Right + offset, content.Top + content.Height / 2 - iconRect.Height / 2);
          rightItemsRightAligned++;
        }

        icon.IconRect = iconRect;
      }
    }

    protected override int CalcMinHeightCore(Graphics g)
    {
      var iconHeight = 0;
      if (this.IconItems.Count > 0)
      {
        iconHeight = this.IconItems.IconSize.Height;
        if (this.AllowDrawFocusRect)
        {
          // When a focus rectangle is drawn, 6 more pixels are reserved around the icons.
          iconHeight += 6;
        }
      }

      var minHeight = base.CalcMinHeightCore(g);

      // The result is the larger of the icon height and the base minimum, so with no icons the
      // base minimum is returned unchanged.
      if (iconHeight <= minHeight)
      {
        return minHeight;
      }

      return iconHeight;
    }
  }
}
