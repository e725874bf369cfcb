/*
 * Records where each inherited permission comes from, nested as resource ID, then verb, then the
 * ParentId of the source relation, then the relation itself, then a sorted set of root IDs.
 * AddPermission builds missing levels on the way down, RemovePermission prunes levels it empties
 * on the way back up, and the two query methods read only the first two levels.
 */
using System.Collections.Generic;
using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
    public class InheritedPermissionsMap : SortedDictionary<int, IDictionary<UserPermissions, IDictionary<int, IDictionary<Relation, ISet<int>>>>>
    {
        public bool AddPermission(VirtualPermission permission, Relation source, int rootId)
        {
            IDictionary<UserPermissions, IDictionary<int, IDictionary<Relation, ISet<int>>>> map;

            if (!TryGetValue(permission.ResourceId, out map))
            {
                map = new SortedDictionary<UserPermissions, IDictionary<int, IDictionary<Relation, ISet<int>>>>();
                Add(permission.ResourceId, map);
            }

            IDictionary<int, IDictionary<Relation, ISet<int>>> map1;
            
            if (!map.TryGetValue(permission.Verb, out map1))
            {
                map1 = new SortedDictionary<int, IDictionary<Relation, ISet<int>>>();
                map.Add(permission.Verb, map1);
            }

            IDictionary<Relation, ISet<int>> map2;

            if (!map1.TryGetValue(source.ParentId, out map2))
            {
                // Relations at this level are ordered and matched by RelationComparer.Default.
                map2 = new SortedDictionary<Relation, ISet<int>>(RelationComparer.Default);
                map1.Add(source.ParentId, map2);
            }

            ISet<int> map3;

            if (!map2.TryGetValue(source, out map3))
            {
                map3 = new SortedSet<int>();
                map2.Add(source, map3);
            }

            // True only when this root was not yet recorded for the relation; a repeated add
            // returns false and changes nothing.
            return map3.Add(rootId);
        }

        public bool RemovePermission(VirtualPermission permission, Relation source, int rootId)
        {
            IDictionary<UserPermissions, IDictionary<int, IDictionary<Relation, ISet<int>>>> map;

            if (!TryGetValue(permission.ResourceId, out map))
                return false;
            
            IDictionary<int, IDictionary<Relation, ISet<int>>> map1;
            
            if (!map.TryGetValue(permission.Verb, out map1))
                return false;
                      
            IDictionary<Relation, ISet<int>> map2;

            if (!map1.TryGetValue(source.ParentId, out map2))
                return false;

            ISet<int> map3;
            
            if (!map2.TryGetValue(source, out map3))
                return false;

            var result = map3.Remove(rootId);

            // The && chain stops at the first level that still has entries, so empty levels are
            // pruned from the bottom up. If root 5 was the only entry under its relation, the
            // relation, its parent-ID entry, the verb and finally the resource ID all disappear.
            if (result && map3.Count == 0 && map2.Remove(source) && map2.Count == 0 && map1.Remove(source.ParentId) && map1.Count == 0 && map.Remove(permission.Verb) && map.Count == 0)
                Remove(permission.ResourceId);
                       
            return result;
        }

        public IDictionary<int, IDictionary<Relation, ISet<int>>> GetRelations(VirtualPermission permission)
        {
            IDictionary<UserPermissions, IDictionary<int, IDictionary<Relation, ISet<int>>>> c;
            IDictionary<int, IDictionary<Relation, ISet<int>>> d;

            if (TryGetValue(permission.ResourceId, out c) && c.TryGetValue(permission.Verb, out d))
                return d;

            return null;
        }
        
        public bool ContainsPermission(VirtualPermission permission)
        {
            IDictionary<UserPermissions, IDictionary<int, IDictionary<Relation, ISet<int>>>> map;
            // While entries change only through these methods, a verb entry exists only if at
            // least one root is recorded beneath it, so the key check is enough.
            return TryGetValue(permission.ResourceId, out map) && map.ContainsKey(permission.Verb);
        }
    }
}
