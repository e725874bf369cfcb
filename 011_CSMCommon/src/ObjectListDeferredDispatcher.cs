/*
 * Gathers objects from any thread into a list under a lock and hands them over in batches. Each
 * dispatch asks a DeferredDispatcherInvoker for a deferred call, and OnInvoke passes everything
 * gathered since the previous call to the action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Ralsavel.Diagnostics;

namespace CSM.Common
{
    public class ObjectListDeferredDispatcher<TObject>
    {
        private readonly object _syncRoot = new object();

        private readonly DeferredDispatcherInvoker _invoker;
        private readonly Action<List<TObject>> _action;
        private List<TObject> _objects = new List<TObject>();

        public ObjectListDeferredDispatcher(DispatcherPriority priority, TimeSpan interval, Action<List<TObject>> action)
        {
            _invoker = new DeferredDispatcherInvoker(priority, interval, OnInvoke);
            _action = action;
        }

        public void DispatchObject(TObject @object)
        {
            lock (_syncRoot)
            {
                _objects.Add(@object);
                _invoker.BeginDeferredInvoke();
            }
        }

        public void DispatchObjects(IEnumerable<TObject> objects)
        {
            lock (_syncRoot)
            {
                _objects.AddRange(objects);
                _invoker.BeginDeferredInvoke();
            }
        }

        private void OnInvoke()
        {
            var objects = new List<TObject>();
            lock (_syncRoot)
            {
                // Swapping in a fresh list lets the action run outside the lock and own its list,
                // while objects dispatched meanwhile collect for the next call.
                var temp = _objects;
                _objects = objects;
                objects = temp;
            }

            // Nothing gathered since the last swap means the action is skipped.
            if (objects.Count == 0) return;
            _action(objects);
        }
    }
}
