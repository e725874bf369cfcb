using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    public static class DictionaryExtensions
    {
        /// <summary>The value stored under the key, or the default of its type when the key is absent.</summary>
        /// <summary>Copies every entry of the source into the dictionary, replacing entries with the same key.</summary>
        public static void AddFrom<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> source)
        {
            foreach (var entry in source)
                dictionary[entry.Key] = entry.Value;
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }
    }
}
