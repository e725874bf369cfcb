/*
 * Adds every element of a sequence to a collection in enumeration order; both arguments are
 * checked for null before anything is added.
 */
using System;
using System.Collections.Generic;

namespace CSM.Common.Extensions
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> target, IEnumerable<T> source)
        {
            if (target == null)
                throw new ArgumentNullException("target");
            if (source == null)
                throw new ArgumentNullException("source");

            foreach (var element in source)
                target.Add(element);
        }
    }
}
