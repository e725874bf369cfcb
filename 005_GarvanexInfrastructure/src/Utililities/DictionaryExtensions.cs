using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    public static class DictionaryExtensions
    {
        /// <summary>The value stored under the key, or the default of its type when the key is absent.</summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }
    }
}
