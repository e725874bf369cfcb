using System;
using System.Linq;

namespace Garvanex.Infrastructure.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Substitute every instance of a string within a String, leaving existing instances of the substitute untouched
        /// </summary>
        /// <param name="text">This string</param>
        /// <param name="search">The string to search for</param>
        /// <param name="replace">The substitute string</param>
        /// <returns>The modified string</returns>
        public static string Replace1(this string text, string search, string replace)
        {
            // Splitting on replace first keeps existing instances out of reach. Example: "x_y__z"
            // with "_" to "__" splits into "x_y" and "z" and gives "x__y__z".
            string[] sections = text.Split(new string[] { replace }, StringSplitOptions.None);
            string mended = string.Join(replace, sections.Select(x => x.Replace(search, replace)));
            return mended;
        }

        public static int Count(this String source, string substring)
        {
            if (String.IsNullOrEmpty(source))
                return 0;

            if (String.IsNullOrEmpty(substring))
                return 0;

            int pos = 0, tmp = 0, count = 0;

            // Counts non-overlapping matches. "aaaa" holds two of "aa".
            while ((tmp = source.IndexOf(substring, pos, StringComparison.InvariantCulture)) != -1)
            {
                pos = tmp + substring.Length;
                count++;
            }

            return count;
        }
    }
}
