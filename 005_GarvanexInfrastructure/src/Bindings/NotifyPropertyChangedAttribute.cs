/*
 * Property-level attribute that carries one flag, AlwaysNotify. The flag is fixed when the
 * attribute is applied and is false unless set.
 */
using System;

namespace Garvanex.Infrastructure.Bindings
{
    [AttributeUsage(AttributeTargets.Property)]
    public class NotifyPropertyChangedAttribute : Attribute
    {
        private readonly bool _alwaysNotify;

        public NotifyPropertyChangedAttribute(bool alwaysNotify = false)
        {
            _alwaysNotify = alwaysNotify;
        }

        public bool AlwaysNotify
        {
            get { return _alwaysNotify; }
        }
    }
}
