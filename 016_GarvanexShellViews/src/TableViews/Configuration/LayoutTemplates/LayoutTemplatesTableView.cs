namespace Garvanex.Shell.Views.TableViews.Configuration.LayoutTemplates
{
    /// <summary>
    /// The LayoutTemplates table of the Configuration group.
    /// </summary>
    public class LayoutTemplatesTableView : ConfigurationObjectsTableView<LayoutTemplatesTableItem, LayoutTemplatesTableViewModel>
    {
    }
}
