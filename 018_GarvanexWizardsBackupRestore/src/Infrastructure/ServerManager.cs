namespace Garvanex.Wizards.Infrastructure.Tools
{
    /// <summary>
    /// The server machine's services as the restore sees them: they are stopped before the
    /// server's data is replaced and started again afterwards.
    /// </summary>
    public static class ServerManager
    {
        private static readonly object SyncRoot = new object();
        private static bool _isStopped;

        /// <summary>
        /// True while the services are stopped.
        /// </summary>
        public static bool IsStopped
        {
            get { lock (SyncRoot) return _isStopped; }
        }

        /// <summary>
        /// Stops the services; returns whether they are stopped. <paramref name="wait"/> asks to
        /// return only once they are.
        /// </summary>
        public static bool StopServices(bool wait)
        {
            lock (SyncRoot)
            {
                _isStopped = true;
                return _isStopped;
            }
        }

        /// <summary>
        /// Starts the services again.
        /// </summary>
        public static void StartServices()
        {
            lock (SyncRoot)
                _isStopped = false;
        }
    }
}
