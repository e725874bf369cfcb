/*
 * Expands tag placeholders in localized strings. A tag is any text matched by a regex from
 * GetTagMatchRegex, and it is replaced by the dictionary entry whose key is the full match,
 * delimiters included. ExpandString substitutes one text in a single pass. ExpandStrings rewrites
 * every dictionary entry in place, expanding referenced entries first so nested tags resolve.
 * ToDictionary turns a ResourceSet into a dictionary of its entries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;

namespace Garvanex.Infrastructure.Localization
{
    public static class LocalizationHelpers
    {
        public static Dictionary<string, object> ToDictionary(this ResourceSet resourceSet, IEqualityComparer<string> comparer = null)
        {
            var dictionary = new Dictionary<string, object>(0, comparer);
            foreach (DictionaryEntry entry in resourceSet)
            {
                var key = entry.Key as string;
                var value = entry.Value;
                // Non-string keys and null values are skipped, and the first entry wins when keys
                // repeat under the comparer.
                if (key != null && value != null && !dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, value);
                }
            }
            return dictionary;
        }

        public static string ExpandString(this string text, IDictionary<string, string> strings, Regex regex)
        {
            if (text == null)
            {
                return null;
            }

            if (strings == null)
            {
                return text;
            }
            // Single pass: a substituted value that itself contains tags is not expanded again,
            // and tags with no entry stay as written.
            return regex.Replace(text, match =>
            {
                string s;
                return strings.TryGetValue(match.Value, out s) ? s : match.Value;
            });
        }

        public static void ExpandStrings(this IDictionary<string, string> dictionary, Regex regex)
        {
            // Each key processed, whether as the loop's starting key or as a dependency, is
            // removed from incompleted, so the loop ends once every key has been handled.
            var incompleted = dictionary.Keys.ToList();
            var completed = new List<string>(incompleted.Count);
            while (incompleted.Count > 0)
            {
                var current = new List<string>();
                ExpandString(dictionary, regex, incompleted[0], incompleted, completed, current);
            }
        }

        private static void ExpandString(IDictionary<string, string> strings, Regex regex, string key, ICollection<string> incompleted, ICollection<string> completed, ICollection<string> current)
        {
            if (current.Contains(key))
            {
                throw new System.InvalidOperationException(string.Format("Circular dependency in string tag {0}", key));
            }

            string value;
            // A key with no entry or a null value counts as done without change, so tags that name
            // missing keys are left as written.
            if (!strings.TryGetValue(key, out value) || value == null)
            {
                completed.Add(key);
                incompleted.Remove(key);
                return;
            }

            current.Add(key);

            strings[key] = regex.Replace(value, match =>
            {
                // A tag that refers back to a key still being expanded on this path is left as
                // written. Example: if A contains B's tag and B contains A's tag, B keeps A's raw
                // tag and A receives that text, instead of recursing forever.
                if (current.Contains(match.Value))
                {
                    return match.Value;
                }

                // Dependencies are expanded before their value is read, so the substituted text is
                // already expanded. Completed keys are not visited again.
                if (!completed.Contains(match.Value))
                {
                    ExpandString(strings, regex, match.Value, incompleted, completed, current);
                }

                string s;
                return strings.TryGetValue(match.Value, out s) ? s : match.Value;
            });

            current.Remove(key);
            completed.Add(key);
            incompleted.Remove(key);
        }

        public static Regex GetTagMatchRegex(string startTag, string endTag)
        {
            // The pattern is a start delimiter, one or more characters that are neither delimiter,
            // then an end delimiter. Each delimiter is escaped with a single backslash, so single
            // characters are expected. Example: { and } give \{[^\{\}]+\}, matching {name}, while
            // % alone gives \%[^\%]+\%.
            var pattern = startTag != endTag ? string.Format(@"\{0}[^\{0}\{1}]+\{1}", startTag, endTag) : string.Format(@"\{0}[^\{0}]+\{0}", startTag);
            return new Regex(pattern, RegexOptions.Compiled);
        }
    }
}
