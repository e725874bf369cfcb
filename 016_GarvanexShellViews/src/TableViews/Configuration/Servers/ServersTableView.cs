namespace Garvanex.Shell.Views.TableViews.Configuration.Servers
{
    /// <summary>
    /// The servers table of the Configuration group.
    /// </summary>
    public class ServersTableView : ConfigurationObjectsTableView<ServersTableItem, ServersTableViewModel>
    {
    }
}
