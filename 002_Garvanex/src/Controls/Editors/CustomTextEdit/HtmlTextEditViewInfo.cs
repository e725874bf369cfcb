namespace Garvanex.Controls.Editors.CustomTextEdit
{
  using DevExpress.Utils.Drawing;
  using DevExpress.Utils.Text;
  using DevExpress.XtraEditors.Repository;
  using DevExpress.XtraEditors.ViewInfo;

  /// <summary>
  /// Supplies the wrapped-text height for an editor that implements IHeightAdaptable. The text is
  /// laid out with word wrap over ContentRect, and CalcHeight returns the height of the resulting
  /// bounds.
  /// </summary>
  public class HtmlTextEditViewInfo : TextEditViewInfo, IHeightAdaptable
  {
    public HtmlTextEditViewInfo(RepositoryItem item) : base(item)
    {
      PaintAppearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      PaintAppearance.Options.UseTextOptions = true;
    }

    public int CalcHeight(GraphicsCache cache, int width)
    {
      // Wrap is set again here because the text has to be measured with the same options the
      // painter uses to draw it.
      PaintAppearance.Options.UseTextOptions = true;
      PaintAppearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      var str = StringPainter.Default.Calculate(cache.Graphics, PaintAppearance, DisplayText, ContentRect);     
      return str.Bounds.Height;
    }
  }
}
