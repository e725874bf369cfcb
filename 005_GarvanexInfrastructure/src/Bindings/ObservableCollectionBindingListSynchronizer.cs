/*
 * Keeps an ObservableCollection<T1> and a BindingList<T2> mirrored in both directions while
 * running. Start subscribes to both change events and immediately copies the collection's contents
 * and order onto the list. Each handler then replays the other side's changes by index, or
 * re-syncs membership and order on Reset. A shared busy guard stops a change applied to one side
 * from being echoed back. Stop detaches the handlers, and Dispose stops and makes later Start or
 * Stop calls throw.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// Being a joint between BindingList and ObservableCollection.  
    /// BindingList is the only control available for WinForm binding.
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    public class ObservableCollectionBindingListSynchronizer<T1, T2> : IDisposable where T2 : T1
    {
        private readonly ObservableCollection<T1> _collection;
        private readonly BindingList<T2> _list;

        /// <summary>
        /// Both handlers return early while IsBusy and do their work inside Use(), which keeps the
        /// two event handlers from triggering each other.
        /// </summary>
        private readonly SimpleMonitor _monitor = new SimpleMonitor();

        public ObservableCollectionBindingListSynchronizer(ObservableCollection<T1> collection, BindingList<T2> list)
        {
            _collection = collection;
            _list = list;
        }

        public bool IsRunning { get; private set; }

        public void Start()
        {
            CheckDisposed();

            if (IsRunning)
            {
                return;
            }

            IsRunning = true;

            _collection.CollectionChanged += collection_CollectionChanged;
            _list.ListChanged += list_ListChanged;

            // The synthetic Reset makes the collection authoritative at start: list items not in
            // the collection are removed and the rest are put in collection order.
            collection_CollectionChanged(_collection, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Stop()
        {
            CheckDisposed();

            if (!IsRunning)
            {
                return;
            }

            IsRunning = false;

            _collection.CollectionChanged -= collection_CollectionChanged;
            _list.ListChanged -= list_ListChanged;
        }

        #region List Events

        private void list_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_monitor.IsBusy)
            {
                return;
            }

            using (_monitor.Use())
            {
                switch (e.ListChangedType)
                {
                    case ListChangedType.Reset:
                        // remove items first
                        var deleteItems = _collection.Where(item => !_list.Contains((T2)item)).ToList();
                        foreach (var item in deleteItems)
                        {
                            _collection.Remove(item);
                        }

                        // update all new items orders
                        for (var i = 0; i < _list.Count; i++)
                        {
                            var item = _list[i];
                            var index = _collection.IndexOf(item);
                            if (index < 0)
                            {
                                _collection.Insert(i, item);
                            }
                            else if (index != i)
                            {
                                _collection.Move(index, i);
                            }
                        }
                        break;

			            case ListChangedType.ItemAdded:
                        // Index-based mirroring assumes both sides already hold the same items in
                        // the same order.
                        _collection.Insert(e.NewIndex, _list[e.NewIndex]);
		            break;

		            case ListChangedType.ItemDeleted:
			            // For a deletion, ListChangedEventArgs carries the removed position in
			            // NewIndex; ItemChanged, ItemMoved and other kinds are ignored.
			            _collection.RemoveAt(e.NewIndex);
                        break;
                }
            }
        }

	    #endregion

		#region Collection Events

		private void collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_monitor.IsBusy)
            {
                return;
            }

            using (_monitor.Use())
            {
                // Only Add, Remove and Reset are mirrored; Replace and Move from the collection
                // leave the list unchanged.
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        var index = e.NewStartingIndex;
                        // New items go to consecutive positions starting at NewStartingIndex; the
                        // T2 cast throws for items that are T1 but not T2.
                        foreach (T2 item in e.NewItems)
                        {
                            _list.Insert(index++, item);
                        }
                        break;

                    case NotifyCollectionChangedAction.Remove:
                        var removalIndex = e.OldStartingIndex;
                        foreach (T1 item in e.OldItems)
                        {
                            // The same index is removed once per old item, because each removal
                            // shifts the following items down; removing two items at 3 means
                            // RemoveAt(3) twice.
                            _list.RemoveAt(removalIndex);
                        }
                        break;

                    case NotifyCollectionChangedAction.Reset:
                        // remove items first
                        var deleteItems = _list.Where(item => !_collection.Contains(item)).ToList();
                        foreach (var item in deleteItems)
                        {
                            _list.Remove(item);
                        }

                        // update all new items orders
                        for (var i = 0; i < _collection.Count; i++)
                        {
                            var item = (T2)_collection[i];
                            var listIndex = _list.IndexOf(item);
                            if (listIndex < 0)
                            {
                                _list.Insert(i, item);
                            }
                            else if (listIndex != i)
                            {
                                // BindingList has no Move, so an out-of-place item is removed and
                                // reinserted at its target index.
                                _list.RemoveAt(listIndex);
                                _list.Insert(i, item);
                            }		                    
                        }
                        break;
                }
            }
        }

	    #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposing twice is harmless; after the first call, Start and Stop throw
        /// InvalidOperationException.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            Stop();

            IsDisposed = true;
        }

        #endregion

        public bool IsDisposed { get; private set; }

        private void CheckDisposed()
        {
            if (IsDisposed)
            {
                throw new InvalidOperationException("Object is disposed");
            }
        }
    }
}
