/*
 * Adapts a WPF Dispatcher to ISynchronizeInvoke so code written against that interface can run
 * calls on the dispatcher's thread. BeginInvoke queues the delegate and wraps the
 * DispatcherOperation in an IAsyncResult. Its wait handle is signalled when the operation
 * completes or aborts, and EndInvoke blocks on that handle and then reads the result.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;


namespace Garvanex.Infrastructure.Utililities
{
    public class DispatcherSynchronizeInvoke : ISynchronizeInvoke
    {
        #region Nested Classes

        /// <summary>
        /// Signals its ManualResetEvent from the operation's Completed or Aborted events.
        /// </summary>
        private class DispatcherOperationAsync : IAsyncResult, IDisposable
        {
            #region Fields

            private readonly DispatcherOperation _dispatcherOperation;
            private bool _isDisposed;
            private readonly ManualResetEvent _event = new ManualResetEvent(false);

            #endregion

            public DispatcherOperationAsync(DispatcherOperation dispatcherOperation)
            {
                _dispatcherOperation = dispatcherOperation;
                _dispatcherOperation.Aborted += _dispatcherOperation_Aborted;
                _dispatcherOperation.Completed += _dispatcherOperation_Completed;
                // The status is checked after subscribing, so an operation that finished before
                // the handlers were attached still sets the event and waiters do not block
                // forever.
                if (_dispatcherOperation.Status == DispatcherOperationStatus.Completed ||
                    _dispatcherOperation.Status == DispatcherOperationStatus.Aborted)
                    _event.Set();
            }

            #region IAsyncResult Members

            public object Result
            {
                get
                {
                    // Only Completed counts here. After an abort the handle is set, but Result
                    // throws InvalidAsynchronousStateException.
                    if (!IsCompleted)
                        throw new InvalidAsynchronousStateException("Not Completed");

                    return _dispatcherOperation.Result;
                }
            }

            public bool IsCompleted
            {
                get { return _dispatcherOperation.Status == DispatcherOperationStatus.Completed; }
            }

            public WaitHandle AsyncWaitHandle
            {
                get { return _event; }
            }

            /// <summary>
            /// No state object is carried through to the caller.
            /// </summary>
            public object AsyncState
            {
                get { return null; }
            }

            /// <summary>
            /// BeginInvoke always queues the call on the dispatcher, so it never runs inline.
            /// </summary>
            public bool CompletedSynchronously
            {
                get { return false; }
            }

            #endregion

            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void _dispatcherOperation_Completed(object sender, EventArgs e)
            {
                _event.Set();
            }

            private void _dispatcherOperation_Aborted(object sender, EventArgs e)
            {
                _event.Set();
            }

            /// <summary>
            /// The event is disposed only on an explicit Dispose. The finalizer path leaves it
            /// alone, since it may already have been finalized itself.
            /// </summary>
            protected virtual void Dispose(bool isDisposing)
            {
                if (_isDisposed) return;
                if (isDisposing)
                    _event.Dispose();

                _isDisposed = true;
            }

            #endregion

            ~DispatcherOperationAsync()
            {
                Dispose(false);
            }
        }

        #endregion

        #region Fields

        private readonly Dispatcher _dispatcher;

        #endregion

        public DispatcherSynchronizeInvoke(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        #region ISynchronizeInvoke Members

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            return new DispatcherOperationAsync(_dispatcher.BeginInvoke(method, args));
        }

        /// <summary>
        /// Blocks until the operation completes or aborts, so it must not be called on the
        /// dispatcher's own thread while the operation is pending. An IAsyncResult not made by this
        /// class returns null after the wait.
        /// </summary>
        public object EndInvoke(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();

            var operation = result as DispatcherOperationAsync;
            return operation != null ? operation.Result : null;
        }

        /// <summary>
        /// Runs the delegate on the dispatcher's thread and blocks until it returns.
        /// </summary>
        public object Invoke(Delegate method, object[] args)
        {
            return _dispatcher.Invoke(method, args);
        }

        /// <summary>
        /// True when the calling thread is not the dispatcher's thread.
        /// </summary>
        public bool InvokeRequired
        {
            get { return !_dispatcher.CheckAccess(); }
        }

        #endregion
    }
}
