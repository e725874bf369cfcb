namespace Garvanex.Shell.Views.TableViews.Configuration.VideoWalls
{
    /// <summary>
    /// The VideoWalls table of the Configuration group.
    /// </summary>
    public class VideoWallsTableView : ConfigurationObjectsTableView<VideoWallsTableItem, VideoWallsTableViewModel>
    {
    }
}
