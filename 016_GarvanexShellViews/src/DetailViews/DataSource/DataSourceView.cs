namespace Garvanex.Shell.Views.DetailViews.DataSource
{
    /// <summary>
    /// The dialog of a data source: its pages come from DataSourceDialogViewModel.
    /// </summary>
    public class DataSourceView : MultiDetailPageView
    {
        public DataSourceView()
        {
            ViewModel = new DataSourceDialogViewModel();
        }
    }
}
