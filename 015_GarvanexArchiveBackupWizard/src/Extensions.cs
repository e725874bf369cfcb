/*
 * Extension helpers that map a backup progress status onto TrackStatus and that empty a folder on
 * disk.
 */
using System;
using System.IO;
using CentralServer;

namespace Garvanex.ArchiveBackupWizard
{
    public static class Extensions
    {
        public static void Debug(this ArchiveBackupTracks tracks)
        {
            foreach (var server in tracks.Servers)
            {
            }

            foreach (var archiveTrack in tracks.ArchiveTracks)
            {
            }
        }

        /// <summary>
        /// Started maps to InProgress. Any value outside the three listed cases throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static TrackStatus ConvertToTrackStatus(this ArchiveBackup.TrackProgressStatus status)
        {
            switch (status)
            {
                case ArchiveBackup.TrackProgressStatus.None:
                    return TrackStatus.None;
                case ArchiveBackup.TrackProgressStatus.Started:
                    return TrackStatus.InProgress;
                case ArchiveBackup.TrackProgressStatus.Completed:
                    return TrackStatus.Completed;
                default:
                    throw new ArgumentOutOfRangeException("status", status, null);
            }
        }

        /// <summary>
        /// Deletes every file and, recursively, every subdirectory, but keeps the folder itself. A
        /// missing path makes GetFiles throw DirectoryNotFoundException.
        /// </summary>
        public static void CleanupFolder(this string path)
        {
            var directoryInfo = new DirectoryInfo(path);

            foreach (var file in directoryInfo.GetFiles())
            {
                file.Delete();
            }

            foreach (var dir in directoryInfo.GetDirectories())
            {
                dir.Delete(true);
            }
        }
    }
}
