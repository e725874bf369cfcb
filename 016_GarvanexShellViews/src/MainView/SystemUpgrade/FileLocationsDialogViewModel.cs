/*
 * Multi-page dialog view model whose caption comes from localized resources and whose window icon
 * is the 16-pixel directory image; it adds no pages itself.
 */
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.MainView.Settings;
using Garvanex.Views;

namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
  public class FileLocationsDialogViewModel : MultiPageDialogViewModel
  {
    public FileLocationsDialogViewModel()
    {
      Caption = Resources.FileLocationsDialogViewModel_Caption;
    }

    public override Bitmap IconBitmap
    {
      get { return Images.icon_16_directory; }
    }
  }
}
