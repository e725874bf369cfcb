/*
 * Builds the event schedule dialog with one Details page, made on demand by an activator that
 * creates the schedule's detail page, and gives the dialog its schedule view model.
 */
using Garvanex.Shell.Helpers;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.EventSchedule
{
    /// <summary>The dialog of an event schedule.</summary>
    public class EventScheduleView : CsObjectView
    {
        public EventScheduleView()
        {
            Name = "EventScheduleView";
            ViewInfos.Add(PageViewType.Details, new ViewInfo
            {
                Text = Properties.Resources.ViewType_EventSchedules,
                Image = ImageHelper.GetImage16(ImageType.Details),
                Activator = () => new ViewWrapper { View = new EventScheduleDetailPageView(), Caption = Properties.Resources.ViewType_EventSchedules }
            });

            ViewModel = new EventScheduleViewModel();
        }
    }
}
