using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Infrastructure.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// Enumerates each element once, starting at _startingIndex and wrapping past the end.
        /// Example: five items from index 3 give 3, 4, 0, 1, 2.
        /// </summary>
        private class SeekEnumerable<TItem> : IEnumerable<TItem>
        {
            private readonly IList<TItem> _list;
            private readonly int _startingIndex;

            public SeekEnumerable(IList<TItem> list, int startingIndex)
            {
                // An empty list always fails this check. SeekFrom builds this eagerly, so it
                // throws at the call, not on first enumeration.
                if (startingIndex < 0 || startingIndex >= list.Count)
                {
                    throw new ArgumentException();
                }
                _list = list;
                _startingIndex = startingIndex;
            }

            #region IEnumerable<TItem> Members

            public IEnumerator<TItem> GetEnumerator()
            {
                for (int i = 0; i < _list.Count; i++)
                {
                    int index = (_startingIndex + i) % _list.Count;
                    yield return _list[index];
                }
            }

            #endregion

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion
        }

        /// <summary>
        /// Execute a binary search on an IList to determine the location of the
        /// specified value.
        /// </summary>
        /// <typeparam name="TItem">The type of list.</typeparam>
        /// <typeparam name="TSearch">The type of value.</typeparam>
        /// <param name="list">The list to search.</param>
        /// <param name="value">The value to search for.</param>
        /// <param name="comparer">The comparer used to determine the search direction.</param>
        /// <returns>The index of value in the list, or the one's complement of the last search position if value was not found.</returns>
        public static int BinarySearch<TItem, TSearch>(this IList<TItem> list, TSearch value, Func<TSearch, TItem, int> comparer)
        {
            if (list == null)
                throw new ArgumentNullException("list");

            if (comparer == null)
                throw new ArgumentNullException("comparer");

            int lower = 0;
            int upper = list.Count - 1;

            while (lower <= upper)
            {
                // Written this way rather than (lower + upper) / 2 so the sum cannot overflow int.
                int middle = lower + (upper - lower) / 2;
                int comparisonResult = comparer.Invoke(value, list[middle]);
                // A negative result means value sorts before the item, so the list must be sorted
                // ascending under the same comparer.
                if (comparisonResult < 0)
                    upper = middle - 1;
                else if (comparisonResult > 0)
                    lower = middle + 1;
                else
                    return middle;
            }

            // When not found, ~result gives the insertion index. Example: searching 5 in [1, 3, 7]
            // ends with lower 2 and returns -3.
            return ~lower;
        }

        public static int BinarySearch<TItem>(this IList<TItem> list, TItem value, IComparer<TItem> comparer)
        {
            return BinarySearch(list, value, comparer.Compare);
        }

        public static int BinarySearch<TItem>(this IList<TItem> list, TItem value, IComparer<TItem> comparer, int startFrom)
        {
            return BinarySearch(list, value, comparer.Compare, startFrom);
        }

        /// <summary>
        /// Same search, but the first probe is at startFrom, which saves steps when the target is
        /// near a known position. With repeated keys a different matching index may come back.
        /// </summary>
        public static int BinarySearch<TItem, TSearch>(this IList<TItem> list, TSearch value, Func<TSearch, TItem, int> comparer, int startFrom)
        {
            if (list == null)
                throw new ArgumentNullException("list");

            if (comparer == null)
                throw new ArgumentNullException("comparer");

            int lower = 0;
            int upper = list.Count - 1;

            // A startFrom outside the list falls back to the midpoint.
            int middle = (startFrom >= lower && startFrom <= upper) ? startFrom : lower + (upper - lower) / 2;
            while (lower <= upper)
            {
                int comparisonResult = comparer.Invoke(value, list[middle]);
                if (comparisonResult < 0)
                    upper = middle - 1;
                else if (comparisonResult > 0)
                    lower = middle + 1;
                else
                    return middle;
                middle = lower + (upper - lower) / 2;
            }

            return ~lower;
        }

        /// <summary>
        /// Returns all items of the list, starting at the given index and wrapping around to the beginning.
        /// </summary>
        public static IEnumerable<TItem> SeekFrom<TItem>(this IList<TItem> list, int index)
        {
            return new SeekEnumerable<TItem>(list, index);
        }

        public static LookupEntryList<T> ToLookupEntryList<T>(this IList<T> sourceList, ICustomFormatter formatter, string format = null)
        {
            return new LookupEntryList<T>(sourceList, formatter, format);
        }
   }
}
