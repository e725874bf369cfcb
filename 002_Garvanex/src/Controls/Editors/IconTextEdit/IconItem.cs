/*
 * One icon shown beside the editor text. Image and alignment are set through SetProperty, which
 * the repository item listens to, while IconRect and IsEntered are layout and hover state that the
 * view info and control write.
 */
using System.Drawing;

using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Editors.IconTextEdit
{
  public class IconItem : PropertyChangedNotifier
  {
    private Image _image;

    public Image Image
    {
      get { return this._image; }
      set { this.SetProperty(ref this._image, value); }
    }

    /// <summary>
    /// New icons sit to the right of the text unless set otherwise.
    /// </summary>
    private ImageHorizontalAlignment _imageHorizontalAlignment = Garvanex.Controls.Editors.IconTextEdit.ImageHorizontalAlignment.Right;

    public ImageHorizontalAlignment ImageHorizontalAlignment
    {
      get { return this._imageHorizontalAlignment; }
      set { this.SetProperty(ref this._imageHorizontalAlignment, value); }
    }

    public object Tag { get; set; }

    protected internal Rectangle IconRect { get; set; }

    protected internal bool IsEntered { get; set; }
  }
}
