using System;
using System.Collections;
using System.Collections.Generic;
using CentralServer;

namespace Garvanex.Data
{
    /// <summary>
    /// Compares two <see cref="IResource"/> objects using their <see cref="ICSObject.Id"/> property. Used by underlying
    /// <see cref="Dictionary{TKey,TValue}"/>.
    /// </summary>
    public class ResourceEqualityComparer : IEqualityComparer<IResource>, IEqualityComparer
    {
        private static ResourceEqualityComparer _default;

        public static ResourceEqualityComparer Default
        {
            // Lazy creation is not locked; concurrent first reads may create separate instances.
            get { return _default ?? (_default = new ResourceEqualityComparer()); }
        }

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        public bool Equals(IResource x, IResource y)
        {
            if (ReferenceEquals(x, null) && ReferenceEquals(y, null)) return true;
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null)) return false;
            return x.Id == y.Id;
        }

        /// <summary>
        /// Returns a hash code by calling <see cref="ICSObject.Id"/>.GetHashCode().
        /// </summary>
        public int GetHashCode(IResource obj)
        {
                // A null argument throws here even though Equals accepts nulls.
                return obj.Id.GetHashCode();
        }

        bool IEqualityComparer.Equals(object x, object y)
        {
            // Casts throw InvalidCastException for objects that are not IResource.
            return Equals((IResource)x, (IResource)y);
        }

        public int GetHashCode(object obj)
        {
            return GetHashCode((IResource)obj);
        }
    }
}
