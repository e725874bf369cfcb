/*
 * Organizations configuration table. The constructor refreshes filters and adds create,
 * switch-to-organization, delete and edit actions. GetResourceData loads Organization objects from
 * the session's data reader, one row each, and the switch action makes the single selected
 * organization the session's current one.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;


namespace Garvanex.Shell.Views.TableViews.Configuration.Organizations
{
    [Id("{61E19468-E2D4-434D-AB4C-AFEB8C242693}")]
    public class OrganizationsTableViewModel : ConfigurationResourceTableViewModel<OrganizationsTableItem>
    {
		public OrganizationsTableViewModel()
		{
			// filters
			UpdateFilters();

			// actions
			var serverInfo = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.Organization);
			// Create is the default action and carries an Organization object type restriction.
			Actions.Add(new UserAction(ExecuteCreateOrganizationCommand)
							{
								Text = serverInfo.NewItemCommandTitle,
								ActionType = UserActionType.Create,
								IsDefault = true,
								Restrictions = { new ObjectTypesRestriction(CSObjectTypes.Organization) }
							});
			Actions.Add(new UserAction(ExecuteSwitchToOrganizationCommand, CanExecuteSwitchToOrganizationCommand)
            {
                Text = Properties.Resources.OrganizationsTableViewModel_Actions_SwitchToOrganization_Text,
                ActionType = UserActionType.Other
            });
			AddDefaultDeleteAction();
			AddDefaultEditAction();
			// The whole table is disabled unless the licence has the Organizations feature.
			IsEnabled = Globals.Features.Contains(Feature.Organizations);
		}


        /// <summary>
        /// Single throws unless exactly one selected row is an organization, so this relies on
        /// CanExecuteSwitchToOrganizationCommand being checked.
        /// </summary>
        protected void ExecuteSwitchToOrganizationCommand()
        {
            var organization = Items.Single(x => x.IsSelected && x.ItemType == ResourceType.Organization);
            Globals.CurrentSession.CurrentOrganizationId = organization.Id;
        }

        /// <summary>
        /// Example: two selected organizations give a count of 2 and disable the action; one
        /// selected organization plus selected rows of other types still gives 1.
        /// </summary>
        protected bool CanExecuteSwitchToOrganizationCommand()
        {
            var targets = Items.Where(x => x.IsSelected && x.ItemType == ResourceType.Organization);
            return targets.Count() == 1;
        }

        /// <summary>
        /// Opens creation of a new Organization with an empty ResourceContext and passes the dialog
        /// result to ProcessResult.
        /// </summary>
        protected void ExecuteCreateOrganizationCommand()
        {
            var dialogResult = Utils.CreateResource<Organization>(new ResourceContext());
            ProcessResult(dialogResult);
        }


        public override IList<OrganizationsTableItem> GetResourceData()
        {
            var entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
                                                                          {
                                                                              CSObjectTypes.Organization
                                                                          });

            // A null entity set gives null, not an empty list.
            if (entitySet == null)
                return null;

            var organizationMap = entitySet.GetEntityMap<Organization>();
            var items = new List<OrganizationsTableItem>();
            // One row per map entry, built from the entry's value.
            items.AddRange(organizationMap.Select(x => new OrganizationsTableItem(x.Value)));
            return items;
        }
    }
}
