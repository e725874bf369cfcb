using System;
using System.Collections;
using System.Collections.Generic;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
    /// <summary>
    /// Ordered pair of ints that compares by Item1 first and then by Item2.
    /// </summary>
    public class PermissionKey : Tuple<int, int>, IComparable<PermissionKey>, IEquatable<PermissionKey>
    {
        public PermissionKey(int item1, int item2) : base(item1, item2)
        {
            
        }

        public int CompareTo(PermissionKey other)
        {
            int key = Item1.CompareTo(other.Item1);
            return key != 0 ? key : Item2.CompareTo(other.Item2);
        }

        public bool Equals(PermissionKey other)
        {
            // Null is never equal; CompareTo, in contrast, throws on a null argument.
            if (other == null)
            {
                return false;
            }

            int key = Item1;
            if (key.Equals(other.Item1))
            {
                return Item2.Equals(other.Item2);
            }
            return false;

        }
    }

    /// <summary>
    /// Orders by ResourceId, then RecipientId, then Verb. Equality and hashing use the same three
    /// fields, so sorted and hashed collections agree.
    /// </summary>
    public class VirtualPermissionComparer : IComparer<VirtualPermission>, IComparer, IEqualityComparer<VirtualPermission>
    {
        private static VirtualPermissionComparer _comparer;

        /// <summary>
        /// Gets the default comparer for <see cref="VirtualPermission"/>.
        /// </summary>
        /// <value>
        /// The default comparer for <see cref="VirtualPermission"/>.
        /// </value>
        public static VirtualPermissionComparer Default
        {
            // Lazy creation is not locked, so concurrent first calls may create separate but
            // equivalent instances.
            get { return _comparer ?? (_comparer = new VirtualPermissionComparer()); }
        }

        /// <summary>
        /// Compares the specified x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        public int Compare(object x, object y)
        {
            // Objects that are not VirtualPermission become null and sort first.
            return Compare(x as VirtualPermission, y as VirtualPermission);
        }

        /// <summary>
        /// Compares the specified x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        public int Compare(VirtualPermission x, VirtualPermission y)
        {
            if (x == null && y == null)
            {
                return 0;
            }

            // A null value sorts before any non-null value.
            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            int key = x.ResourceId.CompareTo(y.ResourceId);
            if (key != 0)
            {
                return key;
            }

            key = x.RecipientId.CompareTo(y.RecipientId);
            return key == 0 ? x.Verb.CompareTo(y.Verb) : key;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        public bool Equals(VirtualPermission x, VirtualPermission y)
        {
            if (x == null)
            {
                return y == null;
            }

            
            return y != null 
                && x.ResourceId == y.ResourceId 
                && x.RecipientId == y.RecipientId 
                && x.Verb == y.Verb;
        }

        /// <summary>
        /// Gets the hash code for the specified target.
        /// </summary>
        /// <param name="obj">The target.</param>
        public int GetHashCode(VirtualPermission obj)
        {
            return HashHelper.GetHashCode(obj.ResourceId, obj.RecipientId, obj.Verb);
        }
    }
}
