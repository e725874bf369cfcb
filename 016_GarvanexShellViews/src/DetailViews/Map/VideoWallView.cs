using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;

namespace Garvanex.Shell.Views.DetailViews.VideoWall
{
    /// <summary>
    /// The dialog of a video wall.
    /// </summary>
    public class VideoWallView : DefaultObjectView<CentralServer.VideoWall>
    {
    }
}
