using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CentralServer;

namespace Garvanex.Data
{
    /// <summary>
    /// Gets data from CentralServer, performs basic processing of this data: caches data, runs the readings in parallel.
    /// </summary>
    public class DataReader
    {
        #region Fields

        private readonly object _syncLock = new object();

        private readonly EntitySet _cache;

        /// <summary>
        /// Holds at most one running read per object type so that concurrent Refresh calls for the
        /// same type wait on the same task instead of sending a duplicate request.
        /// </summary>
        private readonly Dictionary<CSObjectTypes, Task<bool>> _tasks = new Dictionary<CSObjectTypes, Task<bool>>();

        #endregion

        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public DataReader()
        {
            _cache = ServerDataExtensions.CreateEntitySet();
            _cache.Initialize();
        }

        /// <summary>
        /// Gets or sets organization id.
        /// </summary>
        public int OrganizationId { get; set; }

        /// <summary>
        /// Gets or sets ther DataManager object.
        /// All requests will be executed through the DM.
        /// </summary>
        public DataManager DataManager { get; set; }

        /// <summary>
        /// Gets whether the DataReader was initialized.
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Returns cached value.
        /// </summary>
        /// <typeparam name="T">Type of the object.</typeparam>
        /// <param name="id">Id of the object.</param>
        /// <returns>Cached CS object..</returns>
        public T GetCachedItem<T>(int id) where T : ICSObject
        {
            var collection = _cache.GetEntityMap<T>();
            T value;
            // Each entity map is used as its own lock, and every reader and writer in this class
            // locks the same map, so a lookup never sees a half-applied update.
            lock (collection)
            {
                if (!collection.TryGetValue(id, out value))
                    return default(T);
                return value;
            }
        }

        /// <summary>
        /// Gets the cache object.
        /// </summary>
        public EntitySet Cache
        {
            get { return _cache; }
        }

        /// <summary>
        /// Gets the copy of the cache.
        /// </summary>
        /// <returns>Copy of the cache.</returns>
        public EntitySet CopyCache()
        {
            lock (_syncLock)
            {
                var result = new EntitySet();
                foreach (var type in _cache.Keys)
                {
                    // _syncLock is always taken before a map lock here and in CopyFromCache;
                    // keeping that order avoids deadlock with code that takes both.
                    lock (_cache[type])
                    {
                        result.Add(type, _cache[type].Copy());
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Gets all cached values.
        /// </summary>
        public EntityMap<T> GetCachedData<T>() where T : ICSObject
        {
            var collection = (EntityMap<T>)_cache[typeof(T)];
            lock (collection)
            {
                return collection.Copy();
            }
        }

        /// <summary>
        /// Gets the cached collection itself, without copying it.
        /// </summary>
        public EntityMap<T> GetCachedDataDirect<T>() where T : ICSObject
        {
            // The returned map is shared with the reader tasks; callers must lock it themselves
            // while enumerating it.
            return (EntityMap<T>)_cache[typeof(T)];
        }

        /// <summary>
        /// Updates information from CS and returns collection of objects.
        /// </summary>
        /// <typeparam name="T">Type of the objects.</typeparam>
        /// <returns>Collection of objects.</returns>
        public EntityMap<T> GetData<T>() where T : ICSObject
        {
            var data = GetData(new List<CSObjectTypes>
                {
                    ServerDataExtensions.GetCsObjectType<T>()
                });
            return data == null ? null : data.GetEntityMap<T>();
        }

        /// <summary>
        /// Updates information from CS.
        /// </summary>
        /// <returns>True if operation was successful; otherwise, false.</returns>
        public bool Refresh<T>() where T : ICSObject
        {
            var data = Refresh(new List<CSObjectTypes> { ServerDataExtensions.GetCsObjectType<T>() });
            return data;
        }

        /// <summary>
        /// Updates information from CS.
        /// </summary>
        /// <param name="csObjectTypes">Types of the objects.</param>
        /// <returns>Collection of objects.</returns>
        public EntitySet GetData(IList<CSObjectTypes> csObjectTypes)
        {
            // Returns null when any read was cancelled, so callers cannot tell a cancel from an
            // empty set without checking for null.
            if (!Refresh(csObjectTypes))
                return null;

            lock (_syncLock)
            {
                return CopyFromCache(csObjectTypes);
            }
        }

        /// <summary>
        /// Updates cached values.
        /// </summary>
        /// <param name="csObjectTypes">Types of the objects.</param>
        /// <returns>True if operation was successful; otherwise, false.</returns>
        public bool Refresh(IList<CSObjectTypes> csObjectTypes)
        {
            var tasks = new List<Task<bool>>();
            lock (_syncLock)
            {
                // Start reading of objects.
                foreach (var csType in csObjectTypes)
                {
                    // A read still running is joined. A finished one may still be listed, since its
                    // removal runs after waiters wake, and joining it would return the old data.
                    Task<bool> running;
                    if (_tasks.TryGetValue(csType, out running) && !running.IsCompleted)
                        tasks.Add(running);
                    else
                    {
                        var type = csType;
                        // The loop variable is copied to a local so that each lambda captures its
                        // own type rather than the shared iteration variable.
                        var task = Task<bool>.Factory.StartNew(() => ReadDataInParallel(type));
                        _tasks[csType] = task;
                        task.ContinueWith(x => RemoveTask(type), TaskContinuationOptions.ExecuteSynchronously);
                        tasks.Add(task);
                    }
                }
            }

            try
            {
                Task.WaitAll(tasks.Cast<Task>().ToArray());
            }
            catch (AggregateException ex)
            {
                // Flattening turns nested AggregateExceptions into one level, which makes the
                // wrapped GarvanexException easier to reach for the caller.
                throw ex.Flatten();
            }

            // Check result.
            if (csObjectTypes.Count == 1)
                return tasks.All(x => x.Result);

            lock (_syncLock)
            {
                // This runs under _syncLock, so no new refresh can start until the combined
                // request to CS returns.
                return RefreshDataInOneQuery(csObjectTypes);
            }
        }

        private bool ReadDataInParallel(CSObjectTypes csObjectType)
        {
            lock (_cache[csObjectType.GetObjectType()])
            {
                var request = new ObjectRequest();
                // The cached version is sent so that CS can return only changes since that
                // version; the map lock is held for the whole round trip so two reads cannot apply
                // the same delta twice.
                request.Add(csObjectType, _cache[csObjectType.GetObjectType()].Version); 
                request.OrganizationId = OrganizationId;
                var result = DataManager.GetObjects(request);
                // A null result means the request was cancelled; the cache is left unchanged.
                if (result == null)
                    return false;
                _cache[csObjectType.GetObjectType()].Update(csObjectType, result);
                return true;    
            }
        }

        private void RemoveTask(CSObjectTypes csObjectType)
        {
            lock (_syncLock)
            {
                _tasks.Remove(csObjectType);
            }
        }

        private bool RefreshDataInOneQuery(IList<CSObjectTypes> csObjectTypes)
        {
            var request = new ObjectRequest { OrganizationId = OrganizationId};
            
            foreach (var type in csObjectTypes)
                request.Add(type, _cache[type.GetObjectType()].Version);

            var objectResult = DataManager.GetObjects(request);
            if (objectResult == null)
                return false;

            foreach (var type in csObjectTypes)
            {
                lock (_cache[type.GetObjectType()])
                {
                    _cache[type.GetObjectType()].Update(type, objectResult);
                }
            }
            return true;
        }

        /// <summary>
        /// Gets all objects of the specified types from cache.
        /// </summary>
        /// <param name="csObjectTypes">Types of the objects.</param>
        /// <returns>Copied objects.</returns>
        public EntitySet CopyFromCache(IEnumerable<CSObjectTypes> csObjectTypes)
        {
            lock (_syncLock)
            {
                var entitySet = new EntitySet();
                foreach (var type in csObjectTypes.Select(x => x.GetObjectType()).ToList())
                {
                    lock (_cache[type])
                    {
                        entitySet.Add(type, _cache[type].Copy());
                    }
                }
                return entitySet;    
            }
        }

         /// <summary>
        /// Reads device models from CS and updates the cached values.
        /// </summary>
        public void ReadDeviceModels()
        {
            // Do returns null for a cancelled request, so Select throws ArgumentNullException in
            // that case.
            var deviceModels = DataManager.Do(x => x.GetDeviceModels()).Select(x => new DeviceModelWrapper(x));
            var device = _cache.GetEntityMap<DeviceModelWrapper>();
            lock (device)
            {
                device.Update(deviceModels, null, 0);
            }
        }
        /// <summary>
        /// Initialize this object.
        /// </summary>
        public void Initialize()
        {
            ReadDeviceModels();
            // The flag is set only after the device models have loaded; an exception from the read
            // leaves it false.
            IsInitialized = true;
        }
    }
}
