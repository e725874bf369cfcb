/*
 * Drives the servers configuration table. When the Servers feature is on, it adds group and server
 * filters plus create, mirror and search actions, and otherwise it clears the filters.
 * GetResourceData loads servers, groups, clusters and networks in one read. It then asks for the
 * servers' connections in a second request, builds one row per server and per group, and flags
 * rows whose addresses clash with another row.
 */
namespace Garvanex.Shell.Views.TableViews.Configuration.Servers {
  using Garvanex.Data;
  using Garvanex.Infrastructure.Annotations;
  using Garvanex.Infrastructure.Bindings.Commands;
  using Garvanex.Shell.Data;
  using Garvanex.Shell.Views.Common;
  using Garvanex.Shell.Views.DetailViews;
  using Garvanex.Shell.Views.Wizards.ServerAutoDiscovery;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  [Id("{A6874D5C-7AF3-47EC-9CB9-4030808332BC}")]
  public class ServersTableViewModel : ConfigurationResourceTableViewModel<ServersTableItem> {

    public ServersTableViewModel() {
      if (Globals.Features.Contains(Feature.Servers)) {
        this.Filters.Add(new TableFilter<ServersTableItem> {
          GetIsVisible = x => x.ItemType == CentralServer.ResourceType.ServerGroup,
          ComposeText = count => string.Format(Garvanex.Shell.Properties.Resources.ServersTableViewModel_Filters_ServerGroup_Format, count)
        });

        this.Filters.Add(new TableFilter<ServersTableItem> {
          GetIsVisible = x => x.ItemType == CentralServer.ResourceType.Server,
          ComposeText = count => string.Format(Garvanex.Shell.Properties.Resources.ServersTableViewModel_Filters_Server_Format, count)
        });

        // Run after the two filters are added; the else branch calls it as well, after clearing
        // the filters.
        this.UpdateFilters();

        this.Actions.Add(new UserAction(this.ExecuteCreateServerCommand) {
          Text = ServerModelHelpers.GetCsObjectInfo(CentralServer.CSObjectTypes.Server).NewItemCommandTitle,
          ActionType = UserActionType.Create,
          IsDefault = true,
          Restrictions = { new ObjectTypesRestriction(CentralServer.CSObjectTypes.Server) }
        });

        this.Actions.Add(new UserAction(this.ExecuteCreateServerGroupCommand) {
          Text = ServerModelHelpers.GetCsObjectInfo(CentralServer.CSObjectTypes.ServerGroup).NewItemCommandTitle,
          ActionType = UserActionType.Create,
          Restrictions = { new ObjectTypesRestriction(CentralServer.CSObjectTypes.ServerGroup) }
        });

        if (Globals.Features.Contains(Feature.Mirroring)) {
          // This action is added only when both the Servers and Mirroring features are on.
          this.Actions.Add(new UserAction(this.ExecuteCreateMirroringServerCommand, this.CanExecuteCreateMirroringServerCommand) {
            Text = Garvanex.Shell.Properties.Resources.ServersTableViewModel_NewMirrorServer,
            ActionType = UserActionType.Create,
            Restrictions = { new ObjectTypesRestriction(CentralServer.CSObjectTypes.Server) }
          });
        }
        this.Actions.Add(new UserAction(this.ExecutePerformServerSearchCommand) {
          Text = Garvanex.Shell.Properties.Resources.ServersTableViewModel_Actions_PerformServerSearch,
          ActionType = UserActionType.Create,
          Restrictions = { new ObjectTypesRestriction(CentralServer.CSObjectTypes.Server) }
        });
      }
      else {
        this.Filters.Clear();
        this.UpdateFilters();
      }

      // Editing is added in both branches, while group assignment, removal from a group and
      // deletion are added only when the Servers feature is on.
      this.AddDefaultEditAction();

      if (Globals.Features.Contains(Feature.Servers)) {
        this.AddAssignGroupAction(CentralServer.ResourceType.Server);
        this.AddRemoveFromGroupAction();
        this.AddDefaultDeleteAction();
      }
    }

    protected override bool CanExecuteDeleteSelectedCommand() {
      if (this.SelectedCount == 0)
        return false;

      // Blocked if any selected row is a central server or has an object type missing from the
      // allowed types.
      return this.GetSelectedItems().All(x => !x.IsCentral && Globals.AllowedObjectTypes.Contains(x.ObjectType));
    }

    private void ExecuteCreateServerGroupCommand() {
      var result = Utils.CreateResource<CentralServer.ServerGroup>(new ResourceContext {
        ParentGroup = base.Context.ParentGroup
      });
      this.ProcessResult(result);
    }

    private void ExecuteCreateServerCommand() {
      var result = Utils.CreateResource<CentralServer.Server>(new ResourceContext {
        ParentGroup = base.Context.ParentGroup
      });
      this.ProcessResult(result);
    }

    private void ExecuteCreateMirroringServerCommand() {
      var result = Utils.CreateResource<CentralServer.Server>(new ResourceContext {
        ParentGroup = base.Context.ParentGroup,
        AfterCreate = x => ((CentralServer.Server)x).Roles = CentralServer.ServerRoles.Mirror
      });
      this.ProcessResult(result);
    }

    private bool CanExecuteCreateMirroringServerCommand() {
      // Allowed only while no loaded row is a mirror; an empty table allows it.
      return this.Items.All(x => !x.IsMirror);
    }

    private async void ExecutePerformServerSearchCommand() {
      var result = Utils.PerformServerSearch();

      // The table reloads only when the search returns true.
      if (result) {
        await this.RefreshDataAsync();
      }
    }

    public override IList<ServersTableItem> GetResourceData() {
      var set = Globals.CurrentSession.DataReader.GetData(new[] { CentralServer.CSObjectTypes.Server, CentralServer.CSObjectTypes.ServerGroup, CentralServer.CSObjectTypes.FailoverCluster, CentralServer.CSObjectTypes.Network });

      // A null data set makes the whole result null rather than an empty list.
      if (set == null)
        return null;

      var serverMap = set.GetEntityMap<CentralServer.Server>();
      var serverGroupMap = set.GetEntityMap<CentralServer.ServerGroup>();
      var networkMap = set.GetEntityMap<CentralServer.Network>();

      // Connections come from a second request that is scoped to every loaded server.
      var request = new CentralServer.ObjectRequestEx();
      request.ObjectTypes.Add(CentralServer.CSObjectTypes.Connection);
      request.Resources.AddRange(serverMap.Values);

      var result = Globals.CurrentSession.DataManager.GetObjects(request);

      if (result == null)
        return null;

      var retval = new List<ServersTableItem>();

      foreach (var server in serverMap) {
        // Only the first connection whose ResourceId matches the server is used; a server with
        // none gets a null connection.
        var connection = result.GetCsObjects<CentralServer.Connection>().FirstOrDefault(x => x.ResourceId == server.Key);
        CentralServer.Network network = null;

        // The network stays null when there is no connection or no network has the connection's
        // NetworkId.
        if ((connection == null) || !networkMap.TryGetValue(connection.NetworkId, out network))
          network = null;

        retval.Add(new ServersTableItem(server.Value, connection, network));
      }

      retval.AddRange(serverGroupMap.Select(x => new ServersTableItem(x.Value)));

      for (var i = 0; i < retval.Count; i++) {
        var item = retval[i];

        // Rows with neither address, such as groups, are never flagged, and their null IPs never
        // match a non-blank IP.
        if ((item.LocalIp == null) && (item.InternetIp == null))
          continue;

        for (var j = 0; j < retval.Count; j++) {
          // Skipping the row itself keeps it from matching its own address.
          if (j == i)
            continue;

          var other = retval[j];

          if (!string.IsNullOrWhiteSpace(item.LocalIp) && (item.LocalIp == other.LocalIp)) {
            if (item.NetworkId == other.NetworkId)
              item.HasLocalAddressWarning = true;
          }

          if (!string.IsNullOrWhiteSpace(item.InternetIp) && (item.InternetIp == other.InternetIp)) {
            // One equal port is enough, and two null ports count as equal. The flags are only ever
            // set to true, so rows without a clash keep null.
            if ((item.InternetVmsPort == other.InternetVmsPort) || (item.InternetHttpPort == other.InternetHttpPort))
              item.HasInternetAddressWarning = true;
          }
        }
      }

      return retval;
    }

    public override IList<ServersTableItem> GetResourceData(CentralServer.IResource resource) {
      // For a network, the full list is rebuilt and only server rows with that NetworkId are kept;
      // other resource types go to the base class.
      if (resource.Type == CentralServer.ResourceType.Network) {
        var data = this.GetResourceData();

        if (data == null)
          return null;

        return data.Where(x => (x.ItemType == CentralServer.ResourceType.Server) && (x.NetworkId == resource.Id)).ToList();
      }

      return base.GetResourceData(resource);
    }
  }
}
