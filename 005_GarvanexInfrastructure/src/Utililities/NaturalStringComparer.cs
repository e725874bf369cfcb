using System;
using System.Globalization;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// Compares strings the way people read them: runs of digits compare by their number, so
    /// "Camera 2" comes before "Camera 10"; other text compares without regard to case.
    /// </summary>
    public class NaturalStringComparer : IStringComparer
    {
        public int Compare(string x, string y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return -1;
            if (y == null) return 1;

            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int si = i, sj = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;

                    // Leading zeros do not count: the longer run of significant digits is larger.
                    string a = x.Substring(si, i - si).TrimStart('0');
                    string b = y.Substring(sj, j - sj).TrimStart('0');
                    if (a.Length != b.Length) return a.Length < b.Length ? -1 : 1;
                    int digits = string.CompareOrdinal(a, b);
                    if (digits != 0) return digits < 0 ? -1 : 1;
                }
                else
                {
                    int c = string.Compare(x[i].ToString(), y[j].ToString(), CultureInfo.CurrentCulture, CompareOptions.IgnoreCase);
                    if (c != 0) return c;
                    i++;
                    j++;
                }
            }

            return (x.Length - i).CompareTo(y.Length - j);
        }

        int System.Collections.IComparer.Compare(object x, object y)
        {
            return Compare(x == null ? null : Convert.ToString(x, CultureInfo.CurrentCulture),
                           y == null ? null : Convert.ToString(y, CultureInfo.CurrentCulture));
        }
    }
}
