/*
 * Three track progress states; each gets its shown name from the Resources class through the
 * Display attribute.
 */
using System.ComponentModel.DataAnnotations;

using Garvanex.ArchiveBackupWizard.Properties;

namespace Garvanex.ArchiveBackupWizard
{
    public enum TrackStatus
    {
        /// <summary>
        /// Name is a key into Resources rather than display text, so Resources needs a matching
        /// entry.
        /// </summary>
        [Display(ResourceType=typeof(Resources), Name="TrackStatus_None")]
        None,

        [Display(ResourceType=typeof(Resources), Name="TrackStatus_InProgress")]
        InProgress,

        [Display(ResourceType=typeof(Resources), Name="TrackStatus_Completed")]
        Completed
    }
}
