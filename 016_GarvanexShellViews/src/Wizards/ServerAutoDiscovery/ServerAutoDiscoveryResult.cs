using System.Collections.Generic;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Wizards.ServerAutoDiscovery
{
    /// <summary>
    /// The servers a search found and the servers the configuration holds after the chosen ones
    /// were added. Successful only when servers were added.
    /// </summary>
    public class ServerAutoDiscoveryResult : ViewDialogResult
    {
        public ServerAutoDiscoveryResult() : base(false)
        {
            FoundServers = new List<IGarvanexFoundNetworkServer>();
            Servers = new List<CentralServer.Server>();
        }

        public List<IGarvanexFoundNetworkServer> FoundServers { get; private set; }

        public List<CentralServer.Server> Servers { get; private set; }

        /// <summary>
        /// Keeps the lists: a cancelled search still reports what it found.
        /// </summary>
        protected override void OnReset()
        {
        }
    }
}
