using System;
using System.ComponentModel;
using System.Linq;

namespace Garvanex.Infrastructure.Utililities.Controls
{
    public static class Extensions
    {
        /// <summary>
        /// The text shown for a value: for an enum member the name of its Display attribute
        /// (System.ComponentModel.DataAnnotations), or else its Description; otherwise the value's
        /// own text (empty for null).
        /// </summary>
        public static string GetEnumDisplayName(this object value)
        {
            if (value == null)
                return string.Empty;

            var type = value.GetType();
            if (type.IsEnum)
            {
                var field = type.GetField(value.ToString());
                if (field != null)
                {
                    var attributes = field.GetCustomAttributes(false);
                    var display = attributes.FirstOrDefault(x => x.GetType().FullName == "System.ComponentModel.DataAnnotations.DisplayAttribute");
                    if (display != null)
                    {
                        var name = display.GetType().GetMethod("GetName").Invoke(display, null) as string;
                        if (name != null)
                            return name;
                    }

                    var description = attributes.OfType<DescriptionAttribute>().FirstOrDefault();
                    if (description != null)
                        return description.Description;
                }
            }

            return value.ToString();
        }
    }
}
