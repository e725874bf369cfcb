/*
 * A bindable view over a source collection that holds only the items whose text contains Filter,
 * ignoring case. It keeps a private copy of the source, updated through a weak CollectionChanged
 * subscription so the source does not keep the view alive. Changing Filter rebuilds the visible
 * items from the copy, while single adds and removes are applied one at a time. With a comparer,
 * matches are inserted at their binary-search position; without one they are appended in source
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using CSM.Common.Extensions;
using Ralsavel.Core.Interface;
using Ralsavel.Diagnostics;

namespace CSM.Common {
	public sealed class FilteredCollection<TElement>: BindingCollection<TElement> {
		private readonly Func<TElement, string> _stringToMatchGetter;
		private readonly IList<TElement> _sourceCollection;
		private readonly Comparer<TElement> _comparer;

		/// <summary>
		/// The source must raise CollectionChanged. It is copied so later events and filter changes
		/// work against that copy.
		/// </summary>
		public FilteredCollection(IEnumerable<TElement> collection, Func<TElement, string> stringToMatchGetter) {
			if (!(collection is INotifyCollectionChanged collectionChanged)) {
				throw new ArgumentException();
			}

			WeakEventManager<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>
				.AddHandler(collectionChanged, "CollectionChanged", OnCollectionChanged);
			_sourceCollection = collection.ToList();
			_stringToMatchGetter = stringToMatchGetter;
			FilterAll();
		}

		public FilteredCollection(IEnumerable<TElement> collection, Func<TElement, string> stringToMatchGetter,
			Comparer<TElement> comparer) {
			if (collection == null) {
				throw new ArgumentException();
			}
			if (comparer == null) {
				throw new ArgumentNullException();
			}
			var collectionChanged = collection as INotifyCollectionChanged;

            _comparer = comparer;

			WeakEventManager<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>
				.AddHandler(collectionChanged, "CollectionChanged", OnCollectionChanged);
			// Sorting the copy first lets FilterAll insert items in ascending order, while
			// InternalAdd still places each item by binary search.
			_sourceCollection = collection.ToList().OrderBy(x => x, _comparer).ToList();
			_stringToMatchGetter = stringToMatchGetter;
			FilterAll();
		}

		private string _filter = string.Empty;
		public string Filter {
			get { return _filter; }
			set {
				// Setting the same text is ignored; any other change re-filters everything.
				if (_filter == value ) {
					return;
				}
				_filter = value;
				OnPropertyChanged( "Filter" );
				FilterAll();
			}
		}

		private void OnCollectionChanged( object sender, NotifyCollectionChangedEventArgs e ) {
			switch (e.Action) {
				case NotifyCollectionChangedAction.Reset:
					_sourceCollection.Clear();
					// Reset carries no items, so the copy is rebuilt by enumerating the sender,
					// which must be an IEnumerable of TElement.
					foreach( var item in (IEnumerable<TElement>)sender ) {
						_sourceCollection.Add( item );
					}
					FilterAll();
					break;
				case NotifyCollectionChangedAction.Add:
					// Only single-item adds and removes are handled; a batch throws
					// NotImplementedException.
					if( e.NewItems.Count > 1 ) {
						throw new NotImplementedException();
					}
					Trace.Assert( e.NewItems.Count == 1 );
					var newElement = (TElement) e.NewItems[0];
					// The view places the item by the filter and comparer, while the copy appends
					// it at its end.
					InternalAdd( newElement );
					_sourceCollection.Add( newElement );
					break;
				case NotifyCollectionChangedAction.Remove:
					if( e.OldItems.Count > 1 ) {
						throw new NotImplementedException();
					}
					Trace.Assert( e.OldItems.Count == 1 );
					var deletedElement = (TElement)e.OldItems[0];
					Remove( deletedElement );
					_sourceCollection.Remove( deletedElement );
					break;
				case NotifyCollectionChangedAction.Replace:
					throw new NotImplementedException();
				case NotifyCollectionChangedAction.Move:
					// A Move leaves both the view and the copy unchanged.
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// Rebuilds the view from the whole copy, so the cost grows with the source size rather
		/// than with the number of matches.
		/// </summary>
		private void FilterAll() {
			using( new SupressNotifications( this ) ) {
				Items.Clear();
				foreach( var item in _sourceCollection ) {
					InternalAdd( item );
				}
			}
		}

		private bool IsMatched( TElement item ) {
			// An empty filter matches everything. Otherwise the whole filter must appear as one
			// substring, so "ab c" matches "xab cy" but not "ab xc".
			return string.IsNullOrEmpty( _filter ) ||
				_stringToMatchGetter( item ).IndexOf( _filter, StringComparison.OrdinalIgnoreCase ) >= 0;
		}

        private void InternalAdd( TElement item ) {
			if( !IsMatched( item) ) {
				return;
			}

			if( _comparer == null ) {
				Add( item );
				return;
			}

			// Searches only the visible items, which stay in comparer order because each insert
			// passes through here. A negative result is the complemented insertion point; an equal
			// item's index inserts the new item next to it.
			var index = Items.BinarySearch( item, _comparer );
			if( index < 0 ) {
				index = ~index;
			}

			InsertItem( index, item );
		}
	}
}
