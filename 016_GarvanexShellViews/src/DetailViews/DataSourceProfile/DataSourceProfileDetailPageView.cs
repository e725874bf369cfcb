namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    /// <summary>
    /// The data source profile's details page: its title.
    /// </summary>
    public class DataSourceProfileDetailPageView : TitleDetailPageView
    {
        public DataSourceProfileDetailPageView() : base("DataSourceProfileDetailPageView")
        {
        }
    }
}
