/*
 * Column descriptor for BindingProxyList. It forwards to a wrapped descriptor, optionally after
 * mapping the list item through a getter.
 */
using System;
using System.ComponentModel;

namespace Garvanex.Infrastructure.Bindings
{
    internal class BindingProxyListPropertyDescriptor<T> : AbstractProxyPropertyDescriptor
    {
        private readonly Func<T, object> _getter;

        public BindingProxyListPropertyDescriptor(string name, PropertyDescriptor source, Func<T, object> getter)
            : base(name, source)
        {
            _getter = getter;
        }

        public override object GetRealInstance(object component)
        {
            // A null getter means the item owns the property. Otherwise the component is cast to
            // T, which throws for any other type.
            return _getter == null ? component : _getter((T) component);
        }
    }
}
