/*
 * Supplies rows, filters and commands for the user buttons table, which mixes buttons and button
 * groups. The constructor adds one filter per row kind, then create actions for buttons and
 * groups, and delete, assign-to-group, remove-from-group and edit actions. GetResourceData reads
 * both entity types from the session and returns them as one sorted list. The view is enabled only
 * when the UserButtons feature is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.Configuration.UserButtons
{
	[Id("{EBB4EA4B-1754-417F-9418-9D743AB700B5}")]
	public class UserButtonsTableViewModel: ConfigurationResourceTableViewModel<UserButtonsTableItem>
	{
		public UserButtonsTableViewModel()
		{
			// Each filter matches one resource type and formats its label from a localized pattern
			// and the matching row count.
			this.Filters.Add(new TableFilter<UserButtonsTableItem>
			{
				GetIsVisible = x => x.ItemType == CentralServer.ResourceType.UserButtonGroup,
				ComposeText = count => string.Format(Garvanex.Shell.Properties.Resources.UserButtonsTableViewModel_Filters_UserButtonGroup_Format, count)
			});
			this.Filters.Add(new TableFilter<UserButtonsTableItem>
			{
				GetIsVisible = x => x.ItemType == CentralServer.ResourceType.UserButton,
				ComposeText = count => string.Format(Garvanex.Shell.Properties.Resources.UserButtonsTableViewModel_Filters_UserButton_Format, count)
			});
			// Called after both filters are added so they take part in the update.
			this.UpdateFilters();

			// Creating a button is the default action; creating a group is not.
			this.Actions.Add(new UserAction(this.ExecuteCreateUserButtonCommand, null)
			{
				Restrictions = { new ObjectTypesRestriction(CSObjectTypes.UserButton) },
				Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.UserButton).NewItemCommandTitle,
				ActionType = UserActionType.Create,
				IsDefault = true
			});
			this.Actions.Add(new UserAction(this.ExecuteCreateGroupCommand, null)
			{
				Restrictions = { new ObjectTypesRestriction(CSObjectTypes.UserButtonGroup) },
				Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.UserButtonGroup).NewItemCommandTitle,
				ActionType = UserActionType.Create
			});
			this.AddDefaultDeleteAction();
			// Group assignment is offered for UserButton rows, so buttons can be moved into
			// groups.
			this.AddAssignGroupAction(CentralServer.ResourceType.UserButton);
			this.AddRemoveFromGroupAction();
			this.AddDefaultEditAction();
			this.IsEnabled = Globals.Features.Contains(Feature.UserButtons);
		}

		public void ExecuteCreateUserButtonCommand()
		{
			// The cast lambda is invoked immediately, so this equals passing a new context whose
			// parent group is read when the command runs.
			CsObjectViewDialogResult viewResult = Utils.CreateResource<CentralServer.UserButton>(((Func<ResourceContext>) (() => new ResourceContext { ParentGroup = this.Context.ParentGroup }))());
			this.ProcessResult(viewResult);
		}

		protected void ExecuteCreateGroupCommand()
		{
			CsObjectViewDialogResult viewResult = Utils.CreateResource<CentralServer.UserButtonGroup>(((Func<ResourceContext>) (() => new ResourceContext { ParentGroup = this.Context.ParentGroup }))());
			this.ProcessResult(viewResult);
		}

		public override IList<UserButtonsTableItem> GetResourceData()
		{
			EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> {CSObjectTypes.UserButton, CSObjectTypes.UserButtonGroup, CSObjectTypes.MapItem});
			// Null from the reader is passed on as null rather than as an empty list.
			if (entitySet == null)
			{
				return null;
			}

			EntityMap<CentralServer.UserButton> buttonsEntityMap = entitySet.GetEntityMap<CentralServer.UserButton>();
			EntityMap<CentralServer.UserButtonGroup> groupsEntityMap = entitySet.GetEntityMap<CentralServer.UserButtonGroup>();

			List<UserButtonsTableItem> tableItems = new List<UserButtonsTableItem>();

			// Buttons and groups are both collected before sorting, so the insertion order does
			// not matter.
			tableItems.AddRange(buttonsEntityMap.Select(x => new UserButtonsTableItem(x.Value)));
			tableItems.AddRange(groupsEntityMap.Select(x => new UserButtonsTableItem(x.Value)));

            // Rows are ordered by ItemType enum value, then by title with the default
            // culture-aware string comparison. All rows of one type therefore stay together.
            var items = tableItems.OrderBy(x => x.ItemType).ThenBy(x => x.Title).ToList();

			return items;
		}
	}
}
