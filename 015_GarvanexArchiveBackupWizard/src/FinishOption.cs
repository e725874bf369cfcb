/*
 * Four finish choices; Continue, declared first, is the zero default value.
 */
namespace Garvanex.ArchiveBackupWizard
{
    public enum FinishOption
    {
        Continue,
        SaveSession,
        SaveFiles,
        Cleanup,
    }
}
