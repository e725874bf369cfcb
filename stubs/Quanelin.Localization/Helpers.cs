// Stand-in for the maker's localization library Quanelin.Localization: the string table of the
// current UI culture, read from the library's table files (Quanelin.Localization[.culture].txt,
// one "key=value" a line) beside the assembly; a more specific culture overrides a less specific.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace Quanelin.Localization
{
    public static class Helpers
    {
        public static Dictionary<string, string> GetTable()
        {
            return GetTable(Thread.CurrentThread.CurrentUICulture);
        }

        public static Dictionary<string, string> GetTable(CultureInfo culture)
        {
            var table = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var assembly = typeof(Helpers).Assembly;
            var directory = Path.GetDirectoryName(assembly.Location);
            var name = assembly.GetName().Name;

            // The invariant table first, then the neutral and the specific culture over it.
            var chain = new List<CultureInfo>();
            for (var c = culture ?? CultureInfo.InvariantCulture; ; c = c.Parent)
            {
                chain.Insert(0, c);
                if (c.Equals(CultureInfo.InvariantCulture))
                    break;
            }

            foreach (var c in chain)
            {
                var fileName = string.IsNullOrEmpty(c.Name) ? name + ".txt" : name + "." + c.Name + ".txt";
                var path = Path.Combine(directory ?? ".", fileName);
                if (File.Exists(path))
                    Read(path, table);
            }

            return table;
        }

        private static void Read(string path, IDictionary<string, string> table)
        {
            foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (line.Length == 0 || line[0] == '#')
                    continue;

                var separator = line.IndexOf('=');
                if (separator <= 0)
                    continue;

                table[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Replace("\\n", "\n");
            }
        }
    }
}
