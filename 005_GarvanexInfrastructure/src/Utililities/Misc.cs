/*
 * Reads typed registry values and turns a missing key, a missing value or any failure into a
 * default. Both GetRegistryValue overloads go through TryGetRegistryValue, which opens the base
 * key for the chosen view and converts what it finds.
 */
using System;
using Microsoft.Win32;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>Registry reads that fall back to a default when the key or value is missing.</summary>
    public static partial class Misc
    {
        public static T GetRegistryValue<T>(RegistryHive hive, string keyName, string valueName, RegistryView view = RegistryView.Default, T defaultValue = default(T))
        {
            T value;
            return TryGetRegistryValue(hive, keyName, valueName, view, out value) ? value : defaultValue;
        }

        /// <summary>The value from the first hive that holds it.</summary>
        public static T GetRegistryValue<T>(RegistryHive[] hives, string keyName, string valueName, RegistryView view, T defaultValue)
        {
            // Hives are tried in the given order, so {CurrentUser, LocalMachine} prefers the
            // user's value; an empty array gives defaultValue.
            foreach (var hive in hives)
            {
                T value;
                if (TryGetRegistryValue(hive, keyName, valueName, view, out value))
                    return value;
            }

            return defaultValue;
        }

        public static bool TryGetRegistryValue<T>(RegistryHive hive, string keyName, string valueName, RegistryView view, out T value)
        {
            value = default(T);
            try
            {
                using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
                using (var key = baseKey.OpenSubKey(keyName))
                {
                    var raw = key == null ? null : key.GetValue(valueName);
                    if (raw == null)
                        return false;

                    // A value already of type T is returned as it is; others go through
                    // Convert.ChangeType, so a DWORD read as long becomes an Int64, while a value
                    // that cannot convert ends in the catch with false and default(T).
                    value = raw is T ? (T)raw : (T)Convert.ChangeType(raw, typeof(T));
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
