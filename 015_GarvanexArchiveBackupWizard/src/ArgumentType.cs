namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// Command line switches of the wizard. It takes none: every argument is refused as unknown.
    /// </summary>
    public enum ArgumentType
    {
        None
    }
}
