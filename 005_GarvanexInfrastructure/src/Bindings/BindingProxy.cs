/*
 * Presents named properties, each taken from some other object, as if they all belonged to one
 * bindable object. Registering a property stores the owning instance and a renamed proxy
 * descriptor under the exposed name. Later, any access through the proxy makes the descriptor look
 * up that name again to find the owner, and then it forwards the call. The ITypedList and
 * ICustomTypeDescriptor members return the same descriptor list, so list-style and object-style
 * binding see the same properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    public class BindingProxy : ITypedList, ICustomTypeDescriptor
    {
        /// <summary>
        /// Keyed by the exposed name. Dictionary.Add throws on a duplicate, so adding a name twice
        /// fails, and so does adding the same source twice with the same prefix.
        /// </summary>
        protected internal readonly Dictionary<string, BindingInfo> Bindings = new Dictionary<string, BindingInfo>();

        public void AddProperty<TSource, TValue>(TSource source, string name, Expression<Func<TSource, TValue>> propertySelector)
        {
            // Only the property name is taken from the selector. The descriptor is then looked up
            // on the source instance, not on its type.
            var propertyInfo = ReflectionHelpers.GetPropertyInfo(propertySelector);
            var typeDescriptor = TypeDescriptor.GetProperties(source)[propertyInfo.Name];
            var wrappedPropertyDescriptor = CreatePropertyDescriptor(name, typeDescriptor);
            var bindingInfo = new BindingInfo { Instance = source, Name = name, PropertyDescriptor = wrappedPropertyDescriptor };
            Bindings.Add(name, bindingInfo);
        }

        public void AddFromType<TSource>(TSource source)
        {
            AddFromType("", source);
        }

        public void AddFromType<TSource>(string prefix, TSource source)
        {
            // Every property the type descriptor reports for the source is added. For example,
            // prefix "Customer." with property Name gives the key "Customer.Name".
            var typeDescriptors = TypeDescriptor.GetProperties(source);

            foreach (PropertyDescriptor typeDescriptor in typeDescriptors)
            {
                var name = prefix + typeDescriptor.Name;
                var wrappedPropertyDescriptor = CreatePropertyDescriptor(name, typeDescriptor);
                var bindingInfo = new BindingInfo { Name = name, PropertyDescriptor = wrappedPropertyDescriptor, Instance = source };
                Bindings.Add(name, bindingInfo);
            }
        }

        public object GetValue(string propertyName)
        {
            var bindingInfo = Bindings[propertyName];
            // The proxy itself is passed as the component, and the descriptor resolves it back to
            // the registered instance by name. An unknown name throws KeyNotFoundException.
            return bindingInfo.PropertyDescriptor.GetValue(this);
        }

        public void SetValue(string propertyName, object value)
        {
            var bindingInfo = Bindings[propertyName];
            bindingInfo.PropertyDescriptor.SetValue(this, value);
        }

        /// <summary>
        /// Override point. The default descriptor finds its owner through the Bindings dictionary,
        /// so a replacement must still map the proxy to the real instance.
        /// </summary>
        protected virtual PropertyDescriptor CreatePropertyDescriptor(string name, PropertyDescriptor source)
        {
            return new BindingProxyPropertyDescriptor(name, source);
        }

        #region ITypedList implementation

        /// <summary>
        /// With list accessors, returns the item properties of the first accessor's property type
        /// and ignores any others. Without them, returns every registered descriptor in dictionary
        /// enumeration order.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return listAccessors != null && listAccessors.Length > 0
                       ? ListBindingHelper.GetListItemProperties(listAccessors[0].PropertyType)
                       : new PropertyDescriptorCollection((Bindings.Select(x => x.Value.PropertyDescriptor)).ToArray());
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return null;
        }

        #endregion

        #region ICustomTypeDescriptor implementation

        /// <summary>
        /// Only the property and event members carry data here. The other descriptor members return
        /// null.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return null;
        }

        public string GetClassName()
        {
            return null;
        }

        public string GetComponentName()
        {
            return null;
        }

        public TypeConverter GetConverter()
        {
            return null;
        }

        public EventDescriptor GetDefaultEvent()
        {
            return null;
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public object GetEditor(Type editorBaseType)
        {
            return null;
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return EventDescriptorCollection.Empty;
        }

        public EventDescriptorCollection GetEvents()
        {
            return EventDescriptorCollection.Empty;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetItemProperties(null);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetItemProperties(null);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return null;
        }

        #endregion

    }

    /// <summary>
    /// Expects the component to be a BindingProxy and finds the owning instance by this
    /// descriptor's own name.
    /// </summary>
    internal class BindingProxyPropertyDescriptor : AbstractProxyPropertyDescriptor
    {
        public BindingProxyPropertyDescriptor(string name, PropertyDescriptor source) : base(name, source)
        {
        }

        public override object GetRealInstance(object component)
        {
            // The cast throws if the component is not a BindingProxy, and the lookup throws if the
            // name was never registered on that proxy.
            return ((BindingProxy) component).Bindings[Name].Instance;
        }
    }
}
