/*
 * A `BindingList` that adds a second event, `InternalListChanged`, raised for changes even while
 * `RaiseListChangedEvents` is off, so listeners can follow bulk edits that raise no `ListChanged`.
 * When events are on, `OnListChanged` forwards each normal event. When they are off, each
 * overridden mutation raises the matching internal event itself. `AddRange`, `Reset` and `Sort` do
 * their work inside the `Helpers.SuspendListChangedEvents` scope.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Garvanex.Infrastructure.Bindings
{
    public class UiBindingList<T> :
        BindingList<T>
    {
        public UiBindingList()
        {
        }

        public UiBindingList(IList<T> list)
            : base(list)
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            using (Helpers.SuspendListChangedEvents(this, true))
            {
                foreach (T item in items)
                {
                    Add(item);
                }
            }
        }

        public void Reset(IEnumerable<T> items)
        {
            using (Helpers.SuspendListChangedEvents(this, true))
            {
                // If events are off here, listeners get a `Reset` followed by one `ItemAdded` per
                // new item.
                Clear();
                AddRange(items);
            }
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);

            // When events are on, the base already raised `ListChanged`, which `OnListChanged`
            // forwards, so raising again here would duplicate it.
            if (!RaiseListChangedEvents)
            {
                OnInternalListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
            }
        }

        protected override void ClearItems()
        {
            base.ClearItems();

            if (!RaiseListChangedEvents)
            {
                // A clear is reported as `Reset` with index -1, matching what `BindingList` uses.
                OnInternalListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);

            if (!RaiseListChangedEvents)
            {
                OnInternalListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
            }
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);

            if (!RaiseListChangedEvents)
            {
                OnInternalListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            }
        }

        // Need this to inspect changes raised from child binding lists.
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            base.OnListChanged(e);

            OnInternalListChanged(e);
        }

        public event EventHandler<ListChangedEventArgs> InternalListChanged;

        protected virtual void OnInternalListChanged(ListChangedEventArgs e)
        {
            var handler = this.InternalListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void Sort()
        {
            // Sorts a copy with `T`'s default comparer, which throws if `T` has no usable
            // comparison, then replaces the contents.
            var items = this.ToList();
            items.Sort();
            Reset(items);
        }
    }
}
