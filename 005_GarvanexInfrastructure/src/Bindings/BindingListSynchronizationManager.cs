/*
 * Keeps a target binding list as a projection of a source binding list. The activator turns each
 * source item into the target item at the same index. `Start` subscribes to the source's
 * `ListChanged` and rebuilds the target with `Reset`; after `Stop`, source changes are not
 * followed. In map mode, a copy of the source items and a map from each source item to its target
 * item are also kept. This lets `Reset` reuse existing target items and lets a deletion find the
 * source item that was removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;

namespace Garvanex.Infrastructure.Bindings
{
    public class BindingListSynchronizationManager<T1, T2>
    {
        private readonly Func<T1, T2> _activator;
        private readonly IComparer<T1> _comparer;
        private readonly BindingList<T1> _source;
        private readonly BindingList<T2> _target;
        /// <summary>
        /// Receives a source index and returns the target item to use there on `ItemChanged` or
        /// `ItemMoved`; when it is null, the existing target item is kept.
        /// </summary>
        private readonly Func<int, T2> _updater;
        private readonly bool _useMap;
        /// <summary>
        /// Mirrors the source by index, because after a deletion or change the source no longer
        /// holds the old item.
        /// </summary>
        private IList<T1> _sourceList;
        /// <summary>
        /// Source item to target item. Keys must be unique, since adding a duplicate through `Add`
        /// throws.
        /// </summary>
        private IDictionary<T1, T2> _sourceTargetMap;

        public BindingListSynchronizationManager(BindingList<T1> source, BindingList<T2> target, Func<T1, T2> activator, Func<int, T2> updater, IComparer<T1> comparer)
            : this(source, target, activator, updater, useMap: true, comparer: comparer)
        {
        }

        public BindingListSynchronizationManager(BindingList<T1> source, BindingList<T2> target, Func<T1, T2> activator, Func<int, T2> updater)
            : this(source, target, activator, updater, useMap: false, comparer: null)
        {
        }

        protected BindingListSynchronizationManager(BindingList<T1> source, BindingList<T2> target, Func<T1, T2> activator, Func<int, T2> updater, bool useMap, IComparer<T1> comparer)
        {
            this._source = source;
            this._target = target;
            this._activator = activator;
            this._updater = updater;
            this._comparer = comparer;
            this._useMap = useMap;

            if (this._useMap)
            {
                // The collections start empty; `Reset`, run by `Start`, fills them.
                this.GetMapCollections(out this._sourceList, out this._sourceTargetMap);
            }
        }

        public bool IsRunning { get; private set; }

        private void GetMapCollections(out IList<T1> sourceList, out IDictionary<T1, T2> sourceTargeMap)
        {
            sourceList = new List<T1>(this._source.Count);
            // A null comparer gives a hash-based dictionary with default equality. Otherwise the
            // keys are ordered, and two items the comparer rates as 0 count as the same key.
            sourceTargeMap = this._comparer == null ? new Dictionary<T1, T2>() : new SortedDictionary<T1, T2>(this._comparer);
        }

        public void Start()
        {
            // Repeated `Start` calls do nothing, so the handler is never attached twice.
            if (this.IsRunning)
            {
                return;
            }

            this.IsRunning = true;
            this._source.ListChanged += this.SourceListChanged;
            // `Reset` runs after subscribing, so the target starts out matching the source.
            this.Reset();
        }

        public void Stop()
        {
            if (!this.IsRunning)
            {
                return;
            }

            this.IsRunning = false;
            this._source.ListChanged -= this.SourceListChanged;
        }

        private void SourceListChanged(object sender, ListChangedEventArgs e)
        {
            this.Respond(e);
        }

        /// <summary>
        /// Virtual, so a subclass can change how each kind of change is applied to the target.
        /// </summary>
        protected virtual void Respond(ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    this.Reset();
                    break;
                case ListChangedType.ItemAdded:
                    // The new target item goes to the same index as its source item.
                    var proxy = this._activator(this._source[e.NewIndex]);
                    this._target.Insert(e.NewIndex, proxy);

                    if (!this._useMap)
                    {
                        break;
                    }

                    var item = this._source[e.NewIndex];

                    this._sourceList.Insert(e.NewIndex, item);
                    this._sourceTargetMap.Add(item, proxy);
                    break;
                case ListChangedType.ItemDeleted:
                    // For a deletion, `NewIndex` is the removed position in both lists.
                    this._target.RemoveAt(e.NewIndex);

                    if (!this._useMap)
                    {
                        break;
                    }

                    var oldItem = this._sourceList[e.NewIndex];

                    this._sourceList.RemoveAt(e.NewIndex);
                    this._sourceTargetMap.Remove(oldItem);
                    break;
                case ListChangedType.ItemChanged:
                    // Without an updater, the same item is assigned back, so the target still
                    // reports the position as changed.
                    var newTranslatedItem = this._updater != null ? this._updater(e.NewIndex) : this._target[e.NewIndex];

                    this._target[e.NewIndex] = newTranslatedItem;

                    if (!this._useMap)
                    {
                        break;
                    }

                    var origItem = this._sourceList[e.NewIndex];
                    var changedItem = this._source[e.NewIndex];
                    this._sourceList[e.NewIndex] = changedItem;
                    // The old key is removed first, because the changed item may not equal the
                    // original and would otherwise leave a stale entry.
                    this._sourceTargetMap.Remove(origItem);
                    this._sourceTargetMap[changedItem] = newTranslatedItem;
                    break;
                case ListChangedType.ItemMoved:
                    // With an updater, the moved item is whatever it returns for the new index;
                    // without one, the existing target item at the old index is moved.
                    var targetItem = this._updater != null ? this._updater(e.NewIndex) : this._target[e.OldIndex];

                    this._target.RemoveAt(e.OldIndex);
                    this._target.Insert(e.NewIndex, targetItem);

                    if (!this._useMap)
                    {
                        break;
                    }

                    var sourceItem = this._sourceList[e.OldIndex];

                    this._sourceList.RemoveAt(e.OldIndex);
                    this._sourceList.Insert(e.NewIndex, sourceItem);
                    this._sourceTargetMap[sourceItem] = targetItem;
                    break;
            }
        }

        public void Reset()
        {
            using (Helpers.SuspendListChangedEvents(this._target, true))
            {
                this._target.Clear();

                if (this._useMap)
                {
                    IList<T1> sourceList;
                    IDictionary<T1, T2> sourceTargeMap;

                    // Fresh collections are built so that source items no longer present drop out
                    // of the map, while the old map is still read for reuse.
                    this.GetMapCollections(out sourceList, out sourceTargeMap);

                    foreach (var sourceItem in this._source)
                    {
                        T2 proxy;

                        // A target item already mapped to this source item is reused. A miss
                        // leaves `proxy` at its default, and a null `proxy` is then created by the
                        // activator.
                        this._sourceTargetMap.TryGetValue(sourceItem, out proxy);

                        if (proxy == null)
                        {
                            proxy = this._activator(sourceItem);
                        }

                        this._target.Add(proxy);
                        // A source item that occurs twice makes this `Add` throw.
                        sourceTargeMap.Add(sourceItem, proxy);
                        sourceList.Add(sourceItem);
                    }

                    this._sourceTargetMap = sourceTargeMap;
                    this._sourceList = sourceList;
                }
                else
                {
                    // Without a map, every reset creates new target items through the activator.
                    foreach (var sourceItem in this._source)
                    {
                        var newItem = this._activator(sourceItem);
                        this._target.Add(newItem);
                    }
                }
            }
        }
    }
}
