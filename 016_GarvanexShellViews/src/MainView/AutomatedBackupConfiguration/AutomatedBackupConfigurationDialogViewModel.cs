using System.Drawing;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration
{
    /// <summary>
    /// Dialog shell around the automatic backup pages, with a fixed caption and icon.
    /// </summary>
    public class AutomatedBackupConfigurationDialogViewModel : MultiPageDialogViewModel
    {
        public AutomatedBackupConfigurationDialogViewModel()
        {
            Caption = Resources.AutomatedBackupConfigurationViewModel_Caption;
        }

        public override Bitmap IconBitmap
        {
            get { return Images.icon_16_details; }
        }
    }
}
