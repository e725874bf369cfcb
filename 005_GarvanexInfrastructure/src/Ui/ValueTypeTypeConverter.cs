using System;
using System.Collections;
using System.ComponentModel;

namespace Garvanex.Infrastructure.Ui
{
    /// <summary>
    /// Shows a struct's public properties as expandable parts in a property grid; an edited part
    /// makes a new value from all the parts, since a boxed struct cannot be changed in place.
    /// </summary>
    public class ValueTypeTypeConverter : ExpandableObjectConverter
    {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            if (propertyValues == null) throw new ArgumentNullException("propertyValues");

            var type = context != null && context.PropertyDescriptor != null
                ? context.PropertyDescriptor.PropertyType
                : null;
            if (type == null)
            {
                return base.CreateInstance(context, propertyValues);
            }

            var boxed = Activator.CreateInstance(type);
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(type))
            {
                if (property.IsReadOnly || !propertyValues.Contains(property.Name)) continue;
                property.SetValue(boxed, propertyValues[property.Name]);
            }
            return boxed;
        }
    }
}
