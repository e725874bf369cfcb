using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Garvanex.Infrastructure.Extensions
{
    /// <summary>
    /// Values attached to any object under a name, kept as long as the object lives.
    /// </summary>
    public static class AttachedProperty
    {
        private static readonly ConditionalWeakTable<object, Dictionary<string, object>> _values =
            new ConditionalWeakTable<object, Dictionary<string, object>>();

        public static void SetAttachedProperty(object target, string name, object value)
        {
            var values = _values.GetOrCreateValue(target);
            lock (values)
            {
                values[name] = value;
            }
        }

        /// <summary>The value attached under the name, or null when none is.</summary>
        public static object GetAttachedProperty(object target, string name)
        {
            Dictionary<string, object> values;
            if (!_values.TryGetValue(target, out values))
                return null;

            lock (values)
            {
                object value;
                return values.TryGetValue(name, out value) ? value : null;
            }
        }
    }
}
