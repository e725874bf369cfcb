/*
 * Tracks values read through registered parameterless delegates and reports whether any now
 * differs from a stored baseline. RegisterDelegate wraps each delegate, reads it once to set the
 * baseline, and returns the wrapper as the lookup key. Initialize re-reads every item to reset the
 * baselines, and GetHasChanges or GetHasChangesByKey re-read items and compare them through
 * ValuesEqual. A read that throws is caught in Calculate and kept as an exception result instead
 * of propagating.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    public class ChangeDetector
    {
        private class TrackableItem
        {
            public Func<object, object> Accessor;
            public EvaluatedValue Value;
            public IEqualityComparer Comparer;
            public string Category;
            public string Name;
            public Type ValueType;
        }

        private class EvaluatedValue
        {
            public readonly object Value;
            public readonly Exception Exception;

            public EvaluatedValue(object value, Exception exception = null)
            {
                Value = value;
	            Exception = exception;
            }
        }

        /// <summary>
        /// Keyed by the wrapper delegate that RegisterDelegate returns, so callers must keep that
        /// object to query a single item.
        /// </summary>
        private readonly Dictionary<object, TrackableItem> _trackableItems = new Dictionary<object, TrackableItem>();

        public void Clear()
        {
            _trackableItems.Clear();
        }

        /// <summary>
        /// A null category checks every item, otherwise only items whose Category matches exactly;
        /// stops at the first difference and returns false when nothing is registered or nothing
        /// matches.
        /// </summary>
        public bool GetHasChanges(object target, string category = null)
        {
            foreach (var setting in _trackableItems.Values)
            {
                if (category != null && setting.Category != category)
                {
                    continue;
                }
                var newValue = Calculate(setting.Accessor, target);
                if (!ValuesEqual(setting.Value, newValue, setting.Comparer))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// keyFunc must be the object RegisterDelegate returned; any other key makes the dictionary
        /// indexer throw KeyNotFoundException.
        /// </summary>
        public bool GetHasChangesByKey(object target, object keyFunc)
        {
            var trackableItem = _trackableItems[keyFunc];
            var newValue = Calculate(trackableItem.Accessor, target);
            return !(ValuesEqual(trackableItem.Value, newValue, trackableItem.Comparer));
        }

        public void Initialize(object target)
        {
            foreach (var trackableItem in _trackableItems.Values)
            {
                trackableItem.Value = Calculate(trackableItem.Accessor, target);
            }
        }

        public object RegisterDelegate<TA>(Func<TA> accessor, IEqualityComparer comparer, string category = null, string name = null)
        {
	        // The wrapper ignores its argument, so the target passed to the query methods does not
	        // affect what this item reads.
	        Func<object, object> key = x => accessor();
			
			// The baseline is read immediately here, and a null comparer falls back to
			// EqualityComparer<TA>.Default.
			_trackableItems.Add(key, new TrackableItem
			{
				Accessor = key,
				ValueType = typeof(TA),
                Category = category,
                Comparer = comparer ?? EqualityComparer<TA>.Default,
				Value = Calculate(key, null),
				Name = name
			});
			return key;
        }
		

		private EvaluatedValue Calculate(Func<object, object> f, object x)
        {
			try
            {
				return new EvaluatedValue(f(x));
	        }
			catch(Exception e)
            {
				return new EvaluatedValue(null, e);
	        }
        }

        /// <summary>
        /// Two failed reads count as equal whatever their exceptions, a failed read never equals a
        /// successful one, and two successful reads go to the comparer; a baseline of 5 followed by
        /// a throwing read is a change, while two throwing reads are not.
        /// </summary>
        private static bool ValuesEqual(EvaluatedValue x, EvaluatedValue y, IEqualityComparer valueComparer)
        {
            if (x == null && y == null)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            if (x.Exception != null && y.Exception != null)
	            return true;

			if (x.Exception != null && y.Exception == null)
	            return false;
			
			if (x.Exception == null && y.Exception != null)
	            return false;

			return valueComparer.Equals(x.Value, y.Value);
        }
    }
}
