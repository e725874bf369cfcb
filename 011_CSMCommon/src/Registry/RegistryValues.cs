using Microsoft.Win32;

namespace CSM.Common.Registry
{
	/// <summary>
	/// Reads and writes values under a root key path. A value is read from the current user's
	/// hive first and then from the machine's; writes go to the current user's hive.
	/// </summary>
	public class RegistryValues
	{
		readonly string _root;

		public RegistryValues(string root)
		{
			_root = root ?? string.Empty;
		}

		public int ReadInteger(string key, string valueName, int defaultValue)
		{
			var value = ReadValue(key, valueName);
			if(value is int)
				return (int)value;

			int result;
			if(value != null && int.TryParse(value.ToString(), out result))
				return result;

			return defaultValue;
		}

		public string ReadString(string key, string valueName, string defaultValue)
		{
			var value = ReadValue(key, valueName);
			return value != null ? value.ToString() : defaultValue;
		}

		public void WriteInteger(string key, string valueName, int value)
		{
			using(var registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(GetPath(key)))
			{
				registryKey.SetValue(valueName, value, RegistryValueKind.DWord);
			}
		}

		object ReadValue(string key, string valueName)
		{
			foreach(var hive in new[] { Microsoft.Win32.Registry.CurrentUser, Microsoft.Win32.Registry.LocalMachine })
			{
				using(var registryKey = hive.OpenSubKey(GetPath(key)))
				{
					var value = registryKey?.GetValue(valueName);
					if(value != null)
						return value;
				}
			}
			return null;
		}

		string GetPath(string key)
		{
			return (_root + key).Trim('\\');
		}
	}
}
