namespace Garvanex.Wizards.BackupRestore
{
    /// <summary>
    /// The page sequences of the backup and restore wizard.
    /// </summary>
    public enum FlowKind
    {
        Backup,
        Restore,
        BackupFailed,
        RestoreFailed
    }
}
