namespace Garvanex.Wizards.BackupRestore
{
    /// <summary>
    /// Whether a backup file can be restored: it can, it was made for another format, or the backup
    /// itself failed.
    /// </summary>
    public enum RestorePointStatus
    {
        Ok,
        NotCompatible,
        Erroneous
    }
}
