/*
 * Reflection and conversion helpers for enum values: reading an attribute placed on a member,
 * testing bits, finding the range and the following member, and turning an int into a member.
 */
using System;
using System.Linq;

namespace CSM.Common.Extensions
{
    public static class EnumExtensions
    {
        public static bool GetAttribute<TAttribute>(this Enum value, ref TAttribute attribute)
        {
            var type = value.GetType();
            string name = Enum.GetName(type, value);
            // Values that match no named member, such as combined flags, return false and leave
            // attribute as passed in.
            if (name == null)
                return false;

            var fieldInfo = type.GetField(name);
            var attr = fieldInfo.GetCustomAttributes(typeof(TAttribute), false);
            if (attr.Length < 1)
                return false;

            attribute = (TAttribute)attr[0];
            return true;
        }

        // http://stackoverflow.com/a/7468381
        public static bool HasAnyFlag(this Enum value, Enum flags)
        {
            // Example: value 5 and flags 4 give 5 & 4 = 4, so true; flags 0 always gives false.
            return (Convert.ToInt32(value) & Convert.ToInt32(flags)) != 0;
        }

        public static int Min(this Enum value)
        {
            return Enum.GetValues(value.GetType()).Cast<int>().Min();
        }

        public static int Max(this Enum value)
        {
            return Enum.GetValues(value.GetType()).Cast<int>().Max();
        }

        public static T Next<T>(this T value) where T : struct
        {
            if (!typeof(T).IsEnum) throw new ArgumentException();
            var array = (T[])Enum.GetValues(value.GetType());
            // A value not in the array gives IndexOf -1, so index 0 and the first member is
            // returned; after the last member it wraps to the first.
            var index = Array.IndexOf(array, value) + 1;
            return (array.Length == index) ? array[0] : array[index];
        }

        // http://stackoverflow.com/a/575149
        public static T TryCast<T>(this int value, T defaultValue) where T : struct
        {
            if (!typeof(T).IsEnum) throw new ArgumentException();
            if (!Enum.IsDefined(typeof(T), value))
                return defaultValue;
            return (T)Enum.ToObject(typeof(T), value);
        }
    }
}
