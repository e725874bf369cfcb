namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    /// <summary>
    /// The dialog of a data source profile: its pages come from DataSourceProfileDialogViewModel.
    /// </summary>
    public class DataSourceProfileView : MultiDetailPageView
    {
        public DataSourceProfileView()
        {
            ViewModel = new DataSourceProfileDialogViewModel();
        }
    }
}
