using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Utililities;
using CentralServer;

namespace Garvanex.Data
{
    /// <summary>
    /// This class manages a collection of <see cref="Data.EntitySets"/> and an <see cref="IUniquenessStrategy{T}"/>
    /// used when adding new objects to indices of the sets. Objects with key values (indices) are required to make it easier
    /// for the user to identity the objects. This class generate such values.
    /// </summary>
    public class ResourceUniqueStringsManager
    {
        /// <summary>
        /// Gets or sets the method used to count keys in <see cref="Data.EntitySets"/>.
        /// </summary>
        public Garvanex.Infrastructure.Utililities.CollectionHelpers.IUniquenessStrategy<string> ResourceTitleUniquenssStrategy { get; set; }

        /// <summary>
        /// Count the number times a <paramref name="value"/> for one <see cref="IIndex"/> is stored in all
        /// the objects in <see cref="Data.EntitySets"/> for matching <see cref="ICSObject"/> type and
        /// index <paramref name="name"/>.
        /// </summary>
        public int ValueCount<T>(IEnumerable<EntitySet> entitySets, string name, object value)
            where T : ICSObject
        {
            // Sums the counts over every set whose map of type T has an index with this name; sets
            // without that index add nothing.
            IList<IIndex> indices = GetIndices<T>(entitySets, name);
            return ValueCount(indices, value);
        }

        /// <summary>
        /// Ensures that the <paramref name="value"/> is unique for the index within the <paramref name="entitySets"/>.
        /// The method tries to use <paramref name="value"/> as a key for the index.
        /// <para/>
        /// If the key isn't unique, the <paramref name="uniquenessStrategy"/> is asked for candidates with an integer
        /// counting up from 1 until an unused key is found. Say the <paramref name="value"/> of <c>"bussy"</c> is
        /// specified and there are three existing objects with the key values <c>"bussy"</c> (x2) and <c>"bussy1"</c>.
        /// Then a key value of <c>"bussy2"</c> will be returned.
        /// </summary>
        public TValue GetUniqueValue<T, TValue>(IEnumerable<EntitySet> entitySets, string name, TValue value, Garvanex.Infrastructure.Utililities.CollectionHelpers.IUniquenessStrategy<TValue> uniquenessStrategy) where T : ICSObject
        {
            IList<IIndex> indices = GetIndices<T>(entitySets, name);
            TValue nextValue;
            // When the value is already unused it is returned unchanged; otherwise the strategy's
            // first candidate not found in any index is returned.
            if (NotIndexed(indices, value, uniquenessStrategy, out nextValue)) return value;
            return nextValue;
        }

        /// <summary>
        /// Gets the <see cref="IIndex"/>s matching <typeparamref name="T"/>, <paramref name="name"/> for all
        /// <paramref name="entitySets"/>.
        /// </summary>
        private IList<IIndex> GetIndices<T>(IEnumerable<EntitySet> entitySets, string name) where T : ICSObject
        {
            //Find all indices in entityMaps:
            var list = new List<IIndex>();
            foreach (EntitySet set in entitySets)
            {
                // Only sets whose map has an index with this name contribute.
                EntityMap<T> entityMap = set.GetEntityMap<T>();
                IIndex index = entityMap.GetIndex(name);
                if (index != null) list.Add(index);
            }
            return list;
        }

        /// <summary>
        /// Checks if the a <paramref name="value"/> for an index is unique. If not a unique
        /// value is returned by the <paramref name="uniquenessStrategy"/>.
        /// </summary>
        private static bool NotIndexed<TValue>(ICollection<IIndex> indices, TValue value, Garvanex.Infrastructure.Utililities.CollectionHelpers.IUniquenessStrategy<TValue> uniquenessStrategy, out TValue nextValue)
        {
            TValue currentValue;
            // GetIndices never returns null, so this branch covers only direct callers passing
            // null.
            if (indices == null)
            {
                nextValue = value;
                return true;
            }
            //Check if no index already has a value of key:
            if (indices.All(x => x.CountByValue(value) == 0))
            {
                nextValue = value;
                return true;
            }
           
            //Get the next available unused key for the group type:
            int i = 0;
            // The counter starts at 1 and rises until no index holds the candidate. The loop has
            // no upper bound and ends only once the strategy yields an unused value.
            do
            {
                currentValue = uniquenessStrategy.GetNextItem(value, ++i);
            }while(indices.Any(x=>x.CountByValue(currentValue) > 0));
            nextValue = currentValue;
            return false;
        }

        /// <summary>
        /// Count the number times a <paramref name="value"/> for one <see cref="IIndex"/> is stored in all
        /// the objects for matching index.
        /// <para/>
        /// Returns 0 if collection of <paramref name="indices"/> is null.
        /// </summary>
        private static int ValueCount<TValue>(ICollection<IIndex> indices, TValue value)
        {
            if (indices == null) return 0;

            //Check if the value is unique (within its type).
            return indices.Sum(x => x.CountByValue(value));
        }
    }
}
