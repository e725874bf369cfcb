/*
 * Maps each key to one value and keeps a reverse map from each value to the sorted set of keys
 * that hold it, so lookups work in both directions. Every mutating method updates both maps
 * together, and it drops a value's key set once the set is empty. The comparers decide between
 * sorted and hash dictionaries. The IIndex members cast their object arguments and forward to the
 * typed methods.
 */
namespace Garvanex.Data
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;

	public class Index<TKey, TValue> : IIndex
	{
		private readonly IDictionary<TKey, TValue> _values;
		private readonly IDictionary<TValue, ISet<TKey>> _keys;
		private readonly IComparer<TKey> _keyComparer;

		public Index(IComparer<TKey> keyComparer, IComparer<TValue> valueComparer)
		{
			_keyComparer = keyComparer;
			// A null comparer selects a hash Dictionary, and any other comparer selects a
			// SortedDictionary.
			_values = keyComparer == null ? (IDictionary<TKey, TValue>)new Dictionary<TKey, TValue>() : new SortedDictionary<TKey, TValue>(_keyComparer);
			_keys = valueComparer == null ? (IDictionary<TValue, ISet<TKey>>)new Dictionary<TValue, ISet<TKey>>() : new SortedDictionary<TValue, ISet<TKey>>(valueComparer);
		}

		public void Remove(TKey key)
		{
			TValue value;
			if (!_values.TryGetValue(key, out value))
			{
				return;
			}

			_values.Remove(key);
			// This entry always exists, because every method that writes _values also records the
			// key under its value.
			var keySet = _keys[value];
			keySet.Remove(key);
			if (keySet.Count == 0)
			{
				_keys.Remove(value);
			}
		}

		public void Add(TKey key, TValue value)
		{
			// A duplicate key throws here before _keys is touched, so the two maps stay
			// consistent.
			_values.Add(key, value);
			ISet<TKey> keySet;
			if (!_keys.TryGetValue(value, out keySet))
			{
				keySet = new SortedSet<TKey>(_keyComparer);
				_keys.Add(value, keySet);
			}

			keySet.Add(key);
		}

		public void Update(TKey key, TValue value)
		{
			// A missing key throws KeyNotFoundException before anything changes. For example,
			// moving key 5 from value 1 to value 2 removes 5 from the set for 1 and adds it to the
			// set for 2.
			var oldValue = _values[key];
			_values[key] = value;
			var keySet = _keys[oldValue];
			keySet.Remove(key);
			if (keySet.Count == 0)
			{
				_keys.Remove(oldValue);
			}

			if (!_keys.TryGetValue(value, out keySet))
			{
				keySet = new SortedSet<TKey>(_keyComparer);
				_keys.Add(value, keySet);
			}

			keySet.Add(key);
		}

		/// <summary>
		/// This does the same as Update when the key exists and the same as Add otherwise, so it
		/// never throws on a duplicate key.
		/// </summary>
		public void AddOrUpdate(TKey key, TValue value)
		{
			TValue oldValue;
			ISet<TKey> keySet;
			if (_values.TryGetValue(key, out oldValue))
			{
				_values[key] = value;
				keySet = _keys[oldValue];
				keySet.Remove(key);
				if (keySet.Count == 0)
				{
					_keys.Remove(oldValue);
				}
			}
			else
			{
				_values[key] = value;
			}

			if (!_keys.TryGetValue(value, out keySet))
			{
				keySet = new SortedSet<TKey>(_keyComparer);
				_keys.Add(value, keySet);
			}

			keySet.Add(key);
		}

		public TValue GetValue(TKey key)
		{
			return _values[key];
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			return _values.TryGetValue(key, out value);
		}

		public int Count
		{
			get
			{
				return _values.Count;
			}
		}

		/// <summary>
		/// This counts how many keys share this key's value, including the key itself. If keys 3
		/// and 7 both map to 10, CountByKey(3) returns 2, and an absent key gives 0.
		/// </summary>
		public int CountByKey(TKey key)
		{
			TValue value;
			if (!_values.TryGetValue(key, out value))
			{
				return 0;
			}

			return _keys[value].Count;
		}

		public int CountByValue(TValue value)
		{
			ISet<TKey> keySet;
			if (_keys.TryGetValue(value, out keySet))
			{
				return keySet.Count;
			}

			return 0;
		}

		void IIndex.Remove(object key)
		{
			Remove((TKey)key);
		}

		void IIndex.Add(object key, object value)
		{
			Add((TKey)key, (TValue)value);
		}

		void IIndex.Update(object key, object value)
		{
			Update((TKey)key, (TValue)value);
		}

		void IIndex.AddOrUpdate(object key, object value)
		{
			AddOrUpdate((TKey)key, (TValue)value);
		}

		int IIndex.CountByValue(object value)
		{
			return CountByValue((TValue)value);
		}

		int IIndex.CountByKey(object key)
		{
			return CountByKey((TKey)key);
		}

		IEnumerable IIndex.GetKeys(object value)
		{
			return GetKeys((TValue)value);
		}

		public IEnumerable<TKey> GetKeys(TValue value)
		{
			ISet<TKey> keySet;
			if (_keys.TryGetValue(value, out keySet))
			{
				// The live set is returned rather than a copy, so later changes to the index are
				// visible to the caller.
				return keySet;
			}

			return Enumerable.Empty<TKey>();
		}
	}
}
