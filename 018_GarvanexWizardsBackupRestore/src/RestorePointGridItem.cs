/*
 * Grid row for one backup result read from disk. The constructor copies the result's fields once.
 * It then works out which data groups the backup holds, whether it is compatible, and a status,
 * and these decide whether the row can be restored.
 */
using System;
using System.IO;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Helpers;
using Garvanex.Views.Grids;

namespace Garvanex.Wizards.BackupRestore
{
    public class RestorePointGridItem : ValidatableGridItem
    {
        /// <summary>
        /// The base receives null, and every value is fixed here from backupResultData, so later
        /// changes to that object are not reflected in the row.
        /// </summary>
        public RestorePointGridItem(BackupResultData backupResultData)
            : base(null)
        {
            BackupResultData = backupResultData;

            // Name is only the file part of the path, for example "backup1.lxb", while Path keeps
            // the full location that a restore uses.
            Name = System.IO.Path.GetFileName(backupResultData.Path);
            Path = backupResultData.Path;
            Timestamp = ConversionHelpers.FromServerToUiTime(backupResultData.Timestamp);
            Description = backupResultData.Description;
            ErrorCode = backupResultData.Error;
            IsSucceeded = backupResultData.Succeeded;

            Version dbVersion;

            // Version stays null when the stored string does not parse as a version.
            if (Version.TryParse(backupResultData.Version, out dbVersion)) Version = dbVersion;

            // Each Has flag is false when the file list is null, and true when at least one file
            // belongs to that group.
            HasConfiguration = backupResultData.Files != null && backupResultData.Files.Any(x => (x.Group == BackupFileGroup.Configuration));
            HasAudit = backupResultData.Files != null && backupResultData.Files.Any(x => (x.Group == BackupFileGroup.Audit));
            HasEvents = backupResultData.Files != null && backupResultData.Files.Any(x => (x.Group == BackupFileGroup.Events));
            HasVca = backupResultData.Files != null && backupResultData.Files.Any(x => (x.Group == BackupFileGroup.VCA));

            // Compatibility is checked for the combination of all four groups, whichever groups
            // the Has flags found.
            IsCompatible = InformationHelper.IsBackupCompatible(BackupFileGroup.Configuration | BackupFileGroup.Audit | BackupFileGroup.Events | BackupFileGroup.VCA, backupResultData);
            IsApplicable = IsSucceeded && IsCompatible;
            // A backup that succeeded and is compatible is Ok, one that succeeded but is
            // incompatible is NotCompatible, and any failed backup is Erroneous whatever its
            // compatibility.
            Status = IsSucceeded && IsCompatible
                ? RestorePointStatus.Ok
                : IsSucceeded
                    ? RestorePointStatus.NotCompatible
                    : RestorePointStatus.Erroneous;
        }


        public BackupResultData BackupResultData { get; private set; }

        public string Description { get; private set; }

        public int ErrorCode { get; set; }

        public bool HasAudit { get; private set; }

        public bool HasConfiguration { get; private set; }

        public bool HasEvents { get; private set; }

        public bool HasVca { get; private set; }

        /// <summary>
        /// IsApplicable starts as IsSucceeded and IsCompatible, but its public setter lets callers
        /// change it later.
        /// </summary>
        public bool IsApplicable { get; set; }

        public bool IsCompatible { get; private set; }

        public bool IsSucceeded { get; private set; }

        public string Name { get; private set; }

        public string Path { get; private set; }

        public RestorePointStatus Status { get; private set; }

        public DateTime Timestamp { get; private set; }

        public Version Version { get; private set; }
    }
}
