/*
 * Sorted dictionary that maps each key to a sorted set of values, giving a multimap with no
 * duplicate values per key. Removing a key's last value also removes the key. GetValues flattens
 * everything into key/value Items in key order, then value order.
 */
using System.Collections;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Collections
{
	public class GroupedSet<TKey, TValue> : SortedDictionary<TKey, ISet<TValue>>
	{
		public class Item
		{
			private readonly TKey _key;
			private readonly TValue _value;

			public Item(TKey key, TValue value)
			{
				_key = key;
				_value = value;
			}

			public TKey Key
			{
				get
				{
					return _key;
				}
			}

			public TValue Value
			{
				get
				{
					return _value;
				}
			}
		}

		public bool Add(TKey key, TValue value)
		{
			ISet<TValue> values;
			if (!TryGetValue(key, out values))
			{
				// Uses the default comparer, so values must be comparable once a group holds more
				// than one.
				values = new SortedSet<TValue>();
				Add(key, values);
			}

			// Returns false when the value is already in the group.
			return values.Add(value);
		}

		public bool Add(Item item)
		{
			return Add(item.Key, item.Value);
		}

		public bool Remove(TKey key, TValue value)
		{
			ISet<TValue> values;
			if (!TryGetValue(key, out values))
			{
				return false;
			}

			if (!values.Remove(value))
			{
				return false;
			}

			if (values.Count == 0)
			{
				Remove(key);
			}

			return true;
		}

		public bool Remove(Item item)
		{
			return Remove(item.Key, item.Value);
		}

		public bool Contains(Item item)
		{
			return Contains(item.Key, item.Value);
		}

		public bool Contains(TKey key, TValue value)
		{
			ISet<TValue> values;
		    return TryGetValue(key, out values) && values.Contains(value);
		}

	    public IEnumerable<Item> GetValues()
		{
			foreach (var pair in this)
			{
				// Enumerates the live dictionary, so changing the set while iterating throws
				// InvalidOperationException.
				foreach (var value in pair.Value)
				{
					yield return new Item(pair.Key, value);
				}
			}
		}
	}
}
