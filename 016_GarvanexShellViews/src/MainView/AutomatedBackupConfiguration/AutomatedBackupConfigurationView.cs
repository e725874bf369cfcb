namespace Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration
{
    /// <summary>
    /// The automatic backup dialog: the settings and status pages with OK, Cancel and Apply.
    /// </summary>
    public class AutomatedBackupConfigurationView : MultiDetailPageView
    {
        public AutomatedBackupConfigurationView()
        {
            ViewModelType = typeof(AutomatedBackupConfigurationDialogViewModel);
        }
    }
}
