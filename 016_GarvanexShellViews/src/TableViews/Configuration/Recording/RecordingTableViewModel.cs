/*
 * Recording table that lists recording configs, profiles and schedules together. The constructor
 * adds one filter per object type and refreshes the filters. It then adds a create action for each
 * type and the default edit and delete actions. GetResourceData fetches all three types in one
 * data reader call and wraps each object in a RecordingTableItem. Each create command starts
 * creation of its type and passes the result to ProcessResult.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.Configuration.Recording
{
    [Id("{5A038BB7-F927-46B0-9C94-066FEA6E18FC}")]
    public class RecordingTableViewModel : ConfigurationResourceTableViewModel<RecordingTableItem>
    {
        public RecordingTableViewModel()
        {
            // Each filter selects rows by ItemType and formats its label with the count it
            // receives; the three filters match the three object types GetResourceData loads.
            Filters.Add(new TableFilter<RecordingTableItem>
            {
                GetIsVisible = x => x.ItemType == ResourceType.RecordingConfig,
                ComposeText =
                    count => string.Format(Resources.RecordingTableViewModel_Filters_RecordingConfig_Format, count)
            });

            Filters.Add(new TableFilter<RecordingTableItem>
            {
                GetIsVisible = x => x.ItemType == ResourceType.RecordingProfile,
                ComposeText =
                    count => string.Format(Resources.RecordingTableViewModel_Filters_RecordingProfile_Format, count)
            });

            Filters.Add(new TableFilter<RecordingTableItem>
            {
                GetIsVisible = x => x.ItemType == ResourceType.RecordingSchedule,
                ComposeText =
                    count => string.Format(Resources.RecordingTableViewModel_Filters_RecordingSchedule_Format, count)
            });

            // Runs after all three filters are added, so the refresh covers each of them.
            UpdateFilters();


            // Only the recording config create action is the default; each create action carries a
            // restriction for its own object type.
            Actions.Add(new UserAction(ExecuteCreateRecordingConfigCommand)
            {
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.RecordingConfig).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true,
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.RecordingConfig) }
            });

            Actions.Add(new UserAction(ExecuteCreateRecordingProfileCommand)
            {
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.RecordingProfile).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.RecordingProfile) }
            });

            Actions.Add(new UserAction(ExecuteCreateRecordingScheduleCommand)
            {
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.RecordingSchedule).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.RecordingSchedule) }
            });

            // Edit and delete come from the base class helpers and are added after the create
            // actions.
            AddDefaultEditAction();


            AddDefaultDeleteAction();
        }

        /// <summary>
        /// The create commands differ only in the resource type passed to Utils.CreateResource.
        /// </summary>
        protected void ExecuteCreateRecordingConfigCommand()
        {
            var dialogResult = Utils.CreateResource<CentralServer.RecordingConfig>(new ResourceContext());
            ProcessResult(dialogResult);
        }

        protected void ExecuteCreateRecordingProfileCommand()
        {
            var dialogResult = Utils.CreateResource<CentralServer.RecordingProfile>(new ResourceContext());
            ProcessResult(dialogResult);
        }

        protected void ExecuteCreateRecordingScheduleCommand()
        {
            var dialogResult = Utils.CreateResource<CentralServer.RecordingSchedule>(new ResourceContext());
            ProcessResult(dialogResult);
        }

        public override IList<RecordingTableItem> GetResourceData()
        {
            // All three types are requested together; a null entity set gives null, not an empty
            // list.
            var entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
                                                                          {
                                                                              CSObjectTypes.RecordingConfig,
                                                                              CSObjectTypes.RecordingProfile,
                                                                              CSObjectTypes.RecordingSchedule
                                                                          });
            if (entitySet == null)
                return null;

            // Each map comes from the same entity set, one per requested type.
            var configMap = entitySet.GetEntityMap<RecordingConfig>();
            var profileMap = entitySet.GetEntityMap<RecordingProfile>();
            var scheduleMap = entitySet.GetEntityMap<RecordingSchedule>();

            // Rows are grouped by type: configs, then profiles, then schedules. Example: two
            // configs, one profile and no schedules give three rows, with the configs first.
            var items = new List<RecordingTableItem>();
            items.AddRange(configMap.Select(x => new RecordingTableItem(x.Value)));
            items.AddRange(profileMap.Select(x => new RecordingTableItem(x.Value)));
            items.AddRange(scheduleMap.Select(x => new RecordingTableItem(x.Value)));
            return items;
        }
    }
}
