/*
 * Builds the configuration table of users, user groups and LDAP user groups. The constructor
 * registers the item-type filters and the create, edit, assign, remove-from-group and delete
 * actions; some of these are added only with the Vip feature. GetResourceData reads the entities
 * from the current session and wraps each user and group as a row. The create commands hand the
 * table context's parent group to the resource creation and pass the outcome to ProcessResult.
 * Delete is enabled only when the selection avoids system objects, disallowed types, the signed-in
 * user and external users.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.TableViews.Configuration.Users
{
	[Id("{FE4119DB-B75F-42B8-9C89-16D2050AAAF7}")]
	public class UsersTableViewModel : ConfigurationResourceTableViewModel<UsersTableItem>
	{
		public UsersTableViewModel()
		{
			#region Filters

			// Matches both ordinary and LDAP groups, so with Vip an LDAP group is counted here and
			// again under the LDAP-only filter.
			Filters.Add(new TableFilter<UsersTableItem>
			{
				GetIsVisible = x => x.ItemType == ResourceType.UserGroup || x.ItemType == ResourceType.UserGroupLdap,
				ComposeText = count => string.Format(Resources.UsersTableViewModel_Filters_UserGroup_Format, count)
			});

			if (Globals.Features.Contains(Feature.Vip))
			{
				Filters.Add(new TableFilter<UsersTableItem>
				{
					GetIsVisible = x => x.ItemType == ResourceType.UserGroupLdap,
					ComposeText = count => string.Format(Resources.UsersTableViewModel_Filters_LdapUserGroup_Format, count)
				});
			}

			// Internal users get their own filter only with Vip, while the external-user filter
			// below is always added.
			if (Globals.Features.Contains(Feature.Vip))
			{
				Filters.Add(new TableFilter<UsersTableItem>
				{
					GetIsVisible = x => x.ItemType == ResourceType.User && x.IsExternal == false,
					ComposeText = count => string.Format(Resources.UsersTableViewModel_Filters_User_Format, count)
				});
			}

			Filters.Add(new TableFilter<UsersTableItem>
			{
				GetIsVisible = x => x.ItemType == ResourceType.User && x.IsExternal == true,
				ComposeText = count => string.Format(Resources.UsersTableViewModel_Filters_ExternalUser_Format, count)
			});

			// Runs once, after every filter has been added.
			UpdateFilters();

			#endregion

			#region Actions

			// The object info supplies the button text; this is the only action marked IsDefault,
			// and its restriction ties it to the User object type.
			var user = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.User);
			Actions.Add(new UserAction(ExecuteCreateUserCommand)
			{
				Text = user.NewItemCommandTitle,
				ActionType = UserActionType.Create,
				IsDefault = true,
				Restrictions = { new ObjectTypesRestriction(CSObjectTypes.User) }
			});

			var userGroup = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.UserGroup);
			Actions.Add(new UserAction(ExecuteCreateGroupCommand)
			{
				Text = userGroup.NewItemCommandTitle,
				ActionType = UserActionType.Create,
				Restrictions = { new ObjectTypesRestriction(CSObjectTypes.UserGroup) }
			});

			// Creating LDAP groups needs the Vip feature and is not offered in organization mode.
			if (Globals.Features.Contains(Feature.Vip) &&
			    !Globals.CurrentSession.IsOrganizationMode)
			{
				var ldapGroup = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.UserGroupLdap);
				Actions.Add(new UserAction(ExecuteCreateLdapGroupCommand)
				{
					Text = ldapGroup.NewItemCommandTitle,
					ActionType = UserActionType.Create,
					Restrictions = { new ObjectTypesRestriction(CSObjectTypes.UserGroupLdap) }
				});
			}

			// The shared actions are added after the create actions, so they follow them in
			// Actions order.
			AddDefaultEditAction();

			AddAssignGroupAction(ResourceType.User);

			AddRemoveFromGroupAction();

			AddDefaultDeleteAction();

			#endregion
		}

		#region Commands

		private void ExecuteCreateLdapGroupCommand()
		{
			// Each create command gives the new resource the table context's parent group, then
			// lets ProcessResult handle the returned result.
			var result = Utils.CreateResource<UserGroupLdap>(new DetailViews.ResourceContext
			{
				ParentGroup = Context.ParentGroup
			});

			ProcessResult(result);
		}

		protected void ExecuteCreateUserCommand()
		{
			var result = Utils.CreateResource<User>(new DetailViews.ResourceContext
			{
				ParentGroup = Context.ParentGroup
			});

			ProcessResult(result);
		}

		protected void ExecuteCreateGroupCommand()
		{
			var result = Utils.CreateResource<UserGroup>(new DetailViews.ResourceContext
			{
				ParentGroup = Context.ParentGroup
			});

			ProcessResult(result);
		}
		#endregion

		public override IList<UsersTableItem> GetResourceData()
		{
			// Relation objects are loaded along with the rest, but they get no rows of their own.
			var entities = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
			                                                         	{
			                                                         		CSObjectTypes.User,
			                                                         		CSObjectTypes.UserGroup,
			                                                         		CSObjectTypes.UserGroupLdap,
																			CSObjectTypes.Relation
																		});

			// A null read is returned as null, not as an empty list.
			if (entities == null) return null;

			var users = entities.GetEntityMap<User>();
			var userGroups = entities.GetEntityMap<UserGroup>();
			var ldapGroups = entities.GetEntityMap<UserGroupLdap>();

			var list = new List<UsersTableItem>();
			// Rows are ordered users, then groups, then LDAP groups; for example, 3 users, 2
			// groups and 1 LDAP group give 6 rows in that order.
			list.AddRange(users.Select(x => new UsersTableItem(x.Value)));
			list.AddRange(userGroups.Select(x => new UsersTableItem(x.Value)));
			list.AddRange(ldapGroups.Select(x => new UsersTableItem(x.Value)));

			return list;
		}

		protected override bool CanExecuteDeleteSelectedCommand()
		{
			// The checks run in order, and the first failing one returns false.
			if (SelectedCount == 0) return false;

			if (GetSelectedItems().Any(x => x.Resource.IsSystemObject || !Globals.AllowedObjectTypes.Contains(x.ObjectType))) return false;

			// Stops the signed-in user from deleting their own entry.
			if (GetSelectedItems().Any(x => x.Id == Globals.CurrentSession.UserId)) return false;

            // True only when none of the selected rows is an external user.
            return GetSelectedItems().Any(x => x.IsExternal == true) == false;
		}
	}
}
