// Stand-in for the central server's client API: the connection, the modules of a session and the
// calls a client makes on them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CentralServer.Audit;

namespace CentralServer.ServerConnection
{
    /// <summary>
    /// A connection to a central server. <see cref="Connect"/> logs in on a worker thread and then
    /// calls <see cref="OnConnected"/> with the session's modules, or <see cref="OnDisconnected"/>
    /// with the error code.
    /// </summary>
    public class Connection : IDisposable
    {
        private readonly object _connectLock = new object();
        private LocalServer.SessionState _session;
        private Modules _modules;
        private int _attempt;

        protected Connection()
        {
        }

        public string Host { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public bool AutoReconnect { get; set; }

        /// <summary>0 while a session is open; otherwise the code of the last failure.</summary>
        public int SessionErrorCode { get; private set; }

        public event EventHandler Connected;
        public event EventHandler Disconnected;

        public void Connect()
        {
            int attempt;
            string host, user, password;
            lock (_connectLock)
            {
                attempt = ++_attempt;
                host = Host;
                user = User;
                password = Password;
            }
            OnConnecting();
            var thread = new Thread(() => Login(attempt, host, user, password)) { IsBackground = true, Name = "Server connection" };
            thread.Start();
        }

        private void Login(int attempt, string host, string user, string password)
        {
            int errorCode;
            LocalServer.SessionState session;
            try
            {
                session = LocalServer.Instance.Login(host, user, password, out errorCode);
            }
            catch (CSException exception)
            {
                session = null;
                errorCode = exception.ErrorCode;
            }
            lock (_connectLock)
            {
                if (attempt != _attempt)
                {
                    // Aborted or started again meanwhile.
                    if (session != null)
                        LocalServer.Instance.Logout(session);
                    return;
                }
                _session = session;
                _modules = session == null ? null : new Modules(session, errorCode);
                SessionErrorCode = errorCode;
            }
            if (session == null)
                OnDisconnected(errorCode);
            else
                OnConnected(_modules);
        }

        public void Disconnect()
        {
            LocalServer.SessionState session;
            lock (_connectLock)
            {
                _attempt++;
                session = _session;
                _session = null;
                _modules = null;
            }
            if (session == null)
                return;
            OnDisconnecting(0);
            LocalServer.Instance.Logout(session);
            OnDisconnected(0);
        }

        /// <summary>Stops a connection attempt, or closes the session.</summary>
        public void Abort()
        {
            bool connecting;
            lock (_connectLock)
            {
                connecting = _session == null;
                if (connecting)
                    _attempt++;
            }
            if (connecting)
                OnDisconnected(ErrorCodes.RequestCanceledByUser);
            else
                Disconnect();
        }

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>The server's version, and whether this client matches it.</summary>
        public ServerVersionInfo GetServerVersionInfo()
        {
            var version = typeof(Connection).Assembly.GetName().Version;
            return new ServerVersionInfo { ProductVersion = version, ClientVersion = version };
        }

        /// <summary>A newer client offered by the server, or null when this one is current.</summary>
        public ClientUpgradeData GetClientUpgradeData()
        {
            return null;
        }

        protected virtual void OnConnecting()
        {
        }

        protected virtual void OnConnected(Modules modules)
        {
            var handler = Connected;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected virtual void OnDisconnecting(int result)
        {
        }

        protected virtual void OnDisconnected(int result)
        {
            SessionErrorCode = result;
            var handler = Disconnected;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    [Serializable]
    public class ServerVersionInfo
    {
        public Version ProductVersion { get; set; }
        public Version ClientVersion { get; set; }
    }

    [Serializable]
    public class ClientUpgradeData
    {
        public string Host { get; set; }
        public string PackageUrl { get; set; }
        public string PackageVersion { get; set; }
    }
}

namespace CentralServer
{
    /// <summary>The parts of an open session.</summary>
    public class Modules
    {
        internal Modules(LocalServer.SessionState session, int sessionErrorCode)
        {
            Session = session;
            SessionErrorCode = sessionErrorCode;
            AdminSession = new AdminSession(session, this);
            AuditJournal = new AuditJournal(session);
            Client = new CentralServerClient(session);
        }

        internal LocalServer.SessionState Session { get; private set; }

        /// <summary>0, or the reason the session can only change the user's password.</summary>
        public int SessionErrorCode { get; private set; }

        public AdminSession AdminSession { get; private set; }

        public AuditJournal AuditJournal { get; private set; }

        public CentralServerClient Client { get; private set; }
    }

    [Serializable]
    public class License
    {
        /// <summary>The channels a server nobody activated or paid for may have enabled.</summary>
        internal const int FreeChannelCount = 16;

        public LicenseTypes Type { get; set; }
        public LicenseFeatures FeatureFlags { get; set; }

        /// <summary>The most channels the server may have enabled.</summary>
        public int ChannelCount { get; set; }
    }

    /// <summary>What the session's user may administer.</summary>
    [Serializable]
    public class EffectiveUserPrivileges
    {
        public EffectiveUserPrivileges()
        {
            Permissions = new List<AdminPermissions>();
            PermittedObjectTypes = new List<CSObjectTypes>();
        }

        public List<AdminPermissions> Permissions { get; private set; }
        public List<CSObjectTypes> PermittedObjectTypes { get; private set; }
    }

    /// <summary>A device model a driver supports.</summary>
    [Serializable]
    public class DeviceModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string DriverData { get; set; }
        public string Vendor { get; set; }
        public int ChannelCount { get; set; }
        public DeviceModelCapabilities Capabilities { get; set; }
    }

    /// <summary>The client side of a session: who is logged in where, the licence, the password.</summary>
    public class CentralServerClient
    {
        private readonly LocalServer.SessionState _session;

        internal CentralServerClient(LocalServer.SessionState session)
        {
            _session = session;
        }

        public License GetLicense()
        {
            _session.CheckOpen();
            return LocalServer.Instance.GetLicense();
        }

        /// <summary>The server the session runs on, and the central server of its system.</summary>
        public void GetCurrentServer(out Clt.DomainResources.Server server, out Clt.DomainResources.Server centralServer)
        {
            _session.CheckOpen();
            var stored = LocalServer.Instance.GetAll(CSObjectTypes.Server).Cast<Server>().ToList();
            var local = stored.FirstOrDefault(x => x.Id == BuiltIn.CentralServerId) ?? stored.FirstOrDefault();
            var central = stored.FirstOrDefault(x => x.Roles.HasFlag(ServerRoles.CentralServer)) ?? local;
            server = Clt.DomainResources.Server.From(local);
            centralServer = Clt.DomainResources.Server.From(central);
        }

        /// <summary>The session's user and that user's organization.</summary>
        public void GetCurrentUser(out int organizationId, out Resource user)
        {
            _session.CheckOpen();
            var stored = LocalServer.Instance.Find<User>(CSObjectTypes.User, _session.UserId);
            organizationId = stored == null ? 0 : stored.OrganizationId;
            user = stored == null ? null : LocalServer.ToResource(stored);
        }

        public bool CanChangePassword
        {
            get { return !_session.Closed; }
        }

        /// <summary>Changes the session user's password; 0 on success, otherwise the error code.</summary>
        public int ChangePassword(string oldPassword, string newPassword)
        {
            return LocalServer.Instance.ChangePassword(_session, oldPassword, newPassword);
        }
    }
}

namespace Clt.DomainResources
{
    /// <summary>A server as the client sees it.</summary>
    [Serializable]
    public class Server
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Host { get; set; }
        public CentralServer.ServerRoles Roles { get; set; }
        public Guid ServerGuid { get; set; }

        internal static Server From(CentralServer.Server server)
        {
            if (server == null)
                return null;
            return new Server { Id = server.Id, Title = server.Title, Host = server.Host, Roles = server.Roles, ServerGuid = server.ServerGuid };
        }
    }
}
