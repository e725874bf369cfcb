/*
 * Null-tolerant helpers for calling a delegate on a value. Get, Do and GetNullable run the
 * delegate only when the receiver is non-null, and otherwise return a default or null.
 * GetEnumAttributes reads attributes from the field behind an enum value, and GetClassAttributes
 * reads them from the value's runtime type.
 */
using System;

namespace Garvanex.Infrastructure.Extensions
{
    public static class ObjectExtensions
    {
        public static TAttribute[] GetEnumAttributes<TAttribute>(this object value) where TAttribute : Attribute
        {
            // Enum.IsDefined throws when the value is not an enum. A value that names no single
            // member, such as a combination of flags, yields null instead of an array.
            if (Enum.IsDefined(value.GetType(), value))
            {
                var fi = value.GetType().GetField(value.ToString());
                // The field is found by the member's name, which ToString gives for a defined
                // value.
                var attributes = fi.GetCustomAttributes(typeof(TAttribute), false) as TAttribute[];
                return attributes;
            }
            return null;
        }

        public static TAttribute[] GetClassAttributes<TAttribute>(this object value, bool inherit = false) where TAttribute : Attribute
        {
            var attributes = value.GetType().GetCustomAttributes(typeof(TAttribute), inherit) as TAttribute[];
            return attributes;
        }

        /// <summary>
        /// The delegate is skipped for a null receiver. For a non-nullable value type, o != null
        /// always holds, so x always runs.
        /// </summary>
        public static TResult Get<T, TResult>(this T o, Func<T, TResult> x, TResult @default = default(TResult))
        {
            return o != null ? x(o) : @default;
        }

        public static T Do<T>(this T o, Func<T, T> func)
        {
            return o != null ? func(o) : default(T);
        }

        public static void Do<T>(this T o, Action<T> x)
        {
            if (o != null)
                x(o);
        }

        /// <summary>
        /// Lifts a struct result to nullable, so a null receiver is reported as null rather than as
        /// the struct's default.
        /// </summary>
        public static TResult? GetNullable<T, TResult>(this T o, Func<T, TResult> x)
            where T : class
            where TResult : struct
        {
            return o != null ? (TResult?)x(o) : (TResult?)null;
        }

        /// <summary>
        /// Overload for a selector that already returns a nullable, whose result is passed through
        /// unchanged.
        /// </summary>
        public static TResult? GetNullable<T, TResult>(this T o, Func<T, TResult?> x)
            where T : class
            where TResult : struct
        {
            return o != null ? x(o) : (TResult?)null;
        }

        /// <summary>
        /// Unlike Get, the delegate runs even when o is null.
        /// </summary>
        public static TResult Evaluate<T, TResult>(this T o, Func<T, TResult> x)
        {
            return x(o);
        }
    }
}
