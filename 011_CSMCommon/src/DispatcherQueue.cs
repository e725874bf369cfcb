/*
 * Runs queued actions on a dispatcher one at a time in arrival order, each as its own dispatcher
 * operation at the chosen priority. QueueInvoke adds to the queue and starts the chain. Invoke
 * runs one action and then either schedules the next or clears the pending operation. Cancel
 * aborts the pending operation and drops the rest.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;

namespace CSM.Common
{
    public class DispatcherQueue
    {
        private readonly DispatcherPriority _priority;
        private readonly Dispatcher _dispatcher;
        private DispatcherOperation _invokedDispatcherOperation;

        private readonly Queue<Action> _queuedActions = new Queue<Action>();

        /// <summary>
        /// With no dispatcher given, the current thread's dispatcher is used; a thread with none
        /// makes construction fail with InvalidOperationException.
        /// </summary>
        public DispatcherQueue(DispatcherPriority priority = DispatcherPriority.Normal, Dispatcher dispatcher = null)
        {
            if (dispatcher == null)
            {
                dispatcher = Dispatcher.FromThread(Thread.CurrentThread);
                if (dispatcher == null)
                    throw new InvalidOperationException();
            }

            _priority = priority;
            _dispatcher = dispatcher;
        }

        public void QueueInvoke(Action a)
        {
            _queuedActions.Enqueue(a);
            // An invoke is scheduled only when none is pending or running; later ones are taken up
            // as each invoke finishes.
            if (_invokedDispatcherOperation == null)
                BeginInvoke();
        }

        public void Cancel()
        {
            if (_invokedDispatcherOperation != null)
                _invokedDispatcherOperation.Abort();
            _invokedDispatcherOperation = null;
            _queuedActions.Clear();
        }

        private void BeginInvoke()
        {
            _invokedDispatcherOperation = _dispatcher.BeginInvoke(_priority, new Action(Invoke));
        }

        /// <summary>
        /// If the action itself calls QueueInvoke, the pending operation is still set, so no second
        /// invoke is started; the count check below then schedules it.
        /// </summary>
        private void Invoke()
        {
            var a = _queuedActions.Dequeue();
            a();

            if (_queuedActions.Count == 0)
                _invokedDispatcherOperation = null;
            else
                BeginInvoke();
        }
    }
}
