// Stand-in for the central server's client API: the configuration windows a server shows on its own machine.
namespace CentralServer
{
    /// <summary>
    /// The configuration windows of one server. A server on another machine cannot be reached; the
    /// server on this machine has no configuration windows of its own, so it answers that its console
    /// is not available.
    /// </summary>
    public class ServerConsole
    {
        private readonly AdminSession _adminSession;
        private readonly int _serverId;

        internal ServerConsole(AdminSession adminSession, int serverId)
        {
            _adminSession = adminSession;
            _serverId = serverId;
        }

        /// <summary>Shows the settings window of a channel of the server; true when they were changed.</summary>
        public bool ShowChannelProperties(int ownerHandle, string title, int channelId)
        {
            _adminSession.CheckConsole(_serverId, channelId);
            throw new CSException(ErrorCodes.ConsoleNotAvailable);
        }

        /// <summary>Shows the server's video content analytics licence window.</summary>
        public void ShowServerVcaLicenseProperties(int ownerHandle, string title)
        {
            _adminSession.CheckConsole(_serverId, 0);
            throw new CSException(ErrorCodes.ConsoleNotAvailable);
        }
    }

    public partial class AdminSession
    {
        /// <summary>The configuration windows of a server.</summary>
        public ServerConsole GetServerConsole(int serverId)
        {
            _session.CheckFull();
            return new ServerConsole(this, serverId);
        }

        /// <summary>
        /// Checks that the server (and the channel, unless 0) exists and that the server is this
        /// machine.
        /// </summary>
        internal void CheckConsole(int serverId, int channelId)
        {
            _session.CheckFull();
            var server = Server.Find<CentralServer.Server>(CSObjectTypes.Server, serverId);
            if (server == null)
                throw new CSException(ErrorCodes.ObjectNotFound);
            if (channelId != 0)
            {
                var channel = Server.Find<DeviceChannel>(CSObjectTypes.DeviceChannel, channelId);
                if (channel == null || channel.ServerId != serverId)
                    throw new CSException(ErrorCodes.ObjectNotFound);
            }
            if (server.Id != BuiltIn.CentralServerId && !LocalServer.IsThisMachine(server.Host))
                throw new CSException(ErrorCodes.HostUnreachable);
        }
    }
}
