using System;
using System.Collections.Generic;
using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;
using CentralServer;

namespace Garvanex.Data.Local
{
    /// <summary>
    /// Keeps a <see cref="UiBindingList{T1}"/> two-way synchronized with an <see cref="EntityMap"/>.
    /// </summary>
    public class BindingListToMapSynchronoizationManager<T1, T2> : IDisposable where T2 : ICSObject
    {
        /// <summary>
        /// Creates a synchronization manager which keeps a <see cref="UiBindingList{T}"/>
        /// and an <see cref="EntityMap"/> synchronized.
        /// </summary>
        public BindingListToMapSynchronoizationManager(UiBindingList<T1> source, EntityMap<T2> target, Func<T1, T2> getObject)
        {
            // Start runs here, so the target map is rebuilt from the source before the constructor
            // returns; both mirror lists must exist before that call.
            _source = source;
            _target = target;
            _get = getObject;
            _sourceList = new List<T1>(_source.Count);
            _targetList = new List<T2>(_source.Count);
            Start();
        }

        /// <summary>
        /// True if synchronization with target is running.
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        /// True if disposed.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Disposes this object.
        /// </summary>
        public void Dispose()
        {
            // A second Dispose returns early, because Stop would otherwise throw once IsDisposed
            // is set.
            if (IsDisposed) return;
            // Stop must run before IsDisposed is set, since Stop itself calls CheckDisposed.
            Stop();
            IsDisposed = true;
        }

        /// <summary>
        /// Throws an exception if object is disposed.
        /// </summary>
        private void CheckDisposed()
        {
            if(IsDisposed) throw new InvalidOperationException("Object is disposed");
        }

        /// <summary>
        /// Starts synchronization with target.
        /// </summary>
        public void Start()
        {
            CheckDisposed();
            // Returning early keeps the handler from being subscribed twice, which would mirror
            // each change twice.
            if(IsRunning) return;
            IsRunning = true;
            _source.InternalListChanged += SourceListChanged;
            // Reset runs after subscribing, so the target matches the source as it stands when
            // synchronization resumes.
            Reset();
        }

        /// <summary>
        /// Stops synchronization with target.
        /// </summary>
        public void Stop()
        {
            CheckDisposed();
            if(!IsRunning) return;
            IsRunning = false;
            // Changes made while stopped are not mirrored; call Start, which resets, to catch up.
            _source.InternalListChanged -= SourceListChanged;
        }

        /// <summary>
        /// Handles the <see cref="IBindingList.ListChanged"/> event of the underlying <see cref="UiBindingList{T}"/>.
        /// </summary>
        private void SourceListChanged(object sender, ListChangedEventArgs e)
        {
            Respond(e);
        }

        /// <summary>
        /// Handle a fine-grained list change event.
        /// </summary>
        /// <param name="e">Event arguments which describe the change.</param>
        protected virtual void Respond(ListChangedEventArgs e)
        {
            // The two mirror lists are kept index-aligned with the source, so e.NewIndex addresses
            // the same item in all three.
            switch (e.ListChangedType)
            {
                // Change types not handled below, such as moves, fall through to the default and
                // leave the target unchanged.
                case ListChangedType.Reset:
                    Reset();
                    break;
                case ListChangedType.ItemAdded:
                    T1 newLocal = _source[e.NewIndex];
                    _sourceList.Insert(e.NewIndex, newLocal);
                    T2 newObject = _get(newLocal);
                    _targetList.Insert(e.NewIndex, newObject);
                    _target.AddObject(newObject.Id, newObject);
                    break;
                case ListChangedType.ItemDeleted:
                    // The deleted item is already gone from the source, so its Id can only be read
                    // from the target mirror at the old index.
                    T2 oldObject = _targetList[e.NewIndex];
                    _sourceList.RemoveAt(e.NewIndex);
                    _targetList.RemoveAt(e.NewIndex);
                    _target.RemoveObject(oldObject.Id);
                    break;
                case ListChangedType.ItemChanged:
                    // The old object is removed by its old Id before the new one is added, so a
                    // change that alters the Id leaves no stale key in the map.
                    T2 oldObject2 = _targetList[e.NewIndex];
                    _target.RemoveObject(oldObject2.Id);
                    T1 localItem = _source[e.NewIndex];
                    _sourceList[e.NewIndex] = localItem;
                    oldObject2= _get(localItem);
                    _target.AddObject(oldObject2.Id, oldObject2);
                    _targetList[e.NewIndex] = oldObject2;

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Resets target to contain exactly same contents as this object.
        /// </summary>
        public void Reset()
        {
            CheckDisposed();
            // Indices are cleared with the map and only rebuilt after every object is added, so
            // they are not updated one object at a time.
            _target.Clear();
            _target.ClearIndices();
            _sourceList.Clear();
            _targetList.Clear();
            for (int i = 0; i < _source.Count; i++)
            {
                T1 localItem = _source[i];
                _sourceList.Insert(i, localItem);
                T2 newObject = _get(localItem);
                _targetList.Insert(i, newObject);
                _target.AddObject(newObject.Id, newObject);
            }
            _target.CreateIndices();
        }

        /// <summary>
        /// Source list whose items are mirrored as <see cref="ICSObject"/>s into <see cref="_target"/>.
        /// </summary>
        private readonly UiBindingList<T1> _source;

        /// <summary>
        /// <see cref="ICSObject"/>s are added to and removed from this <see cref="EntityMap"/>.
        /// </summary>
        private readonly EntityMap<T2> _target;


        /// <summary>
        /// Creates a <see cref="ICSObject"/> from a <see cref="T1"/>.
        /// </summary>
        private readonly Func<T1, T2> _get;


        /// <summary>
        /// Mirrors the content of the <see cref="BindingListToMapSynchronoizationManager{T1,T2}._source"/>.
        /// </summary>
        private IList<T1> _sourceList;

        /// <summary>
        /// Mirrors the content of the <see cref="_target"/>.
        /// </summary>
        private IList<T2> _targetList;
    }
}
