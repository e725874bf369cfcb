namespace Garvanex.Shell.Views.TableViews.Configuration.ExternalServices
{
    /// <summary>
    /// The ExternalServices table of the Configuration group.
    /// </summary>
    public class ExternalServicesTableView : ConfigurationObjectsTableView<ExternalServicesTableItem, ExternalServicesTableViewModel>
    {
    }
}
