using CentralServer;

namespace Garvanex.Shell
{
    /// <summary>
    /// Reads and changes the roles of a server object.
    /// </summary>
    public static class ServerHelpers
    {
        /// <summary>The file name (without extension) of a package's installer.</summary>
        public static string GetPackageName(InstallationPackages package)
        {
            return package.ToString();
        }

        public static bool HasRole(Server server, ServerRoles role)
        {
            return server != null && (server.Roles & role) == role;
        }

        /// <summary>
        /// Adds or removes the role; true when the roles changed.
        /// </summary>
        public static bool SetRole(Server server, ServerRoles role, bool value)
        {
            var roles = value ? server.Roles | role : server.Roles & ~role;
            if (roles == server.Roles)
                return false;
            server.Roles = roles;
            return true;
        }

        /// <summary>Runs a call on the configuration windows of the server with the given id.</summary>
        public static void Execute(int serverId, System.Action<ServerConsole> action)
        {
            Globals.CurrentSession.DataManager.Do(x => action(x.GetServerConsole(serverId)));
        }

        /// <summary>Runs a call on the configuration windows of the server with the given id and returns its answer.</summary>
        public static T Execute<T>(int serverId, System.Func<ServerConsole, T> function)
        {
            return Globals.CurrentSession.DataManager.Do(x => function(x.GetServerConsole(serverId)));
        }
    }
}
