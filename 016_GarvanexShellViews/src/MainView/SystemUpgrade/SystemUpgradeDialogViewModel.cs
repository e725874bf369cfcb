/*
 * Defines the upgrade settings dialog, which sets its caption from the resources in its
 * constructor and shows a fixed 16-pixel details icon.
 */
using System.Drawing;
using Garvanex.Shell.Properties;
using Garvanex.Views;
using Garvanex.Controls;

namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    public class SystemUpgradeDialogViewModel : MultiPageDialogViewModel
    {
        #region Constructors
        
		public SystemUpgradeDialogViewModel()
        {
            this.Caption = Garvanex.Shell.Properties.Resources.UpgradeSettingsViewModel_Caption;
        }

		#endregion

        public override Bitmap IconBitmap
        {
            get { return Garvanex.Shell.Properties.Images.icon_16_details; }
        }

    }
}
