/*
 * Lists VideoWall objects, one row each, with the base class's create, edit and delete actions.
 */
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Shell.Views.TableViews.Configuration.VideoWalls
{
    [Id("{8146A1E1-64BD-472D-BABC-EC50E77D161B}")]
    public class VideoWallsTableViewModel : ConfigurationObjectsTableViewModel<VideoWallsTableItem, VideoWall>
    {
        public VideoWallsTableViewModel()
            : base(x => new VideoWallsTableItem(x))
        {
            // Enabled only when the session's features include VideoWalls.
            IsEnabled = Globals.Features.Contains(Feature.VideoWalls);
        }
    }
}
