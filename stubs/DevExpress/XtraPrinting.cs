// Stand-in for the DevExpress WinForms suite: the printing library's helpers (DevExpress.XtraPrinting.Native) that the project uses: ForEach over a sequence.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraPrinting.Native
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source) action(item);
        }
    }
}
