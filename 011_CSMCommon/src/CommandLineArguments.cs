/*
 * Parses command-line arguments into a case-insensitive map from switch names to the plain values
 * that follow them.
 */
using System.Collections.Generic;
using System.Linq;
using CSM.Common.Extensions;

namespace CSM.Common
{
	public class CommandLineArguments
	{
		readonly Dictionary<string, List<string>> _keysDictionary = new Dictionary<string, List<string>>();

		public CommandLineArguments(string[] args)
		{
			List<string> lastValues = null;
			foreach(string a in args)
			{
				if(string.IsNullOrWhiteSpace(a))
					continue; // ignore empty arguments

				// An argument starting with '-' or '/' opens a new lowercased key, and the plain
				// arguments after it are appended to that key. For example, {"/Mode", "a", "b",
				// "-x"} gives mode=[a, b] and x=[]. A repeated key replaces its earlier values,
				// and values before the first key are dropped.
				if(a[0] == '-' || a[0] == '/')
				{
					string key = a.Substring(1).ToLower();
					if(!string.IsNullOrWhiteSpace(key))
					{
						lastValues = new List<string>();
						_keysDictionary[key] = lastValues;
					}
				}
				else if(lastValues != null)
				{
					lastValues.Add(a);
				}
			}
		}

		public bool HasKey(string key)
		{
			return _keysDictionary.ContainsKey(key.ToLower());
		}

		public List<string> GetKeys()
		{
			return _keysDictionary.Keys.ToList();
		}

		/// <returns>The values for the specified key, or an empty list if the key was never specified.</returns>
		public List<string> GetValues(string key)
		{
			List<string> values = _keysDictionary.TryGetOrNull(key.ToLower());
			return values ?? new List<string>();
		}

		public string GetLastValue(string key)
		{
			List<string> values = GetValues(key);
			return values.Count > 0 ? values[values.Count - 1] : string.Empty;
		}
	}
}
