/*
 * Supplies the event conditions table with rows and commands. GetResourceData reads event
 * conditions and resources together, wraps each condition with its server, and returns the list
 * sorted. The constructor adds a default Create command restricted to EventCondition, followed by
 * the standard Edit and Delete commands.
 */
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

namespace Garvanex.Shell.Views.TableViews.EventsActions.EventConditions
{
    [Id("{0CEAB673-4D3B-4B80-BDED-E02E893B49A6}")]
    public class EventConditionsTableViewModel : EventsActionsTableViewModel<EventConditionsTableItem>
    {
        public EventConditionsTableViewModel()
        {
            UpdateFilters();
            Actions.Add(new UserAction(ExecuteCreateConditionCommand)
                            {
                                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.EventCondition).NewItemCommandTitle,
                                ActionType = UserActionType.Create,
                                IsDefault = true,
                                Restrictions =
                                    {
                                        new ObjectTypesRestriction(CSObjectTypes.EventCondition)
                                    }
                            });
            AddDefaultEditAction();
            AddDefaultDeleteAction();
        }

        public void ExecuteCreateConditionCommand()
        {
            // Unlike creating an action, no CopyFrom is passed. A new condition always starts
            // blank, under the current parent group.
            var result = Views.Common.Utils.CreateResource<EventCondition>(new ResourceContext { ParentGroup = Context.ParentGroup });
            ProcessResult(result);
        }

        public override System.Collections.Generic.IList<EventConditionsTableItem> GetResourceData()
        {
            // Resources are requested alongside conditions because each item's constructor looks
            // up its server in that map. A null data set returns null.
            var dataSet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>() { CSObjectTypes.EventCondition, CSObjectTypes.Resource });
            if (dataSet == null)
                return null;
            var location = dataSet.GetEntityMap<EventCondition>();
            var resources = dataSet.GetEntityMap<Resource>();
            var conditions = new List<EventConditionsTableItem>();
            conditions.AddRange(location.Select(x => new EventConditionsTableItem(x.Value, resources)));
            // Rows are ordered by ItemType, then by Title. For example, two conditions of the same
            // type titled B and A come out as A, then B.
            return conditions.OrderBy(x => x.ItemType).ThenBy(x => x.Title).ToList();
        }
    }
}
