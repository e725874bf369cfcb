namespace Garvanex.Wizards.BackupRestore
{
    /// <summary>
    /// Where the restore point comes from: a row of the folder's list or a file picked on its own.
    /// </summary>
    public enum RestorePointSelectionKind
    {
        Folder,
        File
    }
}
