/*
 * Proxy over a single source object whose properties are added with AddFromType, defaulting to the
 * creating thread's SynchronizationContext.
 */
using System.Threading;

namespace Garvanex.Infrastructure.Bindings.Generic
{
    public class UiBindingProxy<T> : Bindings.UiBindingProxy
    {
        public UiBindingProxy(T source) : this(source, SynchronizationContext.Current)
        {
        }

        public UiBindingProxy(T source, SynchronizationContext synchronizationContext)
            : base(synchronizationContext)
        {
            this.AddFromType(source);
        }
    }
}
