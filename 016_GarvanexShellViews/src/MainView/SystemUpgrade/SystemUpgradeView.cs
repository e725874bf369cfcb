namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    /// <summary>
    /// The system upgrade dialog: the upgrade pages with OK, Cancel and Apply.
    /// </summary>
    public class SystemUpgradeView : MultiDetailPageView
    {
        public SystemUpgradeView()
        {
            ViewModelType = typeof(SystemUpgradeDialogViewModel);
        }
    }
}
