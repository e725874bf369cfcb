using System;
using System.Threading;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// A re-entrant lock that gathers update requests: when the outermost Enter is disposed and an
    /// update was requested, Updating is raised while the lock is still held and Updated after it
    /// is released, once for all the requests made meanwhile.
    /// </summary>
    public class SynchronizedMonitor
    {
        private readonly object _syncRoot = new object();
        private int _depth;
        private bool _updateRequested;

        public event EventHandler Updating;

        public event EventHandler Updated;

        public bool IsUpdateRequested
        {
            get { return _updateRequested; }
        }

        /// <summary>
        /// Takes the lock; requestUpdate requests an update at once, resetUpdate drops a pending one.
        /// </summary>
        public IDisposable Enter(bool requestUpdate, bool resetUpdate)
        {
            System.Threading.Monitor.Enter(_syncRoot);
            _depth++;
            if (resetUpdate) _updateRequested = false;
            if (requestUpdate) _updateRequested = true;
            return new Releaser(this);
        }

        /// <summary>
        /// Inside a lock the update waits for the outermost release; outside it is carried out at once.
        /// </summary>
        public void RequestUpdate()
        {
            Enter(true, false).Dispose();
        }

        public void ResetUpdate()
        {
            lock (_syncRoot)
            {
                _updateRequested = false;
            }
        }

        private void Exit()
        {
            var raise = false;
            try
            {
                if (_depth == 1 && _updateRequested)
                {
                    OnUpdating();
                    _updateRequested = false;
                    raise = true;
                }
            }
            finally
            {
                _depth--;
                System.Threading.Monitor.Exit(_syncRoot);
            }

            // Raised after the lock is released.
            if (raise) OnUpdated();
        }

        protected virtual void OnUpdating()
        {
            var handler = Updating;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void OnUpdated()
        {
            var handler = Updated;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private sealed class Releaser : IDisposable
        {
            private SynchronizedMonitor _owner;

            public Releaser(SynchronizedMonitor owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                var owner = Interlocked.Exchange(ref _owner, null);
                if (owner != null) owner.Exit();
            }
        }
    }
}
