/*
 * Loads an event schedule for its dialog with a Details page, and asks the server for the
 * schedule's items along with it so the page can list them.
 */
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.EventSchedule
{
    public class EventScheduleViewModel : ResourceViewModel<CentralServer.EventSchedule>
    {
        public EventScheduleViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
        }

        protected override void FillObjectRequestEx(ObjectRequestEx request)
        {
            base.FillObjectRequestEx(request);
            // The items of the schedule come with it.
            request.ObjectTypes.Add(CSObjectTypes.EventScheduleItem);
        }
    }
}
