/*
 * Adds lookup helpers to Dictionary that report a missing key as null or a default instead of
 * throwing, plus take-and-remove and get-or-create built on the null lookup.
 */
using System.Collections.Generic;

namespace CSM.Common.Extensions
{
    public static class DictionaryExtensions
    {
        public static TItem TryGetOrNull<TKey, TItem>(this Dictionary<TKey, TItem> dictionary, TKey key) where TItem : class
        {
            TItem item;
            if (!dictionary.TryGetValue(key, out item))
                return null;
            return item;
        }

        public static TItem TryGetAndRemove<TKey, TItem>(this Dictionary<TKey, TItem> dictionary, TKey key) where TItem : class
        {
            // A key stored with a null value reads as missing, so it is left in the dictionary.
            var item = dictionary.TryGetOrNull(key);
            if (item != null)
                dictionary.Remove(key);
            return item;
        }

        public static TItem GetOrCreate<TKey, TItem>(this Dictionary<TKey, TItem> dictionary, TKey key) where TItem : class, new()
        {
            var item = dictionary.TryGetOrNull(key);
            if (item == null)
            {
                item = new TItem();
                dictionary[key] = item;
            }
            return item;
        }

        /// <summary>
        /// Unlike the others, this works for value types, returning def (default(TItem) unless
        /// given) when the key is absent.
        /// </summary>
        public static TItem GetOrDefault<TKey, TItem>(this Dictionary<TKey, TItem> dictionary, TKey key, TItem def = default(TItem))
        {
            TItem item;
            if (!dictionary.TryGetValue(key, out item))
                return def;
            return item;
        }
    }
}
