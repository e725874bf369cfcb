/*
 * Holds a storage directory under edit: the untouched original, a working copy, the drive type,
 * and the encryption keys that go with it. CreateFrom works on a CloneEx copy, keeping the passed
 * object as the original, while CreateNew has no original. EnableEncryption and DisableEncryption
 * set or clear the single generated key. ImportDirectory swaps in a directory and its key list
 * from a lookup result. Clone copies the working directory and key list but shares the original
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Shell.Views.DetailViews.Server
{
	public class StorageDirectoryData
	{
		IList<DirectoryKey> _importedKeys;
		DirectoryKey _key;

		StorageDirectoryData(StorageDirectory original, StorageDirectory current, Storage.StorageDriveType storageDriveType)
		{
			StorageDriveType = storageDriveType;
			Directory = current;
			OriginalDirectory = original;
		}

		StorageDirectoryData(StorageDirectoryData source)
		{
			StorageDriveType = source.StorageDriveType;
			OriginalDirectory = source.OriginalDirectory;
			Directory = source.Directory.Get(x => x.CloneEx());
			_importedKeys = source._importedKeys.Get(x => x.ToList());
			_key = source._key;
		}

		public StorageDirectory Directory { get; private set; }

		public StorageDirectory OriginalDirectory { get; private set; }

		public double QuotaGB
		{
			// Divides by 1024 and rounds to two decimals, e.g. QuotaSpace 1500 gives 1.46484375,
			// shown as 1.46.
			get { return Math.Round(Directory.QuotaSpace/1024.0, 2, MidpointRounding.AwayFromZero); }
			// The cast truncates toward zero, so 1.46 becomes 1495.04 and then 1495, not the 1500
			// it was read from.
			set { Directory.QuotaSpace = (int)(value*1024.0); }
		}

		public Storage.StorageDriveType StorageDriveType { get; private set; }

		public StorageDirectoryData Clone()
		{
			return new StorageDirectoryData(this);
		}

		public static StorageDirectoryData CreateFrom([NotNull] StorageDirectory storageDirectory)
		{
			if (storageDirectory == null)
				throw new ArgumentNullException("storageDirectory");
			// Only a path starting with a backslash counts as Shared; a null path or any other
			// path is Local.
			var type = storageDirectory.Path == null
					   ? Storage.StorageDriveType.Local
					   : (storageDirectory.Path.StartsWith(@"\") ? Storage.StorageDriveType.Shared : Storage.StorageDriveType.Local);

			var result = new StorageDirectoryData(storageDirectory, storageDirectory.CloneEx(), type);
			return result;
		}

		public static StorageDirectoryData CreateNew(Storage.StorageDriveType type, StorageDirectory storageDirectory)
		{
			var result = new StorageDirectoryData(null, storageDirectory, type);
			return result;
		}

		public void DisableEncryption()
		{
			Directory.DisableEncription();
			_key = null;
		}

		public void EnableEncryption(string pass, string hint)
		{
			_key = Directory.EnableEncryption(pass, hint);
		}

		/// <summary>
		/// Yields imported keys first, then the generated key; as an iterator it reads both fields
		/// when enumerated, not when called.
		/// </summary>
		public IEnumerable<DirectoryKey> GetDirectoryKeys()
		{
			if (_importedKeys != null)
				foreach (var key in _importedKeys)
					yield return key;
			if (_key != null)
				yield return _key;
		}

		public void ImportDirectory(DirectoryInfoResult dirInfo)
		{
			// Rejects a failed lookup or one still needing a password; the imported keys then
			// replace any generated key.
			if (dirInfo.Result != 0 || dirInfo.IsPasswordReqired)
				throw new InvalidOperationException();
			Directory = dirInfo.Directory;
			_importedKeys = dirInfo.Keys;
			_key = null;
		}
	}
}
