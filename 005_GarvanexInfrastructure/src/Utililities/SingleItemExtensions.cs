using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    public static class SingleItemExtensions
    {
        /// <summary>A sequence holding just this item.</summary>
        public static IEnumerable<T> AsEnumerable<T>(this T item)
        {
            yield return item;
        }
    }
}
