namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// A snapshot of the download session's progress, tagged with the operation that was running
    /// when it was taken.
    /// </summary>
    public class ClientPogress : ArchiveBackup.SessionProgress
    {
        public TaskKind TaskKind;
    }
}
