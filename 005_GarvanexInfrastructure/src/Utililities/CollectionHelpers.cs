/*
 * Compares two versions of a list to find added, removed and updated items, merges such changes
 * into a third list, and generates names not yet in use. Every comparison rests on LINQ set
 * operators (Except, Intersect), so duplicates collapse and the output follows the order of the
 * first sequence. Some overloads use default equality. Others take a key comparer, which says
 * which items are the same entity, and an update comparer, which says whether two versions of an
 * entity have equal contents. Merge is built on the richest Compare overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Infrastructure.Utililities
{
    public static class CollectionHelpers
    {
        /// <summary>
        /// Appends an underscore and the index, so "item" with 2 gives "item_2".
        /// </summary>
        public class DefaultNameStrategy : IUniquenessStrategy<string>
        {
            #region IUniquenessStrategy<string> Members

            public string GetNextItem(string name, int index)
            {
                return name + "_" + index;
            }

            #endregion
        }

        public interface IUniquenessStrategy<T>
        {
            #region Abstract Members

            T GetNextItem(T name, int index);

            #endregion
        }

        #region Class Methods

        /// <summary>
        /// True when the lists hold the same distinct elements and none of the shared ones reports
        /// IsChanged.
        /// </summary>
        public static bool Compare<T>(IList<T> old, IList<T> @new) where T : IChangeable
        {
            IList<T> added;
            IList<T> removed;
            IList<T> updated;
            return Compare(old, @new, out added, out removed, out updated);
        }

        public static bool Compare<T>(IList<T> old, IList<T> @new, out IList<T> added, out IList<T> removed,
                                      out IList<T> updated)
            where T : IChangeable
        {
            Compare(old, @new, out added, out removed);
            // Intersect yields the instances from @new, so IsChanged is read on the new versions
            // of shared items.
            updated = @new.Intersect(old).Where(x => x.IsChanged).ToList();

            return (added.Count == 0 && removed.Count == 0 && updated.Count == 0);
        }

        /// <summary>
        /// Returns true when neither list has an element the other lacks. Counts and order are
        /// ignored, so {a,a,b} and {b,a} compare equal.
        /// </summary>
        public static bool Compare<T>(IList<T> old, IList<T> @new, out IList<T> added, out IList<T> removed)
        {
            added = @new.Except(old).ToList();
            removed = old.Except(@new).ToList();

            return (added.Count == 0 && removed.Count == 0);
        }

        public static bool ContainSameElements<T>(IList<T> old, IList<T> @new)
        {
            return (!@new.Except(old).Any() && !old.Except(@new).Any());
        }

        /// <summary>
        /// added and removed hold the items whose key, by the key comparer, is absent from the
        /// other list.
        /// </summary>
        public static bool Compare<T>(IList<T> old, IList<T> @new, IEqualityComparer<T> keyEqualityComparer,
                                      out IList<T> added, out IList<T> removed)
        {
            added = @new.Except(old, keyEqualityComparer).ToList();
            removed = old.Except(@new, keyEqualityComparer).ToList();
            return (added.Count == 0 && removed.Count == 0);
        }

        public static bool Compare<T>(IList<T> old, IList<T> @new, IEqualityComparer<T> keyEqualityComparer,
                                      IEqualityComparer<T> updateEqualityComparer, out IList<T> added,
                                      out IList<T> removed, out IList<T> updated, out IList<T> original)
        {
            Compare(old, @new, keyEqualityComparer, out added, out removed);

            // Items of @new whose key exists in old but whose contents have no update-equal match
            // in old.
            updated =
                @new.Intersect(old, keyEqualityComparer).Except(old, updateEqualityComparer).ToList();

            // original holds the untouched old items: those whose key is neither updated nor
            // removed.
            original =
                old.Except(updated, keyEqualityComparer).Except(removed, keyEqualityComparer).ToList();

            return (added.Count == 0 && removed.Count == 0 && updated.Count == 0);
        }

        public static void Merge<T>(IList<T> current, IList<T> old, IList<T> @new,
                                    IEqualityComparer<T> keyEqualityComparer, IEqualityComparer<T> updateEqualityComparer,
                                    out IList<T> mergedCurrent, out IList<T> mergedOld)
            where T : IChangeable
        {
            IList<T> added;
            IList<T> removed;
            IList<T> updated;
            IList<T> original;
            Compare(old, current, keyEqualityComparer, updateEqualityComparer, out added, out removed, out updated,
                    out original);

            var mergedCurrentLocal = new List<T>();
            // Keeps the @new items that current neither removed nor updated, then appends the
            // updated and added versions after them.
            mergedCurrentLocal.AddRange(@new.Except(removed, keyEqualityComparer).Except(updated, keyEqualityComparer));
            mergedCurrentLocal.AddRange(updated);
            mergedCurrentLocal.AddRange(added);

            mergedCurrent = mergedCurrentLocal;

            var mergedOldLocal = new List<T>();
            // mergedOld is @new with the items that current left untouched taken from old.
            mergedOldLocal.AddRange(@new.Except(original, keyEqualityComparer));
            mergedOldLocal.AddRange(original);

            mergedOld = mergedOldLocal;
        }

        /// <summary>
        /// Returns true with nextItem = name when name is free or items is null. Otherwise it tries
        /// indexes 1, 2, 3 and so on until the strategy yields an unused item, returns false and
        /// puts that item in nextItem. For example, {"a","a_1"} with "a" gives "a_2". The loop ends
        /// only when such an item turns up.
        /// </summary>
        public static bool CheckUniqueness<T>(ICollection<T> items, T name, IUniquenessStrategy<T> uniquenessStrategy,
                                              out T nextItem)
        {
            nextItem = name;
            if (items == null || !items.Contains(nextItem))
                return true;

            var i = 0;

            while (items.Contains(nextItem = uniquenessStrategy.GetNextItem(name, ++i)))
                ;

            return false;
        }

        public static int IndexOfFirst<T>(this IEnumerable<T> enumerable, Func<T, bool> criteria)
        {
            // A sequence that is not a list is buffered once with ToList so it can be indexed. -1
            // means no element matched.
            IList<T> list = enumerable as IList<T> ?? enumerable.ToList();
            for (int i = 0; i < list.Count; ++i)
                if (criteria(list[i]))
                    return i;
            return -1;
        }

        public static int IndexOfLast<T>(this IEnumerable<T> enumerable, Func<T, bool> criteria)
        {
            // Uses the same buffering but scans from the end, so the index returned is that of the
            // last match.
            IList<T> list = enumerable as IList<T> ?? enumerable.ToList();
            for (int i = list.Count - 1; i >= 0; --i)
                if (criteria(list[i]))
                    return i;
            return -1;
        }

        #endregion
    }
}
