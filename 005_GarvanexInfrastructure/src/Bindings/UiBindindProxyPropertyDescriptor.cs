using System;
using System.ComponentModel;
using System.Threading;

namespace Garvanex.Infrastructure.Bindings
{
    class UiBindindProxyPropertyDescriptor : BindingProxyPropertyDescriptor
    {
        private readonly SynchronizationContext _synchronizationContext;
        /// <summary>
        /// Only one wrapper is kept. RemoveValueChanged removes the last one added, whatever
        /// handler is passed.
        /// </summary>
        private EventHandler _valueChangedEventHandler;

        public UiBindindProxyPropertyDescriptor(string name, PropertyDescriptor source, SynchronizationContext synchronizationContext)
            : base(name, source)
        {
            _synchronizationContext = synchronizationContext;
        }

        public override void AddValueChanged(object component, EventHandler handler)
        {
            // Send runs the handler synchronously on the context's thread. The raising thread
            // waits until it finishes. The context must not be null.
            _valueChangedEventHandler = (sender, args) =>
                _synchronizationContext.Send(o => handler(sender, args), null);

            Source.AddValueChanged(GetRealInstance(component), _valueChangedEventHandler);
        }

        public override void RemoveValueChanged(object component, EventHandler handler)
        {
            Source.RemoveValueChanged(GetRealInstance(component), _valueChangedEventHandler);
            _valueChangedEventHandler = null;
        }
    }
}
