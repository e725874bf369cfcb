/*
 * Supplies the actions table with its rows and commands. GetResourceData asks the current session
 * for actions and resources in one read and wraps each action in an ActionsTableItem. The
 * constructor registers a default Create command plus the standard Edit and Delete commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.TableViews.EventsActions.Actions
{
    [Id("{7440A123-B24D-4CED-8BCC-5E7EC23FD4C1}")]
    public class ActionsTableViewModel : EventsActionsTableViewModel<ActionsTableItem>
    {
        public ActionsTableViewModel()
        {
            UpdateFilters();
            // Create is the default command, and its restriction limits it to the Action object
            // type. Its caption comes from the server model's object info.
            Actions.Add(new UserAction(ExecuteCreateActionCommand)
                            {
                                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.Action).NewItemCommandTitle,
                                ActionType = UserActionType.Create,
                                IsDefault = true,
                                Restrictions =
                                    {
                                        new ObjectTypesRestriction(CSObjectTypes.Action)
                                    }
                            });
            AddDefaultEditAction();
            AddDefaultDeleteAction();
        }

        public void ExecuteCreateActionCommand()
        {
            // When a row is selected, its resource is passed as CopyFrom, so the new action can
            // start from a copy. With no selection, CopyFrom is null.
            var copyFrom = Current != null ? Current.Resource : null;
            var result = Views.Common.Utils.CreateResource<CentralServer.Action>(new ResourceContext { ParentGroup = Context.ParentGroup, CopyFrom = copyFrom });
            ProcessResult(result);
        }

        public override System.Collections.Generic.IList<ActionsTableItem> GetResourceData()
        {
            // Resources are loaded together with actions so that each item can resolve its
            // referenced resources from the same map. A null data set yields null, not an empty
            // list.
            var dataSet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>() { CSObjectTypes.Action, CSObjectTypes.Resource });
            if (dataSet == null)
                return null;
            var location = dataSet.GetEntityMap<CentralServer.Action>();
            var resources = dataSet.GetEntityMap<Resource>();
            var actions = new List<ActionsTableItem>();
            // Rows keep the map's enumeration order, since no sorting is applied here.
            actions.AddRange(location.Select(x => new ActionsTableItem(x.Value, resources)));
            return actions;
        }
    }
}
