using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.VideoWalls
{
    /// <summary>
    /// Table row for one VideoWall.
    /// </summary>
    public class VideoWallsTableItem : ResourceTableItem
    {
        public VideoWallsTableItem(VideoWall videoWall)
            : base(videoWall)
        {
        }
    }
}
