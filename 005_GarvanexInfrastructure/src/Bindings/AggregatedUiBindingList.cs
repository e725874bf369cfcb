/*
 * Merges the child lists of every element of a source list into this one flat list, with each
 * element's children kept together and the groups in the same order as their parents. `_sources`
 * holds one child list per source element, at the same index. `_localCopies` keeps each child
 * list's items as they were last seen, so deleted items can still be found after the child list
 * has already dropped them. Handlers are attached to `InternalListChanged` on the source and on
 * every child list, so changes made while normal list events are off still arrive. A new item's
 * position is found by locating a neighbouring item that is already in this list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Garvanex.Infrastructure.Bindings
{
    public class AggregatedUiBindingList<TSource, T> :
        UiBindingList<T>
    {
        private readonly Func<TSource, UiBindingList<T>> _bindingListAccessor;
        /// <summary>
        /// Maps each child list to a copy of its items as last seen. An `ItemDeleted` event arrives
        /// after the child list has removed the item, so only this copy still holds it.
        /// </summary>
        private readonly IDictionary<BindingList<T>, List<T>> _localCopies = new Dictionary<BindingList<T>, List<T>>();
        /// <summary>
        /// Stays parallel to `Source` by index, so a source index from an event also finds the
        /// matching child list here.
        /// </summary>
        private readonly IList<UiBindingList<T>> _sources = new List<UiBindingList<T>>();

        public AggregatedUiBindingList(UiBindingList<TSource> source, Func<TSource, UiBindingList<T>> bindingListAccessor)
        {
            this.Source = source;

            this._bindingListAccessor = bindingListAccessor;

            // Subscribing before `Populate` means a source change raised during population is not
            // missed.
            this.Source.InternalListChanged += this.Source_ListChanged;

            this.Populate();
        }

        public UiBindingList<TSource> Source { get; private set; }

        private void Source_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    // `Clear` runs the overridden `ClearItems`, which detaches every child handler
                    // and empties both maps before `Populate` rebuilds them.
                    this.Clear();
                    this.Populate();
                    break;
                case ListChangedType.ItemAdded:
                    // The child list is inserted at the parent's index, so `_sources` stays
                    // aligned with `Source`.
                    var source = this._bindingListAccessor(this.Source[e.NewIndex]);

                    source.InternalListChanged += this.Children_ListChanged;
                    this._sources.Insert(e.NewIndex, source);

                    var localCopy = new List<T>();

                    this._localCopies.Add(source, localCopy);

                    this.InsertAllChildren(source, localCopy);
                    break;
                case ListChangedType.ItemDeleted:
                    // For a deletion, `NewIndex` is the removed position; the parent is already
                    // gone from `Source`, so its child list is taken from `_sources`.
                    var oldSource = this._sources[e.NewIndex];

                    oldSource.InternalListChanged -= this.Children_ListChanged;

                    // The children are taken out of this list before the bookkeeping entries are
                    // dropped, because `RemoveAllChildren` needs the local copy.
                    this.RemoveAllChildren(this._localCopies[oldSource]);

                    this._sources.RemoveAt(e.NewIndex);
                    this._localCopies.Remove(oldSource);
                    break;
            }
        }

        protected override void ClearItems()
        {
            foreach (var source in this._sources)
            {
                source.InternalListChanged -= this.Children_ListChanged;
            }

            this._sources.Clear();
            this._localCopies.Clear();
            base.ClearItems();
        }

        private void Populate()
        {
            foreach (var item in this.Source)
            {
                var source = this._bindingListAccessor(item);

                source.InternalListChanged += this.Children_ListChanged;
                this._sources.Add(source);

                var localCopy = new List<T>();
                this._localCopies.Add(source, localCopy);
                this.InsertAllChildren(source, localCopy);
            }
        }

        private void Children_ListChanged(object sender, ListChangedEventArgs e)
        {
            // The sender is the child list itself, and it is also the key of its local copy.
            var source = (UiBindingList<T>)sender;
            var localCopy = this._localCopies[source];

            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    this.RemoveAllChildren(localCopy);
                    this.InsertAllChildren(source, localCopy);
                    break;
                case ListChangedType.ItemAdded:
                    this.InsertChild(source, localCopy, e.NewIndex);
                    break;
                case ListChangedType.ItemDeleted:
                    // The removed child is read from the local copy, because the child list no
                    // longer holds it.
                    this.RemoveChild(localCopy, e.NewIndex);
                    break;
            }
        }

        private void RemoveAllChildren(List<T> target)
        {
            foreach (var item in target)
            {
                // `Remove` deletes the first item in this list that equals the given item, matched
                // by value rather than by position.
                this.Remove(item);
            }

            target.Clear();
        }

        private void InsertAllChildren(UiBindingList<T> source, List<T> target)
        {
            // The whole group goes in as one block, starting where the next non-empty later group
            // begins. Example: if this list holds [b1] and group A is [a1, a2], b1 is found at 0,
            // so a1 goes to 0 and a2 goes to 1.
            var index = this.FindInsertIndex(source);
            for (var i = 0; i < source.Count; i++)
            {
                var item = source[i];
                target.Insert(i, item);
                this.Insert(index++, item);
            }
        }

        private void InsertChild(UiBindingList<T> source, List<T> target, int index)
        {
            var child = source[index];
            target.Insert(index, child);
            // The child goes in just before its successor in the same child list. Example: A is
            // now [a1, x, a2] and x was added at 1, so x takes the current position of a2.
            var foundIndex = this.FindInsertIndex(source, index);
            this.Insert(foundIndex, child);
        }

        private void RemoveChild(List<T> target, int index)
        {
            var child = target[index];
            this.Remove(child);
            target.RemoveAt(index);
        }

        private int FindInsertIndex(UiBindingList<T> source, int index)
        {
            // Only the last child has no successor in its own list.
            if (index != source.Count - 1)
            {
                var reference = source[index + 1];
                var foundIndex = this.IndexOf(reference);
                return foundIndex;
            }
            else
            {
                return this.FindInsertIndex(source);
            }
        }

        private int FindInsertIndex(UiBindingList<T> source)
        {
            // Later groups are scanned in order, and empty ones are skipped because
            // `FirstOrDefault` gives the default value for them.
            for (var i = this._sources.IndexOf(source) + 1; i < this._sources.Count; i++)
            {
                var reference = this._sources[i].FirstOrDefault();
                if (reference != null)
                {
                    var foundIndex = this.IndexOf(reference);
                    return foundIndex;
                }
            }

            // With no later non-empty group, the item is appended at the end.
            return this.Count;
        }
    }
}
