using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Infrastructure.Utililities
{
    public static class SearchHelpers
    {
        /// <summary>
        /// True when every search word is found, case-insensitively, in at least one of the
        /// values; empty words are skipped, so no words (or no values to search) show everything.
        /// </summary>
        public static bool GetIsVisibleAll(IList<string> values, IList<string> words)
        {
            if (values == null || words == null)
                return true;

            foreach (var word in words.Where(x => !string.IsNullOrEmpty(x)))
            {
                if (!values.Any(x => x != null && x.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) >= 0))
                    return false;
            }

            return true;
        }
    }
}
