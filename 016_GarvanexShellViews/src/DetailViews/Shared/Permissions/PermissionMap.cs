/*
 * Groups VirtualPermission values into sorted sets, keyed by an integer that the keyGetter
 * supplied at construction derives from each permission. AddPermission creates a key's set on
 * first use. RemovePermission drops a set once it is empty, so sets emptied this way never linger.
 * Because keys and sets are both kept sorted, two maps filled with the same permissions in any
 * order enumerate identically, and SequenceEqual compares them on that basis.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
    public class PermissionMap : SortedDictionary<int, ISet<VirtualPermission>>, IPermissionMap
    {
        private readonly Func<VirtualPermission, int> _keyGetter; 

        public PermissionMap(Func<VirtualPermission, int> keyGetter)
        {
            _keyGetter = keyGetter;
        }

        public bool AddPermission(VirtualPermission permission)
        {
            ISet<VirtualPermission> set;
            int key = _keyGetter(permission);
            if (!TryGetValue(key, out set))
            {
                // Each set orders its members by VirtualPermissionComparer, so insertion order
                // never affects enumeration.
                set = new SortedSet<VirtualPermission>(VirtualPermissionComparer.Default);
                Add(key, set);
            }
            // Returns false when an equal permission, by that comparer, is already present.
            return set.Add(permission);
        }

        public bool RemovePermission(VirtualPermission permission)
        {
            ISet<VirtualPermission> set;
            int key = _keyGetter(permission);
            if (!TryGetValue(key, out set))
            {
                return false;
            }
            bool removeResult = set.Remove(permission);
            // Removing the emptied set means ContainsKey stays true only while the key still holds
            // a permission.
            if (set.Count == 0)
            {
                Remove(key);
            }
            return removeResult;
        }

        public bool ContainsPermission(VirtualPermission permission)
        {
            ISet<VirtualPermission> set;
            int key = _keyGetter(permission);
            return TryGetValue(key, out set) && set.Contains(permission);
        }

        public bool SequenceEqual(IPermissionMap map2)
        {
            // Has two arguments, so it resolves to the LINQ extension and compares entries
            // pairwise in key order using PermissionMapEqualityComparer.
            return this.SequenceEqual(map2, PermissionMapEqualityComparer.Default);
        }
    }
}
