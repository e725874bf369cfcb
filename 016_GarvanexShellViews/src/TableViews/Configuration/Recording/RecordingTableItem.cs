/*
 * Table row wrapping any IResource; the recording table uses it for configs, profiles and
 * schedules alike.
 */
using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.Recording
{
    public class RecordingTableItem : ResourceTableItem
    {
        public RecordingTableItem(IResource resource)
            : base(resource)
        {

        }
    }
}
