/*
 * Property descriptor that wraps each value-changed handler so it runs through
 * SynchronizationContext.Send. It keeps the wrappers per component and handler, so a later removal
 * detaches the exact delegate registered with the source descriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace Garvanex.Infrastructure.Bindings
{
    class UiBindindProxyPropertyDescriptor : BindingProxyPropertyDescriptor
    {
        private readonly SynchronizationContext _synchronizationContext;
        /// <summary>
        /// The most recently added wrapper. Wrappers are tracked per component and handler
        /// in _wrappers so RemoveValueChanged removes the matching one.
        /// </summary>
        private EventHandler _valueChangedEventHandler;
        /// <summary>
        /// Each key has a list because the same handler can be added more than once for one
        /// component; removals take the last-added wrapper first.
        /// </summary>
        private readonly Dictionary<Tuple<object, EventHandler>, List<EventHandler>> _wrappers =
            new Dictionary<Tuple<object, EventHandler>, List<EventHandler>>();

        public UiBindindProxyPropertyDescriptor(string name, PropertyDescriptor source, SynchronizationContext synchronizationContext)
            : base(name, source)
        {
            _synchronizationContext = synchronizationContext;
        }

        public override void AddValueChanged(object component, EventHandler handler)
        {
            _valueChangedEventHandler = (sender, args) =>
                _synchronizationContext.Send(o => handler(sender, args), null);

            var key = Tuple.Create(component, handler);
            List<EventHandler> list;
            if (!_wrappers.TryGetValue(key, out list))
                _wrappers[key] = list = new List<EventHandler>();
            list.Add(_valueChangedEventHandler);

            Source.AddValueChanged(GetRealInstance(component), _valueChangedEventHandler);
        }

        public override void RemoveValueChanged(object component, EventHandler handler)
        {
            var key = Tuple.Create(component, handler);
            List<EventHandler> list;
            // Removing a pair that was never added is a no-op.
            if (!_wrappers.TryGetValue(key, out list))
                return;
            var wrapper = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            if (list.Count == 0)
                _wrappers.Remove(key);

            // Must pass the same GetRealInstance target as AddValueChanged so the source finds the
            // wrapper.
            Source.RemoveValueChanged(GetRealInstance(component), wrapper);
            _valueChangedEventHandler = null;
        }
    }
}
