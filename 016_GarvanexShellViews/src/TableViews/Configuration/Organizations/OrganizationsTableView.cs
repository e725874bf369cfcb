namespace Garvanex.Shell.Views.TableViews.Configuration.Organizations
{
    /// <summary>
    /// The Organizations table of the Configuration group.
    /// </summary>
    public class OrganizationsTableView : ConfigurationObjectsTableView<OrganizationsTableItem, OrganizationsTableViewModel>
    {
    }
}
