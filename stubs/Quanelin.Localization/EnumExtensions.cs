// Stand-in for the maker's localization library Quanelin.Localization: display names of enum
// values from their DisplayAttribute, else the member's name.
using System;
using System.Reflection;

namespace Quanelin.Localization
{
    public static class EnumExtensions
    {
        public static string GetDisplayName(this Enum value)
        {
            if (value == null)
                return null;

            var type = value.GetType();
            var name = Enum.GetName(type, value);
            if (name == null)
                return value.ToString();

            var field = type.GetField(name, BindingFlags.Public | BindingFlags.Static);
            var attribute = field == null ? null : (DisplayAttribute)Attribute.GetCustomAttribute(field, typeof(DisplayAttribute));
            return attribute == null || string.IsNullOrEmpty(attribute.Name) ? name : attribute.Name;
        }
    }
}
