/*
 * Extension helpers over lists and sequences. The binary searches return either the index of a
 * match or the bitwise complement of the insertion point. Other helpers dispose every element of a
 * sequence, enumerate a list with wrap-around from a given index, and test a list for null or
 * empty. The IComparer overloads wrap Compare in a delegate and forward to the delegate-based
 * searches. DisposeAll relies on SafeDispose from ObjectExtensions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CSM.Common.Extensions {
	public static class ListExtensions {
		/// <summary>
		/// The list must be sorted in the comparer's order. The comparer gets the searched value
		/// first and a list item second, so a negative result means the value belongs before that
		/// item. TSearch may differ from TItem, so callers can search by a key.
		/// </summary>
		public static int BinarySearch<TItem, TSearch>(this IList<TItem> list, TSearch value, Func<TSearch, TItem, int> comparer ) {
			if( list == null ) {
				throw new ArgumentNullException( "list" );
			}
			if( comparer == null ) {
				throw new ArgumentNullException( "comparer" );
			}

			var lower = 0;
			var upper = list.Count - 1;

			while( lower <= upper ) {
				// Adding half the span to lower, rather than computing (lower + upper) / 2, keeps
				// the sum from overflowing int on large indexes.
				var middle = lower + (upper - lower) / 2;
				var comparison = comparer( value, list[middle] );
				if( comparison < 0 ) {
					upper = middle - 1;
				}
				else if( comparison > 0 ) {
					lower = middle + 1;
				} else {
					return middle;
				}
			}

			// When nothing matches, lower is the insertion point and its complement is negative.
			// For example, searching 5 in [1,3,7] ends with lower 2 and returns -3, and ~(-3)
			// gives back 2. An empty list returns ~0, which is -1.
			return ~lower;
		}

		public static int BinarySearch<TItem>( this IList<TItem> list, TItem value, IComparer<TItem> comparer ) {
			Func<TItem, TItem, int> comparison = comparer.Compare;
			return list.BinarySearch( value, comparison );
		}
		public static int BinarySearch<TItem>( this IList<TItem> list, TItem value, IComparer<TItem> comparer, int startFrom ) {
			Func<TItem, TItem, int> comparison = comparer.Compare;
			return list.BinarySearch( value, comparison, startFrom );
		}

		public static int BinarySearch<TItem, TSearch>( this IList<TItem> list, TSearch value, Func<TSearch, TItem, int> comparer, int startFrom ) {
			if( list == null ) {
				throw new ArgumentNullException( "list" );
			}
			if( comparer == null ) {
				throw new ArgumentNullException( "comparer" );
			}

			var lower = 0;
			var upper = list.Count - 1;

			// The first probe is at startFrom when it lies inside the list, otherwise at the
			// midpoint; later probes halve as usual. Each step moves a bound past the probed item,
			// so even a poor guess still ends the loop.
			var middle = startFrom >= lower && startFrom <= upper ? startFrom : lower + (upper- lower) / 2;

            while (lower <= upper) {
				var comparison = comparer(value, list[middle]);
				if( comparison < 0 ) {
					upper = middle - 1;
				}
				else if( comparison > 0 ) {
					lower = middle + 1;
				} else {
					return middle;
				}

				middle = lower + (upper - lower) / 2;
			}

			return ~lower;
		}

		/// <summary>
		/// A null sequence does nothing; each item goes through SafeDispose.
		/// </summary>
		public static void DisposeAll<TItem>( this IEnumerable<TItem> enumerable ) where TItem : IDisposable {
			if( enumerable == null ) {
				return;
			}
			foreach( var item in enumerable ) {
				item.SafeDispose();
			}
		}

		/// <summary>
		/// Yields every element once, starting at index and wrapping to the front, so index 2 of
		/// [a,b,c,d] yields c,d,a,b. The index is checked when SeekFrom is called, not when the
		/// result is enumerated.
		/// </summary>
		public static IEnumerable<TItem> SeekFrom<TItem>(this IList<TItem> list, int index) {
			return new SeekEnumerable<TItem>(list, index);
		}

		public static bool IsNullOrEmpty(this IList list) {
			return list == null || list.Count == 0;
		}

		private class SeekEnumerable<TItem> : IEnumerable<TItem> {
			private readonly IList<TItem> _list;
			private readonly int _startingIndex;

			public SeekEnumerable( IList<TItem> list, int startingIndex ) {
				// An empty list has no valid index, so it always throws here.
				if( startingIndex < 0 || startingIndex >= list.Count ) {
					throw new ArgumentException();
				}
				_list = list;
				_startingIndex = startingIndex;
			}

			public IEnumerator<TItem> GetEnumerator() {
				for( var i = 0; i < _list.Count; i++ ) {
					var index = (_startingIndex + i) % _list.Count;
					yield return _list[index];
				}
			}

			IEnumerator IEnumerable.GetEnumerator() {
				return GetEnumerator();
			}
		}
	}
}
