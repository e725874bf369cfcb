/*
 * Row of one event schedule, with every column taken from the wrapped schedule resource.
 */
using CentralServer;

namespace Garvanex.Shell.Views.TableViews.EventsActions.EventSchedules
{
    public class EventSchedulesTableItem : ResourceTableItem
    {
        public EventSchedulesTableItem(EventSchedule schedule) : base(schedule)
        {
        }
    }
}
