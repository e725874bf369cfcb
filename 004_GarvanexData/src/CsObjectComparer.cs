/*
 * Orders and compares ICSObject values by identity for sorted collections and hashed lookups. The
 * non-generic comparer uses object type and then id, treats a null as an object of the default
 * type with id 0, and offers one shared Default instance; the generic comparer looks at the id
 * only and treats null as id 0.
 */
using System.Collections;
using System.Collections.Generic;
using CentralServer;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Data
{
    public class CSObjectComparer : IComparer<ICSObject>, IComparer, IEqualityComparer<ICSObject>, IEqualityComparer
    {
        private static CSObjectComparer _default;

        public static CSObjectComparer Default
        {
            // Created on the first read and reused by every later read.
            get { return _default ?? (_default = new CSObjectComparer()); }  
        }

        public int Compare(object x, object y)
        {
            return Compare(x as ICSObject, y as ICSObject);
        }

        public int Compare(ICSObject x, ICSObject y)
        {
            if (x != null)
            {
                if (y != null)
                {
                    var result = x.ObjectType.CompareTo(y.ObjectType);
                    return result != 0 ? result : x.Id.CompareTo(y.Id);
                }
                else
                {
                    // A null y is compared as if it had the default object type and id 0; for
                    // example, an x of the default type with Id 5 returns a positive result.
                    var result = x.ObjectType.CompareTo(default(CSObjectTypes));
                    return result != 0 ? result : x.Id.CompareTo(0);
                }
            }
            if (y != null)
            {
                const int zero = 0;
                var result = zero.CompareTo((int) y.ObjectType);
                return result != 0 ? result : 0.CompareTo(y.Id);
            }
            return 0;
        }

        public bool Equals(ICSObject x, ICSObject y)
        {
            if (x == null)
                return y == null;

            return y != null && x.ObjectType == y.ObjectType && x.Id == y.Id;
        }

        public int GetHashCode(ICSObject obj)
        {
            return HashHelper.GetHashCode(obj.ObjectType, obj.Id);
        }

        /// <summary>
        /// Unlike Compare(object, object), which turns arguments that are not ICSObject into null
        /// with as, this cast throws InvalidCastException for them.
        /// </summary>
        bool IEqualityComparer.Equals(object x, object y)
        {
            return Equals((ICSObject) x, (ICSObject) y);
        }

        public int GetHashCode(object obj)
        {
            return GetHashCode((ICSObject) obj);
        }
    }

    /// <summary>
    /// Ignores ObjectType, so objects of different types with the same Id compare and test as
    /// equal.
    /// </summary>
    public class CSObjectComparer<T> : IComparer<T>, IComparer, IEqualityComparer<T> where T : ICSObject
    {
        public int Compare(T x, T y)
        {
            if (x != null)
            {
                return y != null ? x.Id.CompareTo(y.Id) : x.Id.CompareTo(0);
            }
            return y != null ? 0.CompareTo(y.Id) : 0;
        }

        public int Compare(object x, object y)
        {
            return Compare((x is T ? (T) x : default(T)),
                           (y is T ? (T) y : default(T)));
        }

        public bool Equals(T x, T y)
        {
            if (x == null)
                return y == null;
            return y != null && x.Id == y.Id;
        }

        public int GetHashCode(T obj)
        {
            return obj != null ? obj.Id.GetHashCode() : 0.GetHashCode();
        }
    }
}
