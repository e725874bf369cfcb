using System;
using Garvanex.Wizards.Infrastructure.Tools;

namespace Garvanex.Shell.Extensions
{
    /// <summary>
    /// Helpers around the server machine's services.
    /// </summary>
    public static class ServerHelpers
    {
        /// <summary>
        /// Starts every stopped service; returns false when that fails.
        /// </summary>
        public static bool TryStartAllServices()
        {
            try
            {
                ServerManager.StartServices();
                return !ServerManager.IsStopped;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
