namespace Garvanex.Shell.Views.TableViews.Configuration.Maps
{
    /// <summary>
    /// The Maps table of the Configuration group.
    /// </summary>
    public class MapsTableView : ConfigurationObjectsTableView<MapsTableItem, MapsTableViewModel>
    {
    }
}
