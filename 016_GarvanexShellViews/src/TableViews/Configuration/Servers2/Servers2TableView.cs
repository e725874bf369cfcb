using Garvanex.Shell.Views.TableViews.Configuration.Servers;

namespace Garvanex.Shell.Views.TableViews.Configuration.Servers2
{
    /// <summary>
    /// The servers table shown where the console has no navigation tree: the same rows and actions
    /// as the servers table.
    /// </summary>
    public class Servers2TableView : ConfigurationObjectsTableView<ServersTableItem, ServersTableViewModel>
    {
    }
}
