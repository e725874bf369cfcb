using System;
using System.Collections;
using System.Collections.Generic;
using CentralServer;

namespace Garvanex.Data
{
    /// <summary>
    /// Compares <see cref="IResource"/> objects by their <see cref="ICSObject.Id"/> property.
    /// </summary>
    public class ResourceComparer : IComparer<IResource>, IComparer
    {
        private static ResourceComparer _default;

        public static ResourceComparer Default
        {
            // Lazy creation is not locked; concurrent first reads may create separate instances.
            get { return _default ?? (_default = new ResourceComparer()); }
        }
        /// <summary>
        /// A null value is always less than a non-null value. A null object reference
        /// is equivalent to a null Resource.
        /// </summary>
        public int Compare(IResource x, IResource y)
        {
            if (ReferenceEquals(x, null) && ReferenceEquals(y, null)) return 0;
            if (ReferenceEquals(x, null)) return -1;
            if (ReferenceEquals(y, null)) return 1;
            return x.Id.CompareTo(y.Id);
        }

        /// <summary>
        /// Treats objects as type <see cref="IResource"/>.
        /// </summary>
        public int Compare(object x, object y)
        {
            // A hard cast, so a non-IResource argument throws InvalidCastException, unlike
            // RelationComparer, which treats it as null.
            return Compare((IResource)x, (IResource)y);
        }
    }
}
