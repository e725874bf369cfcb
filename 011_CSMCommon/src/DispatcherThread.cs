/*
 * Owns a thread that runs a WPF dispatcher loop, so work can be posted to it from other threads.
 * Start creates the thread and blocks until the thread has captured its dispatcher. BeginInvoke
 * posts actions to it, and Stop or Dispose shuts the loop down and joins the thread. The optional
 * handler hears when shutdown begins.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using Ralsavel.Diagnostics;

namespace CSM.Common
{
    public sealed class DispatcherThread : IDisposable
    {
        private readonly EventHandler _shutdownHandler;

        private Thread _thread;
        private int _threadIdentifier;

        public DispatcherThread(bool start = true, EventHandler shutdownHandler = null)
        {
            _shutdownHandler = shutdownHandler;
            if (start)
                Start();
        }

        public Dispatcher Dispatcher { get; private set; }

        public void Start()
        {
            if (_thread != null)
                throw new Exception("DispatcherThread is already started");

            // The event lets Start return only once Dispatcher is set on the new thread; the
            // thread signals before entering Run, so the event is no longer needed when the using
            // block ends.
            using (var started = new ManualResetEvent(false))
            {
                _thread = new Thread(() =>
                {
                    Dispatcher = Dispatcher.CurrentDispatcher;
                    Dispatcher.ShutdownStarted += OnShutdownStarted;
                    started.Set();

                    Dispatcher.Run();
                });
                _thread.Start();
                _threadIdentifier = _thread.ManagedThreadId;

                started.WaitOne();
                Trace.Assert(Dispatcher != null);
            }
        }

        public void Stop()
        {
            if (_thread == null)
                return;

            Dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal); // get out of Dispatcher.Run
            _thread.Join();
            _thread = null;
        }

        public bool IsInvokeRequired()
        {
            return _threadIdentifier != Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// Returns false without queuing when called on the dispatcher thread itself and force is
        /// off, leaving the caller to run the action directly.
        /// </summary>
        public bool BeginInvoke(Action a, bool force = false)
        {
            if (!force && !IsInvokeRequired())
                return false;

            Dispatcher.BeginInvoke(a);
            return true;
        }

        public void Dispose()
        {
            Stop();
        }

        private void OnShutdownStarted(object sender, EventArgs e)
        {
            if (_shutdownHandler != null)
                _shutdownHandler(this, e);
        }
    }
}
