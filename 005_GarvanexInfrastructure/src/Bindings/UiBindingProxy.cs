/*
 * BindingProxy variant whose property descriptors deliver value-changed notifications through a
 * SynchronizationContext, either the one passed in or the constructing thread's current one.
 */
using System.ComponentModel;
using System.Threading;

namespace Garvanex.Infrastructure.Bindings
{
    public class UiBindingProxy : BindingProxy
    {
        private readonly SynchronizationContext _synchronizationContext;

        public UiBindingProxy(SynchronizationContext synchronizationContext)
        {
            _synchronizationContext = synchronizationContext;
        }
        /// <summary>
        /// The context is captured at construction; on a thread with no context,
        /// SynchronizationContext.Current is null.
        /// </summary>
        public UiBindingProxy()
            : this(SynchronizationContext.Current)
        {
        }

        protected override PropertyDescriptor CreatePropertyDescriptor(string name, PropertyDescriptor source)
        {
            return new UiBindindProxyPropertyDescriptor(name, source, _synchronizationContext);
        }
    }
}
