/*
 * Three task kinds; None is zero, so an unset field reads as None.
 */
namespace Garvanex.ArchiveBackupWizard
{
    public enum TaskKind
    {
        None,
        Session,
        CopyPortablePlayer
    }
}
