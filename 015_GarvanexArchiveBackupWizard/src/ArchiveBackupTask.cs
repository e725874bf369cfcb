using System;

namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// An unfinished backup as it is saved between runs: who started it on which server, where the
    /// files go, the time range, the channels and the download session's own progress. The
    /// encryption password is never part of it.
    /// </summary>
    public class ArchiveBackupTask
    {
        public string Username { get; set; }

        public string Server { get; set; }

        public string ExportFolder { get; set; }

        /// <summary>
        /// The session's serialized progress, as the download engine writes it.
        /// </summary>
        public string Progress { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public CentralServer.ArchiveBackupTracks ArchiveBackupTracks { get; set; }
    }
}
