using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.Networks
{
    /// <summary>
    /// Table row for one Network: its public address and local mask beside the resource columns.
    /// </summary>
    public class NetworksTableItem : ResourceTableItem
    {
        public NetworksTableItem(Network network)
            : base(network)
        {
            PublicIp = network.PublicIp;
            LocalMask = network.LocalMask;
        }

        public string PublicIp { get; private set; }

        public string LocalMask { get; private set; }
    }
}
