namespace Garvanex.Shell.Views.TableViews.Configuration.DataSources
{
    /// <summary>
    /// The DataSources table of the Configuration group.
    /// </summary>
    public class DataSourcesTableView : ConfigurationObjectsTableView<DataSourcesTableItem, DataSourcesTableViewModel>
    {
    }
}
