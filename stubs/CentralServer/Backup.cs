// Stand-in for the central server's client API: backup and restore of the server's data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CentralServer
{
    /// <summary>Told how a backup goes; returning false from the progress call stops it.</summary>
    public interface IBackupEventHandler
    {
        void OnBackupStarted();
        bool OnBackupProgress(int percent);
        void OnBackupFinished();
    }

    /// <summary>Told how a restore goes; returning false from the progress call stops it.</summary>
    public interface IRestoreEventHandler
    {
        void OnRestoreStarted();
        bool OnRestoreProgress(int percent);
        void OnRestoreFinished();
    }

    /// <summary>One part of a backup.</summary>
    [Serializable]
    public class BackupFileData
    {
        public BackupFileGroup Group { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A backup file's description, or the outcome of a backup or restore.</summary>
    [Serializable]
    public class BackupResultData
    {
        public BackupResultData()
        {
            Files = new List<BackupFileData>();
        }

        public bool Succeeded { get; set; }
        public int Error { get; set; }
        public string Path { get; set; }
        public string Description { get; set; }
        /// <summary>When the backup was made (server time, UTC).</summary>
        public DateTime Timestamp { get; set; }
        /// <summary>The format version of the backup.</summary>
        public string Version { get; set; }
        public List<BackupFileData> Files { get; set; }

        internal static BackupResultData Failed(string path, int error)
        {
            return new BackupResultData { Path = path, Error = error, Succeeded = false };
        }
    }

    public static partial class InformationHelper
    {
        /// <summary>The folder backups go to by default (beside the server's store), created when missing.</summary>
        public static string GetBackupDirectory()
        {
            var folder = Path.Combine(Path.GetDirectoryName(LocalServer.StorePath) ?? Path.GetTempPath(), "Backup");
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Writes the chosen parts of the server's data to <paramref name="fileName"/>.</summary>
        public static BackupResultData BackupConfiguration(string fileName, string description, BackupFileGroup groups, IBackupEventHandler handler)
        {
            if (handler != null)
                handler.OnBackupStarted();
            try
            {
                if (handler != null && !handler.OnBackupProgress(0))
                    return BackupResultData.Failed(fileName, ErrorCodes.Aborted);
                var result = LocalServer.Instance.Backup(fileName, description, groups, null);
                if (handler != null)
                    handler.OnBackupProgress(100);
                return result;
            }
            catch (CSException exception)
            {
                return BackupResultData.Failed(fileName, exception.ErrorCode);
            }
            catch (IOException exception)
            {
                return BackupResultData.Failed(fileName, exception.HResult);
            }
            catch (UnauthorizedAccessException exception)
            {
                return BackupResultData.Failed(fileName, exception.HResult);
            }
            finally
            {
                if (handler != null)
                    handler.OnBackupFinished();
            }
        }

        /// <summary>Replaces the chosen parts of the server's data by those of a backup file.</summary>
        public static BackupResultData RestoreConfiguration(string fileName, BackupFileGroup groups, IRestoreEventHandler handler)
        {
            if (handler != null)
                handler.OnRestoreStarted();
            try
            {
                if (handler != null && !handler.OnRestoreProgress(0))
                    return BackupResultData.Failed(fileName, ErrorCodes.Aborted);
                var header = LocalServer.ReadBackupFile(fileName).Header;
                if (!IsBackupCompatible(groups, header))
                    return BackupResultData.Failed(fileName, ErrorCodes.InvalidFile);
                LocalServer.Instance.Restore(fileName, groups, null);
                if (handler != null)
                    handler.OnRestoreProgress(100);
                header.Succeeded = true;
                return header;
            }
            catch (CSException exception)
            {
                return BackupResultData.Failed(fileName, exception.ErrorCode);
            }
            finally
            {
                if (handler != null)
                    handler.OnRestoreFinished();
            }
        }

        /// <summary>The description of a backup file; a file that is not one throws <see cref="CSException"/>.</summary>
        public static BackupResultData GetBackupResultData(string fileName)
        {
            return LocalServer.ReadBackupFile(fileName).Header;
        }

        /// <summary>The backup files in a folder, newest first; other files are left out.</summary>
        public static List<BackupResultData> GetAvailableBackupFiles(string folder, int offset, int count)
        {
            var result = new List<BackupResultData>();
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return result;
            foreach (var file in Directory.GetFiles(folder))
            {
                try
                {
                    result.Add(GetBackupResultData(file));
                }
                catch (CSException)
                {
                }
            }
            IEnumerable<BackupResultData> ordered = result.OrderByDescending(x => x.Timestamp);
            if (offset > 0)
                ordered = ordered.Skip(offset);
            if (count > 0)
                ordered = ordered.Take(count);
            return ordered.ToList();
        }

        /// <summary>True when this server can restore the backup: same format, and it holds at least one of the groups.</summary>
        public static bool IsBackupCompatible(BackupFileGroup groups, BackupResultData backup)
        {
            if (backup == null || backup.Version != LocalServer.BackupFormatVersion)
                return false;
            return backup.Files != null && backup.Files.Any(x => groups.HasFlag(x.Group));
        }
    }
}
