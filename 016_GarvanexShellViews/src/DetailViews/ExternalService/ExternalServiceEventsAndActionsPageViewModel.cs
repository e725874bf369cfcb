/*
 * Fills two lookup lists from an external service resource. Load casts the resource to
 * CentralServer.ExternalService, adds one entry for each target action and each target event while
 * list-change events are suspended, and then resets change tracking. The lists are created once
 * and never cleared, so each call to Load appends to them. Save leaves both the resource and the
 * request untouched.
 */
using System.ComponentModel;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.ExternalService
{
    /// <summary>
    /// Provides data and UI logic for the <see cref="ExternalServiceEventsAndActionsPageView"/>.
    /// </summary>
    public class ExternalServiceEventsAndActionsPageViewModel :
        GarvanexPageViewModel, ICSObjectPageViewModel
    {
        ICSObject _resource;

        public ExternalServiceEventsAndActionsPageViewModel()
        {
            Events = new BindingList<ILookupEntry>();
            Actions = new BindingList<ILookupEntry>();
        }

        public BindingList<ILookupEntry> Actions { get; private set; }
        public BindingList<ILookupEntry> Events { get; private set; }

        public void Load(ICSObject resource, ObjectResult response)
        {
            _resource = resource;

            // Get the appropriate service type.
            var r_service = (CentralServer.ExternalService)_resource;
            // Suspends list-change events so the bound grid is not notified once for each entry
            // added.
            using (Actions.SuspendListChangedEvents())
            {
                foreach (var titleId in r_service.GetTargetActionList())
                {
                    // Each entry pairs the item's Id with its Title, and the grid shows the Title
                    // as its text.
                    Actions.Add(new LookupEntry<string>(titleId.Id, titleId.Title));
                }
            }
            using (Events.SuspendListChangedEvents())
            {
                foreach (var titleId in r_service.GetTargetEventList())
                {
                    Events.Add(new LookupEntry<string>(titleId.Id, titleId.Title));
                }
            }
            // Resets change tracking so the freshly loaded entries do not mark the page as
            // changed.
            ResetChanges();
            UpdateState();

        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            
        }
    }
}
