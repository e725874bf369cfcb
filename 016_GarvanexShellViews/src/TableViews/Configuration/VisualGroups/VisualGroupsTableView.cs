namespace Garvanex.Shell.Views.TableViews.Configuration.VisualGroups
{
    /// <summary>
    /// The VisualGroups table of the Configuration group.
    /// </summary>
    public class VisualGroupsTableView : ConfigurationObjectsTableView<VisualGroupsTableItem, VisualGroupsTableViewModel>
    {
    }
}
