/*
 * Four item kinds; Channel, declared first, is the zero default value.
 */
namespace Garvanex.ArchiveBackupWizard
{
    public enum ItemType
    {
        Channel,
        Track,
        Stream,
        File
    }
}
