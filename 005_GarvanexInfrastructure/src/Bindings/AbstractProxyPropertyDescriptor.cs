/*
 * Wraps an existing property descriptor under a new name, so a binding can expose a property whose
 * value lives on some other object. Type, read-only state and change-event support are read from
 * the wrapped descriptor. Each value or change-event call first maps the component it receives to
 * the object that owns the value, through GetRealInstance, and then forwards the call. Subclasses
 * decide that mapping.
 */
using System;
using System.ComponentModel;

namespace Garvanex.Infrastructure.Bindings
{
    public abstract class AbstractProxyPropertyDescriptor : PropertyDescriptor
    {
        protected readonly PropertyDescriptor Source;

        /// <summary>
        /// Passes no attributes to the base, so only the name differs from the wrapped descriptor.
        /// </summary>
        protected AbstractProxyPropertyDescriptor(string name, PropertyDescriptor source) : base(name, null)
        {
            Source = source;
        }

        public override Type ComponentType
        {
            get { return Source.ComponentType; }
        }

        public override Type PropertyType
        {
            get { return Source.PropertyType; }
        }

        public override bool IsReadOnly
        {
            get { return Source.IsReadOnly; }
        }

        public override bool SupportsChangeEvents
        {
            get { return Source.SupportsChangeEvents; }
        }

        public override bool CanResetValue(object component)
        {
            return Source.CanResetValue(GetRealInstance(component));
        }

        public override object GetValue(object component)
        {
            return Source.GetValue(GetRealInstance(component));
        }

        public override void ResetValue(object component)
        {
            Source.ResetValue(GetRealInstance(component));
        }

        public override void SetValue(object component, object value)
        {
            object realInstance = GetRealInstance(component);
            Source.SetValue(realInstance, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return Source.ShouldSerializeValue(GetRealInstance(component));
        }

        public override void RemoveValueChanged(object component, EventHandler handler)
        {
            Source.RemoveValueChanged(GetRealInstance(component), handler);
        }

        public override void AddValueChanged(object component, EventHandler handler)
        {
            // Handlers are attached to the mapped object, so removing one later must map to that
            // same object.
            Source.AddValueChanged(GetRealInstance(component), handler);
        }

        /// <summary>
        /// Every value and change-event call above goes through this method, so a wrong result
        /// reads or writes the wrong object.
        /// </summary>
        public abstract object GetRealInstance(object component);
    }
}
