using System;
using System.Collections;
using System.Collections.Generic;
using Garvanex.Infrastructure.Utililities;
using CentralServer;

namespace Garvanex.Data
{
    /// <summary>
    /// Orders relations by parent id, then by child id; equality and hashing use the same two ids,
    /// so sorting and hashing agree.
    /// </summary>
    public class RelationComparer : IComparer<Relation>, IComparer, IEqualityComparer<Relation>
    {
        private static RelationComparer _default;

        public static RelationComparer Default
        {
            // Lazy creation is not locked, so concurrent first reads may create separate
            // instances; they behave the same.
            get { return _default ?? (_default = new RelationComparer()); }
        }

        #region IComparer implementation.

        /// <summary>
        /// Calls <see cref="Compare(Relation,Relation)"/> applying cast <see cref="Relation"/> reference.
        /// </summary>
        public int Compare(object x, object y)
        {
            // An object that is not a Relation becomes null here and sorts as null instead of
            // throwing.
            return Compare(x as Relation, y as Relation);
        }

        /// <summary>
        /// Two <see cref="Relation"/> are equal if their parent and child ids are equal.
        /// A null value is always less than a non-null value. A null object reference
        /// is equivalent to a null Resource.
        /// </summary>
        public int Compare(Relation x, Relation y)
        {
            if (ReferenceEquals(x, null) && ReferenceEquals(y, null)) return 0;
            if (ReferenceEquals(x, null)) return -1;
            if (ReferenceEquals(y, null)) return 1;
            // Example: (1,5) sorts before (2,0), and (2,0) before (2,3).
            int difference = x.ParentId.CompareTo(y.ParentId);
            if (difference != 0) return difference;
            return x.ChildId.CompareTo(y.ChildId);
        }

        #endregion

        #region IEqualityComparer<Relation> implementation

        /// <summary>
        /// Two <see cref="Relation"/> are equal if their parent and child ids are equal.
        /// A null value is always less than a non-null value. A null object reference
        /// is equivalent to a null Resource.
        /// </summary>
        public bool Equals(Relation x, Relation y)
        {
            if (ReferenceEquals(x, null)) return ReferenceEquals(y, null);
            if (ReferenceEquals(y, null)) return false;
            return x.ParentId == y.ParentId &&
                   x.ChildId == y.ChildId;
        }

        /// <summary>
        /// Combines the hash of the parent and child ids.
        /// </summary>
        public int GetHashCode(Relation obj)
        {
            // A null relation hashes like one with both ids 0, which is consistent because Equals
            // never matches null with a non-null relation.
            if (ReferenceEquals(obj, null)) return HashHelper.GetHashCode(0, 0);
            return HashHelper.GetHashCode(obj.ParentId, obj.ChildId);
        }

        #endregion
    }
}
