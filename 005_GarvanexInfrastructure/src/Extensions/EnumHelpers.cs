/*
 * Small enum utilities. HasAnyFlag tests two enum values for shared bits, and GetEnumValues lists
 * every member of T, which ArgumentParser uses to scan for switch attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Infrastructure.Extensions
{
    public static class EnumHelpers
    {
        public static bool HasAnyFlag(this Enum value, Enum flags)
        {
            if (value == null || flags == null)
                return false;

            // Converting to UInt64 lets enums of any underlying type be masked, but a negative
            // value makes Convert.ToUInt64 throw. The result is true when at least one bit is
            // shared, so an empty mask gives false.
            var longFlags = Convert.ToUInt64(value);
            var longTestMask = Convert.ToUInt64(flags);
            return ((longFlags & longTestMask) != 0);
        }
        
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
