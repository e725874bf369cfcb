/*
 * Models one row of the servers table, made either from a server group or from a server with its
 * connection and network. The server constructor works out local and Internet addresses and ports,
 * the cluster id, the central and mirror flags and the network id. The two warning flags start as
 * null and are set later by the view model.
 */
namespace Garvanex.Shell.Views.TableViews.Configuration.Servers {
  using Garvanex.Infrastructure.Extensions;
  using Garvanex.Shell.Helpers;
  public class ServersTableItem : ResourceTableItem {
    public ServersTableItem(CentralServer.ServerGroup serverGroup)
      : base(serverGroup) {
    }

    public ServersTableItem(CentralServer.Server server, CentralServer.Connection connection, CentralServer.Network network)
      : base(server) {

      // With a network, its public IP and the connection's public ports are the Internet values,
      // and the connection's own address and ports are the local ones.
      if (network != null) {
        this.InternetIp = network.PublicIp;

        if (connection != null) {
          this.InternetVmsPort = connection.VmsPortPublic;
          this.InternetHttpPort = connection.HttpPortPublic;

          this.LocalIp = connection.Address;
          this.LocalVmsPort = connection.VmsPort;
          this.LocalHttpPort = connection.HttpPort;
        }
      }
      else if (connection != null) {
        this.InternetIp = connection.Address;
        this.InternetVmsPort = connection.VmsPort;
        this.InternetHttpPort = connection.HttpPort;
      }

      // A cluster id of 0 becomes null, so the row shows no cluster for 0.
      this.FailoverCluserId = server == null || server.FailoverClusterId == 0 ? default(int?) : (int?)server.FailoverClusterId;

      this.IsCentral = (server != null) && server.IsCentral();

      this.IsMirror = server != null && ServerHelpers.HasRole(server, CentralServer.ServerRoles.Mirror);

      this.NetworkId = connection.Get(x => x.NetworkId, 0);
    }

    public int? FailoverCluserId { get; private set; }

    public bool IsCentral { get; private set; }

    public bool IsMirror { get; private set; }

    public string LocalIp { get; private set; }

    public int? LocalVmsPort { get; private set; }

    public string InternetIp { get; private set; }

    public int? InternetVmsPort { get; private set; }

    public int? LocalHttpPort { get; private set; }

    public int? InternetHttpPort { get; private set; }

    public int? NetworkId { get; private set; }

    public bool? HasLocalAddressWarning { get; set; }

    public bool? HasInternetAddressWarning { get; set; }
  }

}
