/*
 * Lazy sequence helpers: keeping the first element per key, rotating a sequence, joining elements
 * into text, and appending extra elements or sequences.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CSM.Common.Extensions
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(
            this IEnumerable<TSource> source, System.Func<TSource, TKey> keySelector)
        {
            var known = new HashSet<TKey>();
            foreach (var element in source)
            {
                if (known.Add(keySelector(element)))
                    yield return element;
            }
        }

        /// <summary>
        /// Rotates the sequence: [a, b, c, d] with 2 gives c, d, a, b. The source is enumerated
        /// twice; a negative or too large startIndex leaves the order as it was.
        /// </summary>
        public static IEnumerable<T> Circle<T>(this IEnumerable<T> list, int startIndex)
        {
            return list.Skip(startIndex).Concat(list.Take(startIndex));
        }

        public static string ElementsToString(this IEnumerable enumerable, string separator = ", ")
        {
            if (enumerable == null)
                return "null";

            var sb = new StringBuilder();
            foreach (var element in enumerable)
                sb.AppendFormat("{0}{1}", element, separator);

            // Each element was followed by the separator, so the last one is trimmed: [1, 2]
            // builds "1, 2, " and returns "1, 2".
            if (sb.Length > 0 && separator.Length > 0)
                sb.Remove(sb.Length - separator.Length, separator.Length);
            return sb.ToString();
        }

        // http://stackoverflow.com/a/3689937
        public static IEnumerable<TValue> Supplement<TValue>(this IEnumerable<TValue> collection, params object[] additionalElements)
        {
            foreach (var item in collection)
                yield return item;

            // Extras are TValue items or IEnumerable<TValue> to flatten; anything else, null
            // included, throws, but only when enumeration reaches it, after earlier items were
            // yielded.
            foreach (var item in additionalElements)
            {
                if (item is TValue)
                    yield return (TValue)item;
                else
                {
                    var collectionItem = item as IEnumerable<TValue>;
                    if (collectionItem != null)
                        foreach (var moreItem in collectionItem)
                            yield return moreItem;
                    else
                        throw new System.InvalidOperationException();
                }
            }
        }
    }
}
