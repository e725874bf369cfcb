using System;
using System.IO;
using CentralServer;
using Garvanex.Data;
using Garvanex.Shell;

namespace Garvanex.Tests
{
    /// <summary>
    /// The console's session as ConsoleApplication starts it after the login (Globals.StartSession),
    /// against a server that keeps its objects in a file of its own. Test classes that use it
    /// belong to the "Central server" collection.
    /// </summary>
    public sealed class ConsoleTestSession : IDisposable
    {
        private readonly string _store;

        public ConsoleTestSession()
        {
            _store = Path.Combine(Path.GetTempPath(), "garvanex-console-" + Guid.NewGuid().ToString("N") + ".store");
            Environment.SetEnvironmentVariable(LocalServer.StoreEnvironmentVariable, _store);
            Globals.Reset();
            Connection = GarvanexConnection.CreateConnection("localhost", "admin", string.Empty, false);
            Connection.ConnectSynchronously();
            Globals.StartSession(Connection);
        }

        public GarvanexConnection Connection { get; private set; }

        public Session Session
        {
            get { return Globals.CurrentSession; }
        }

        public void Dispose()
        {
            LocalServer.SetLicense(LicenseTypes.Free, LicenseFeatures.None);
            Globals.Reset();
            Connection.Dispose();
            Environment.SetEnvironmentVariable(LocalServer.StoreEnvironmentVariable, null);
            if (File.Exists(_store))
                File.Delete(_store);
        }
    }
}
