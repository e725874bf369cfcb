/*
 * Supplies the rows and commands for the counters table. The constructor sets up filters, a
 * default create command limited to the SoftwareCounter object type, and the standard edit and
 * delete commands. GetResourceData reads every software counter from the current session and wraps
 * each one as a table row.
 */
using System.Collections.Generic;
using System.Linq;
using Garvanex.Controls;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews;
using CentralServer;
using Garvanex.Data;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.TableViews.EventsActions.Counters
{
    [Id("{{01CC34FD-C774-43F4-89B8-523B190BA6A9}")]
    public class CountersTableViewModel : EventsActionsTableViewModel<CountersTableItem>
    {
        public CountersTableViewModel()
        {
            UpdateFilters();

            // Marking the action IsDefault makes it the table's default command, and its caption
            // comes from the SoftwareCounter object info.
            Actions.Add(
                new UserAction(ExecuteCreateCounterCommand)
                {
                    Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.SoftwareCounter).NewItemCommandTitle,
                    ActionType = UserActionType.Create,
                    IsDefault = true,
                    Restrictions = { new ObjectTypesRestriction(CSObjectTypes.SoftwareCounter) }
                }
            );

            AddDefaultEditAction();
            AddDefaultDeleteAction();
        }

        public void ExecuteCreateCounterCommand()
        {
            // The new counter is created in the context's current parent group, and ProcessResult
            // then handles whatever outcome the create call reports.
            var result = Utils.CreateResource<SoftwareCounter>(new ResourceContext { ParentGroup = Context.ParentGroup });
            ProcessResult(result);
        }

        public override IList<CountersTableItem> GetResourceData()
        {
            var data = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
            {
                CSObjectTypes.SoftwareCounter
            });

            // When the session returns no data, the method returns null rather than an empty list.
            if (data == null) return null;

            var counters = data.GetEntityMap<SoftwareCounter>();

            var appEvents = new List<CountersTableItem>();

            appEvents.AddRange(counters.Select(x => new CountersTableItem(x.Value)));

            // Rows are ordered by item type, then by title using the default string ordering.
            var result = appEvents.OrderBy(x => x.ItemType).ThenBy(x => x.Title).ToList();

            return result;
        }
    }
}
