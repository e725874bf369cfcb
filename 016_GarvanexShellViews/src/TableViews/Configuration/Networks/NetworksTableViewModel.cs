/*
 * Supplies the rows and commands for the networks table. Rows come from GetResourceData, one per
 * Network entity in the current session's data set. The constructor registers the create, edit and
 * delete actions, and a navigation action. That action is enabled only when exactly one network
 * row is selected and opens the servers view for it. The whole view is enabled only if the
 * Networks feature is present.
 */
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
using IdAttribute = Garvanex.Infrastructure.Annotations.IdAttribute;

namespace Garvanex.Shell.Views.TableViews.Configuration.Networks
{
	[Id("{57E03DE2-DF3A-4318-BF37-E92FD04A3446}")]
	public class NetworksTableViewModel: ConfigurationResourceTableViewModel<NetworksTableItem>
	{
		public NetworksTableViewModel()
		{
			// No filters are added in this class before this call.
			this.UpdateFilters();

			this.Actions.Add(new UserAction(this.ExecuteCreateNetworkCommand, null)
			{
				Restrictions = { new ObjectTypesRestriction(CSObjectTypes.Network) },
				Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.Network).NewItemCommandTitle,
				ActionType = UserActionType.Create,
				IsDefault = true
			});

			this.AddDefaultEditAction();
			this.AddDefaultDeleteAction();

			// Feature availability is read once here; the table stays disabled for sessions
			// without the Networks feature.
			this.IsEnabled = Globals.Features.Contains(Feature.Networks);

			// Navigation is further limited to users holding the VMS admin-control permission.
			this.Actions.Add(new UserAction(this.ExecuteNavigateToServersCommand, this.CanExecuteNavigateToServersCommand)
			                 {
				                 Text = Resources.NetworksTableViewModel_Actions_NavigateToServers_Text,
				                 ActionType = UserActionType.Navigation,
				                 Restrictions = {new UserPermissionsRestriction(AdminPermissions.VMSAdminControl)}
			                 });
		}

		private void ExecuteCreateNetworkCommand()
		{
			// The new network goes into the current context's parent group; ProcessResult handles
			// the dialog outcome.
			var viewResult = Utils.CreateResource<Network>(new ResourceContext { ParentGroup = this.Context.ParentGroup });

			this.ProcessResult(viewResult);
		}

		public override IList<NetworksTableItem> GetResourceData()
		{
			EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> {CSObjectTypes.Network, CSObjectTypes.MapItem});

			// A null entity set yields null, not an empty list, so callers must handle both; an
			// empty map gives an empty list.
			if (entitySet == null)
			{
				return null;
			}

			EntityMap<Network> networksEntityMap = entitySet.GetEntityMap<Network>();

			List<NetworksTableItem> tableItems = new List<NetworksTableItem>();

			tableItems.AddRange(networksEntityMap.Select(x => new NetworksTableItem(x.Value)));

			return tableItems;
		}

		#region Methods

		private bool CanExecuteNavigateToServersCommand()
		{
			// Counts selected network rows: one gives true, while zero or two or more give false.
			int itemsCount = Items.Where(x => x.IsSelected && x.ItemType == CentralServer.ResourceType.Network).Count();

			return itemsCount == 1;
		}

		private void ExecuteNavigateToServersCommand()
		{
			var item = Items.Where(x => x.IsSelected && x.ItemType == CentralServer.ResourceType.Network).FirstOrDefault();

			// Guards against running with no selected network even though CanExecute normally
			// prevents it.
			if (item == null) return;

			ChangeView(ViewType.Servers, new[] { item });
		}

		#endregion
	}
}
