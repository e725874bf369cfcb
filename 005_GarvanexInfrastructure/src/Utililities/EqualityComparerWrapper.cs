/*
 * Exposes a generic IEqualityComparer<T> through the non-generic IEqualityComparer interface.
 */
using System.Collections;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    public class EqualityComparerWrapper<T> : IEqualityComparer
    {
        private readonly IEqualityComparer<T> _comparer;

        public EqualityComparerWrapper(IEqualityComparer<T> comparer)
        {
            _comparer = comparer;
        }

        bool IEqualityComparer.Equals(object x, object y)
        {
            // The casts throw InvalidCastException for arguments that are not T. Both members are
            // explicit, so they are reachable only through the interface.
            return _comparer.Equals((T)x, (T)y);
        }

        int IEqualityComparer.GetHashCode(object obj)
        {
            return _comparer.GetHashCode((T) obj);
        }
    }
}
