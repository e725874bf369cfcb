/*
 * A BaseProperty that also carries an image and a text for display.
 */
using System.Drawing;

namespace Garvanex.Infrastructure.Bindings
{
  public class ImageTextProperty: BaseProperty
  {
    public ImageTextProperty(object @default): base(@default)
    {
    }

    [NotifyPropertyChanged(false)]
    public Image Image { get; set; }
    
    [NotifyPropertyChanged(false)]
    public string Text { get; set; }
  }
}
