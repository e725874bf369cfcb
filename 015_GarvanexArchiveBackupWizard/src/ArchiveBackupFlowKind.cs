/*
 * Names the five flow states of an archive backup; Unknown is the zero default.
 */
using System.ComponentModel.DataAnnotations;

using Garvanex.Data;
using Garvanex.ArchiveBackupWizard.Properties;

namespace Garvanex.ArchiveBackupWizard
{
    public enum ArchiveBackupFlowKind
    {
        Unknown,
        Backup,
        Failed,
        Completed,
        Continue
    }
}
