namespace Garvanex.Shell.Views.MainView.Settings
{
    /// <summary>
    /// The console settings dialog: the pages of the settings view model with OK, Cancel and Apply.
    /// </summary>
    public class SettingsView : MultiDetailPageView
    {
        public SettingsView()
        {
            ViewModelType = typeof(SettingsDialogViewModel);
        }
    }
}
