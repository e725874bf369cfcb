namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    /// <summary>
    /// The dialog that edits the installation package locations.
    /// </summary>
    public class FileLocationsView : MultiDetailPageView
    {
        public FileLocationsView()
        {
            ViewModelType = typeof(FileLocationsDialogViewModel);
        }
    }
}
