/*
 * Registers, for each event page type, a factory that builds the page view together with a new
 * view model, then gives the object view its EventViewModel. Add wraps each factory in a ViewInfo
 * that shares one text, image and caption. No page is built in the constructor; each time an
 * Activator runs, it creates a new view and view model.
 */
using System;
using CentralServer;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Event
{
    /// <summary>The dialog of an event: the page of each event type on the shared object view.</summary>
    public class EventView : CsObjectView
    {
        public EventView()
        {
            Add(PageViewType.UnknownEvent, () => new UnknownEventDetailView { ViewModel = new UnknownEventDetailViewModel() });
            Add(PageViewType.ScheduledEvent, () => new ScheduledEventDetailView { ViewModel = new ScheduledEventDetailViewModel() });
            Add(PageViewType.ConditionEvent, () => new ConditionEventDetailView { ViewModel = new ConditionEventDetailViewModel() });
            Add(PageViewType.BolidOrionCameraEvent, () => new BolidOrionCameraEventDetailView { ViewModel = new BolidOrionCameraEventDetailViewModel() });
            Add(PageViewType.BolidOrionEvent, () => new BolidOrionEventDetailView { ViewModel = new BolidOrionEventDetailViewModel() });
            Add(PageViewType.AccessControlDoorEvent, () => new AccessControlDoorEventDetailView { ViewModel = new AccessControlDoorEventDetailViewModel() });
            Add(PageViewType.OpcClientEvent, () => new OpcClientEventDetailView { ViewModel = new OpcClientEventDetailViewModel() });

            Name = "EventView";
            ViewModel = new EventViewModel();
        }

        private void Add(PageViewType pageViewType, Func<Garvanex.Controls.Controls.GarvanexXtraView> view)
        {
            ViewInfos.Add(pageViewType,
                new ViewInfo
                {
                    Text = Properties.Resources.EventView_Text,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () =>
                    {
                        var control = view();
                        // The margin is set to zero on every page built here, whatever the page
                        // view set itself, before it goes into the ViewWrapper.
                        control.Margin = new System.Windows.Forms.Padding(0);
                        return new ViewWrapper { View = control, Caption = Properties.Resources.EventView_Caption };
                    }
                });
        }
    }
}
