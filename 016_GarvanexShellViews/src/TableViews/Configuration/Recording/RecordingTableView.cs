namespace Garvanex.Shell.Views.TableViews.Configuration.Recording
{
    /// <summary>
    /// The Recording table of the Configuration group.
    /// </summary>
    public class RecordingTableView : ConfigurationObjectsTableView<RecordingTableItem, RecordingTableViewModel>
    {
    }
}
