/*
 * Builds an IEqualityComparer<T> from two delegates, such as the key and update comparers
 * CollectionHelpers takes.
 */
using System;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{

    public class DelegateEqualityComparer<T> : IEqualityComparer<T>
    {
        #region Fields

        private readonly Func<T, T, bool> _comparatorFunc;
        private readonly Func<T, int> _hashFunc;

        #endregion

        #region Class Methods

        /// <summary>
        /// hashFunc must give equal hashes for any pair that comparatorFunc calls equal, since
        /// hash-based operations such as LINQ's Except compare only items whose hashes match.
        /// </summary>
        public DelegateEqualityComparer(Func<T, T, bool> comparatorFunc, Func<T, int> hashFunc)
        {
            _comparatorFunc = comparatorFunc;
            _hashFunc = hashFunc;
        }

        public bool Equals(T x, T y)
        {
            return _comparatorFunc(x, y);
        }

        public int GetHashCode(T obj)
        {
            return _hashFunc(obj);
        }

        #endregion
    }
}
