/*
 * Keeps entities of type T in an int-keyed sorted dictionary and can mirror them into named
 * secondary indices, one per IIndexInfo, each built by that info's factory. Every public mutator
 * changes the dictionary first. Then, only while indexing is on and index infos exist, it makes
 * the matching call on every index with the key and the value that info extracts from the entity.
 * CreateIndices and ClearIndices switch _index and _indicies together, so indices can be dropped
 * and rebuilt from the current contents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Data
{
    public partial class EntityMap<T> : SortedDictionary<int, T>, IEntityMap
        where T : ICSObject
    {

        /// <summary>
        /// Lists which indices exist. When null, no index is ever built or updated.
        /// </summary>
        private readonly IList<IIndexInfo> _indexInfos;
        private bool _index;

        public EntityMap()
            : this(null, false)
        {

        }


        /// <summary>
        /// Starts empty, so GetIndex returns null for any name when indexing was never requested.
        /// ClearIndices sets it to null.
        /// </summary>
        IDictionary<string,IIndex> _indicies = new Dictionary<string, IIndex>();

        public EntityMap(IList<IIndexInfo> indexInfos, bool index)
        {
            _index = index;
            _indexInfos = indexInfos;
            // Index names become dictionary keys, so two infos with the same Name make
            // ToDictionary throw.
            if (_index) _indicies = _indexInfos != null ? _indexInfos.ToDictionary(x=>x.Name,x=>x.CreateIndex()) : new Dictionary<string, IIndex>();
        }

        public void ClearIndices()
        {
            // This is null rather than empty. GetIndex checks for null, and the mutators skip it
            // because _index is now false.
            _indicies = null;
            _index = false;
        }

        public void CreateIndices()
        {
            _index = true;
            // Fresh indices are built, then filled from every entry already stored, in ascending
            // key order.
            _indicies = _indexInfos != null ? _indexInfos.ToDictionary(x => x.Name, x => x.CreateIndex()) : new Dictionary<string, IIndex>();
            if (_indexInfos != null)
            {
                foreach (var entityMapping in this)
                {
                    AddToIndex(entityMapping.Key, entityMapping.Value);
                }
            }
        }

        public int Version { get; set; }

        IEntityMap IEntityMap.Copy()
        {
            return Copy();
        }

        IEntityMap IEntityMap.EmptyCopy()
        {
            return EmptyCopy();
        }

        object IEntityMap.this[object key]
        {
            // Throws if the key is not a boxed int or is absent.
            get { return this[(int)key]; }
        }

        bool IEntityMap.TryGetValue(object key, out object value)
        {
            T item;
            if(TryGetValue((int)key, out item))
            {
                value = item;
                return true;
            }
            // On a miss the value is default(T), which is null for reference types.
            value = default(T);
            return false;
        }

        public IDictionary<string, IIndex> Indices { get { return _indicies; } }

        void IEntityMap.AddObject(object key, object value)
        {
            AddObject((int)key, (T) value);
        }

        void IEntityMap.RemoveObject(object key)
        {
            RemoveObject((int)key);
        }

        void IEntityMap.UpdateObject(object key, object value)
        {
            UpdateObject((int)key, (T)value);
        }

        void IEntityMap.AddOrUpdateObject(object key, object value)
        {
            AddOrUpdateObject((int)key, (T)value);
        }

        ICollection IEntityMap.Values
        {
            get
            {
                return Values;
            }
        }

        public EntityMap<T> EmptyCopy()
        {
            // Shares the same index infos but starts with indexing off, so CreateIndices must be
            // called before its indices hold anything.
            return new EntityMap<T>(_indexInfos, false);
        }

        public IIndex GetIndex(string name)
        {
            if (_indicies == null) return null;
            return _indicies.GetValueOrDefault(name);
        }

        public void AddObject(int key, T value)
        {
            // Add throws on a duplicate key before any index is touched, so the indices stay in
            // step with the dictionary.
            Add(key, value);
            if (_index && _indexInfos != null) AddToIndex(key, value);
        }

        public void AddOrUpdateObject(int key, T value)
        {
            // Setting through the indexer inserts or replaces, so a duplicate key never throws
            // here.
            this[key] = value;
            if (_index && _indexInfos != null) AddOrUpdateToIndex(key, value);
        }

        public void RecreateIndices()
        {
            ClearIndices();
            CreateIndices();
        }

        public void RemoveObject(int key)
        {
            Remove(key);
            if (_index && _indexInfos != null) RemoveFromIndex(key);
        }

        public void UpdateObject(int key, T value)
        {
            // The dictionary side also inserts when the key is missing. Only the index call
            // differs from AddOrUpdateObject.
            this[key] = value;
            if (_index && _indexInfos != null) UpdateIndex(key, value);
        }

        protected void AddToIndex(int key, T value)
        {
            // For example, with one info named "Owner" whose getter returns 7 for the entity,
            // adding key 5 calls _indicies["Owner"].Add(5, 7).
            foreach (var info in _indexInfos)
                _indicies[info.Name].Add(key, info.GetValue(value));
        }

        protected void AddOrUpdateToIndex(int key, T value)
        {
            foreach (var info in _indexInfos)
                _indicies[info.Name].AddOrUpdate(key, info.GetValue(value));
        }

        protected void UpdateIndex(int key, T value)
        {
            foreach (var info in _indexInfos)
                _indicies[info.Name].Update(key, info.GetValue(value));
        }

        protected void RemoveFromIndex(int key)
        {
            foreach (var info in _indexInfos)
                _indicies[info.Name].Remove(key);
        }

    }

}
