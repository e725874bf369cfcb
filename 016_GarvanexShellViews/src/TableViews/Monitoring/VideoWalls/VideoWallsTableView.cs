/*
 * Lists video walls in a monitoring table, one row per video wall in the read set, sorted by title
 * only. No status is applied, so each row stays Unknown, with empty information and no status
 * time.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Monitoring.VideoWalls
{
    /// <summary>Monitoring row of a video wall; the server reports no status for video walls.</summary>
    public class VideoWallsResourceTableItem : MonitoringStatusTableItem
    {
        public VideoWallsResourceTableItem(IResource videoWall)
            : base(videoWall)
        {
        }
    }

    public class VideoWallsTableViewModel : MonitoringResourceTableViewModel<VideoWallsResourceTableItem>
    {
        public VideoWallsTableViewModel()
        {
            UpdateFilters();
        }

        public override IList<VideoWallsResourceTableItem> GetResourceData()
        {
            // A null data set makes the method return null, not an empty list.
            var data = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.VideoWall });
            if (data == null)
                return null;

            return data.GetEntityMap<VideoWall>().Values
                .Select(x => new VideoWallsResourceTableItem(x))
                .OrderBy(x => x.Title)
                .ToList();
        }
    }

    public class VideoWallsTableView : MonitoringStatusTableView<VideoWallsResourceTableItem, VideoWallsTableViewModel>
    {
    }
}
