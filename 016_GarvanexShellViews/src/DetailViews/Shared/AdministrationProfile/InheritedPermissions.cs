/*
 * A sorted three-level index of how each permission is reached: permission, then parent id, then
 * relation, and at the bottom a set of root ids. AddPermission creates missing levels as needed,
 * and RemovePermission prunes each level once it becomes empty, so a permission with no entries
 * left is dropped entirely. GetRelations exposes the inner map for a single permission. Keys are
 * ordered by EnumComparer and RelationComparer.
 */
using System;
using System.Collections.Generic;
using Garvanex.Data;
using Garvanex.Infrastructure.Utililities;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile
{
    /// <summary>
    /// Key1:     Permission
    /// Key2:     Parent Id
    /// Key3:     Relation
    /// Value:    Root Id
    /// </summary>
    public class InheritedPermissions : SortedDictionary<Enum, IDictionary<int, IDictionary<Relation, ISet<int>>>>
    {
        public InheritedPermissions() : base(EnumComparer.Default)
        {
        }

        /// <summary>
        /// Returns false when this root id is already recorded under the same permission, parent
        /// and relation, so duplicates leave the index unchanged.
        /// </summary>
        public bool AddPermission(Enum permission, Relation source, int rootId)
        {
            IDictionary<int, IDictionary<Relation, ISet<int>>> permissionValue;
            if (!TryGetValue(permission, out permissionValue))
            {
                permissionValue = new SortedDictionary<int, IDictionary<Relation, ISet<int>>>();
                Add(permission, permissionValue);
            }

            IDictionary<Relation, ISet<int>> parentValue;
            // The second level is keyed by the relation's ParentId; the relation itself is the key
            // of the third level.
            if (!permissionValue.TryGetValue(source.ParentId, out parentValue))
            {
                parentValue = new SortedDictionary<Relation, ISet<int>>(RelationComparer.Default);
                permissionValue.Add(source.ParentId, parentValue);
            }

            ISet<int> relationValue;
            if (!parentValue.TryGetValue(source, out relationValue))
            {
                relationValue = new SortedSet<int>();
                parentValue.Add(source, relationValue);
            }

            return relationValue.Add(rootId);
        }

        /// <summary>
        /// Returns false when any level is missing or the root id is not present.
        /// </summary>
        public bool RemovePermission(Enum permission, Relation source, int rootId)
        {
            IDictionary<int, IDictionary<Relation, ISet<int>>> permissionValue;
            if (!TryGetValue(permission, out permissionValue))
                return false;

            IDictionary<Relation, ISet<int>> parentValue;
            if (!permissionValue.TryGetValue(source.ParentId, out parentValue))
                return false;

            ISet<int> relationValue;
            if (!parentValue.TryGetValue(source, out relationValue))
                return false;

            var removed = relationValue.Remove(rootId);

            // The && chain stops at the first level that still has entries. Example: removing the
            // last root of the only relation under the only parent removes that relation, then
            // that parent, then the permission itself; if another relation remains under the same
            // parent, removal stops after the relation.
            if (removed && relationValue.Count == 0 && parentValue.Remove(source) && parentValue.Count == 0 &&
                permissionValue.Remove(source.ParentId) && permissionValue.Count == 0)
            {
                this.Remove(permission);
            }

            return removed;
        }

        /// <summary>
        /// Returns the stored inner dictionary, so changes made through it alter this index;
        /// returns null when the permission has no entries.
        /// </summary>
        public IDictionary<int, IDictionary<Relation, ISet<int>>> GetRelations(Enum permission)
        {
            IDictionary<int, IDictionary<Relation, ISet<int>>> permissionValue;
            return TryGetValue(permission, out permissionValue) ? permissionValue : null;
        }
    }
}
