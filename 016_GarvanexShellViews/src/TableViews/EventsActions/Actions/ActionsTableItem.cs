/*
 * Row of one action and its target. The constructor resolves the action's TargetId against the
 * given resource map, and the other properties derive display values from the wrapped action and
 * that target.
 */
using System.Collections.Generic;
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.EventsActions.Actions
{
    public class ActionsTableItem : ResourceTableItem
    {
        public ActionsTableItem(CentralServer.Action action, IDictionary<int, Resource> resources) : base(action)
        {
            var targetId = action.TargetId;
            // A TargetId of 0 means no target.
            if (targetId == 0)
                return;

            Resource resource;
            // An id missing from the map, say 42, becomes the factory's unknown resource for 42,
            // so the row still gets a target.
            if (!resources.TryGetValue(targetId, out resource))
                resource = Globals.CurrentSession.ObjectFactory.GetUnknownResource(targetId);
            Target = resource;
        }

        public ActionTypes ActionType
        {
            // Casts Resource back to the action that was given to the base constructor.
            get { return ((CentralServer.Action)Resource).ActionType; }
        }

        public string ActionTypeDisplayName
        {
            get { return Utils.GetDisplayName(ActionType); }
        }

        public IResource Target { get; private set; }

        public string TargetTitle
        {
            get { return Target.Get(x => x.GetDisplayTitle()); }
        }

        public ImageType TargetImageType
        {
            get { return Target.GetImageType(); }
        }
    }
}
