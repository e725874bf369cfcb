/*
 * Drives a server connection with observable state: overrides of the base connection callbacks
 * keep the connecting, connected and disconnecting flags current, create a DataManager on connect
 * and dispose it on disconnect, and raise StateChanged, Connecting and Disconnecting. The connect
 * helpers start the base Connect and then wait on a ManualResetEvent that either OnConnected or
 * OnDisconnected sets, so success and failure both release the waiter. Credentials are read and
 * written through the SynchronizationContext captured when the instance is built.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Exceptions;
using CentralServer;
using CentralServer.ServerConnection;
using Connection = CentralServer.ServerConnection.Connection;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Data
{
    /// <summary>
    /// Extends <see cref="Connection"/> by a result and test state property.
    /// Although <see cref="Connection.SessionErrorCode"/> exists to test the connection state,
    /// it doesn't fit with strict state testing when needed, i.e. when doing UI transitions.
    /// </summary>
    public class GarvanexConnection : Connection, IDisposable
    {
        /// <summary>
        /// Captured from the thread that constructs the instance, not from the thread that later
        /// calls into it.
        /// </summary>
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        /// <summary>
        /// Protected, so outside code obtains instances through CreateConnection.
        /// </summary>
        protected GarvanexConnection()
        {
        }

        public bool IsConnected { get { return _isConnected; } }
        public Modules Modules { get; private set; }
        public int Result { get; private set; }
        public DataManager DataManager { get; private set; }
        /// <summary>
        /// volatile, so a read on another thread sees the latest write without taking SyncRoot.
        /// </summary>
        private volatile bool _isConnected;

        public bool IsConnecting { get { return _isConnecting; } }
        public bool IsDisconnecting { get { return _isDisconnecting; } }
        /// <summary>
        /// Returns the instance itself, so any outside lock on the connection object shares the
        /// lock used in OnConnected and OnDisconnected.
        /// </summary>
        public object SyncRoot { get { return this; } }
        private volatile bool _isConnecting;
        private volatile bool _isDisconnecting;

        /// <summary>
        /// Non-null only while a connect helper is waiting; the callbacks check it before calling
        /// Set.
        /// </summary>
        private EventWaitHandle _waitHandle;

        protected override void OnDisconnecting(int result)
        {
            _isDisconnecting = true;
            base.OnDisconnecting(result);
            OnDisconnecting();
        }

        /// <summary>
        /// Get connection information (user credentials).
        /// The information is returned thread-safe. 
        /// </summary>
        /// <param name="host">Server host url.</param>
        /// <param name="user">User name.</param>
        /// <param name="password">User password.</param>
        public void GetConnectionInfo(out string host, out string user, out string password)
        {
            string hostLocal = null;
            string userLocal = null;
            string passLocal = null;

            // Out parameters cannot be used inside an anonymous method, so the values pass through
            // locals and are copied out after Send returns.
            Helpers.Send(_synchronizationContext, delegate
            {
                hostLocal = Host;
                userLocal = User;
                passLocal = Password;
            });

            host = hostLocal;
            user = userLocal;
            password = passLocal;
        }

        /// <summary>
        /// Sets connection information (user credentials).
        /// The information is set thread-safe. 
        /// </summary>
        /// <param name="host">Server host url.</param>
        /// <param name="user">User name.</param>
        /// <param name="password">User password.</param>
        public void SetConnectionInfo(string host, string user, string password)
        {
            Helpers.Send(_synchronizationContext, delegate
            {
                Host = host;
                User = user;
                Password = password;
            });
        }

        public bool TryConnectSynchronously()
        {
            // The field is assigned before Connect, so a callback that arrives early can still
            // signal it; WaitOne has no timeout and returns only after OnConnected or
            // OnDisconnected has run.
            using (_waitHandle = new ManualResetEvent(false))
            {
                Connect();
                _waitHandle.WaitOne();
            }

            // Cleared after disposal, so later reconnects or disconnects skip the Set on a
            // disposed event.
            _waitHandle = null;
            
            return IsConnected;
        }

        public async Task ConnectAsync()
        {
            using (_waitHandle = new ManualResetEvent(false))
            {
                Connect();
                // The wait runs on a separate task, so the caller's thread stays free; the task's
                // bool result is discarded, so callers check IsConnected or Result for the
                // outcome.
                await Task.Factory.StartNew(WaitHandle);
            }

            _waitHandle = null;
        }

        public void ConnectSynchronously()
        {
            // The exception carries Result, the code last stored by OnConnected or OnDisconnected,
            // and the message that CSException derives from it.
            if (!TryConnectSynchronously())
                throw new GarvanexException(CSException.GetErrorMessage(Result), Result);
        }

        protected override void OnConnected(Modules modules)
        {
            // Flags, Modules, Result and DataManager change together under SyncRoot, so code
            // holding the same lock never sees them half updated.
            lock (SyncRoot)
            {
                _isConnecting = false;
                _isDisconnecting = false;
                _isConnected = true;
            
                base.OnConnected(modules);
                Modules = modules;
                Result = modules.SessionErrorCode;
                DataManager = new DataManager { Modules = modules };
            }
            // StateChanged is raised after the lock is released and before the wait handle is set,
            // so a synchronous caller resumes only after its handlers return.
            OnStateChanged();

            if (_waitHandle != null)
            {
                _waitHandle.Set();
            }
        }

        protected override void OnDisconnected(int result)
        {
            lock (SyncRoot)
            {
                _isDisconnecting = false;
                _isConnecting =  false;
                _isConnected = false;

                base.OnDisconnected(result);
                Modules = null;
                Result = result;
                // The DataManager built for this session is disposed and dropped, so anything
                // still holding it keeps a disposed instance.
                if (DataManager != null)
                {
                    DataManager.Dispose();
                    DataManager = null;
                }
            }
            OnStateChanged();

            if (_waitHandle != null)
            {
                _waitHandle.Set();
            }
        }

        public event EventHandler StateChanged;
        public event EventHandler Connecting;
        public event EventHandler Disconnecting; 

        protected virtual void OnStateChanged()
        {
            var handler = StateChanged;
            if (handler != null) 
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Instantiates the connection object without connecting to a server.
        /// </summary>
        public static GarvanexConnection CreateConnection(string host, string user, string password, bool autoreconnect = true)
        {
            // Properties are set directly on the creating thread rather than through
            // SetConnectionInfo; no connection is made until Connect or a connect helper runs.
            var connection = new GarvanexConnection()
            {
                AutoReconnect = autoreconnect, 
                Host = host, 
                User = user, 
                Password = password
            };
            
            return connection;
        }

        protected override void OnConnecting()
        {
            // Set before base.OnConnecting and the Connecting event, so their handlers already see
            // IsConnecting as true.
            _isConnecting = true;

            base.OnConnecting();
            var handler = Connecting;
            if (handler != null) 
                handler(this, EventArgs.Empty);
        }

        protected virtual void OnDisconnecting()
        {
            var handler = Disconnecting;
            if (handler != null) 
                handler(this, EventArgs.Empty);
        }

        private bool WaitHandle()
        {
            return _waitHandle.WaitOne();
        }
    }
}
