/*
 * Settings dialog with multiple pages, setting its caption from resources and showing the 16-pixel
 * details image as its icon.
 */
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.MainView.Settings
{
	public class SettingsDialogViewModel : MultiPageDialogViewModel
	{
		public SettingsDialogViewModel()
		{
			Caption = Resources.SettingsViewModel_Caption;
		}

		public override System.Drawing.Bitmap IconBitmap
		{
			get
			{
				return Images.icon_16_details;
			}
		}
	}
}
