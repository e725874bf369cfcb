/*
 * Groups entity maps by the entity type they hold, ordered by TypeComparer.Default, and gives
 * typed and untyped access to items. It locks the individual map around each item read or write.
 */
using System;
using System.Collections.Generic;
using CentralServer;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Data
{
    public class EntitySet : SortedDictionary<Type, IEntityMap>
    {
        public EntitySet()
            : base(TypeComparer.Default)
        {
        }
 

        public EntityMap<T> GetEntityMap<T>() where T : ICSObject
        {
            // Throws if no map is registered for T or if the registered map is not an
            // EntityMap<T>.
            return (EntityMap<T>)this[typeof(T)];
        }

        public bool TryGetItem(Type type, object id, out object item)
        {
            IEntityMap entityMap;
            if(!TryGetValue(type, out entityMap))
            {
                item = null;
                return false;
            }
            lock (entityMap)
            {
                return entityMap.TryGetValue(id, out item);
            }
        }

        public void AddOrUpdateItem(ICSObject item)
        {
            IEntityMap entityMap;
            // Looks up the map by the item's runtime type, so a subclass item needs its own
            // registered map. A missing map throws rather than being created.
            if (!TryGetValue(item.GetType(), out entityMap))
            {
                throw new InvalidOperationException();
            }
            lock (entityMap)
            {
                entityMap.AddOrUpdateObject(item.Id, item);
            }
        }
    }
}
