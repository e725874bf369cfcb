/*
 * A grid row for one upgrade target, identified by object type and id, that refreshes its display
 * fields from a server record, an installation status record and a map of installation packages.
 * Update is the only method that changes the row after construction. It first checks that the
 * given records carry this row's id, then copies or derives connection text, installation state,
 * versions, progress and message. When no target version is reported, it falls back to the package
 * matching the product architecture.
 */
using CentralServer;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using Garvanex.Views.Grids;
using System;
using System.Collections.Generic;

namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    /// <summary>
    /// Upgrade Task grid item.
    /// </summary>
    public class UpgradeTaskGridItem : ValidatableGridItem
    {
        /// <summary>
        /// Starts with no image; every other display field stays unset until Update runs.
        /// </summary>
        public UpgradeTaskGridItem(CSObjectTypes type, int objectId) : base(null)
        {
            this.CSObjectType = type;
            this.Id = objectId;
            this.ImageType = ImageType.None;
        }
        public string Connection { get; private set; }
        public int? ConnectionResult { get; private set; }
        public CSObjectTypes CSObjectType { get; private set; }
        public int Id { get; private set; }
        public ImageType ImageType { get; private set; }
        public InstallationStates? InstalationState { get; private set; }
        public int? InstalationStateResult { get; private set; }
        public string InstalationStateResultText { get; private set; }
        public string Message { get; private set; }
        public int? ProductArchitecture { get; private set; }
        public Version ProductVersion { get; private set; }
        public int? Progress { get; private set; }
        public Version TargetVersion { get; private set; }
        public string Title { get; private set; }
        public void Update(CentralServer.InstallationServerStatus status, CentralServer.Server server, Dictionary<InstallationPackages, InstallationPackageData> installationPackages)
        {
            // Set before the id checks, so the image is already Loading even when a check throws.
            this.ImageType = ImageType.Loading;
            // A record carrying another object's id throws before any other field is changed.
            if (server != null && this.Id != server.Id)
            {
                throw new InvalidOperationException();
            }
            if (status != null && this.Id != status.ObjectId)
            {
                throw new InvalidOperationException();
            }
            if (status != null)
            {
                // A connection result of 0 means connected; any other value is shown as its error
                // message plus the code in hex.
                this.Connection = status.ConnectionResult == 0 ? Resources.ServersTableItem_Connected : string.Format(Resources.ServersTableItem_Disconnected_Format, CentralServer.InstallationServerStatus.GetErrorMessage(status.ConnectionResult), ((int)status.ConnectionResult).FormatWith(Globals.Formatters.HexFormatter));
            }
            else
            {
                this.Connection = Resources.UpgradeTaskGridItem_Update_Unknown;
            }
            this.Title = server.Get(x => x.Title);
            this.ConnectionResult = status.GetNullable(x => x.ConnectionResult);
            this.InstalationState = status.GetNullable(x => x.InstalationState);
            this.InstalationStateResult = status.GetNullable(x => x.InstalationStateResult);
            this.InstalationStateResultText = status.Get(x => CentralServer.InstallationServerStatus.GetErrorMessage(x.InstalationStateResult));
            this.ProductArchitecture = status.GetNullable(x => x.ProductArchitecture);
            this.ProductVersion = status.Get(x => x.ProductVersion);
            // A progress of 0 becomes null, so no progress value is shown.
            this.Progress = status.GetNullable(x => x.Progress == 0 ? null : (int?)x.Progress);
            // Priority order: non-blank remote text first, then the message for a non-zero remote
            // result code. After that, state results 0 and 1 give no message; any other state
            // result gives its error message. Example: empty text, remote code 0 and state result
            // 5 give the message for 5.
            this.Message = status != null ? (!string.IsNullOrWhiteSpace(status.RemoteMessageText) ? status.RemoteMessageText : status.RemoteResultCode != 0 ? CentralServer.InstallationServerStatus.GetErrorMessage(status.RemoteResultCode) : status.InstalationStateResult == 1 || status.InstalationStateResult == 0 ? null : CentralServer.InstallationServerStatus.GetErrorMessage(status.InstalationStateResult)) : null;
            // An empty version counts as missing, so the package fallback below can run.
            this.TargetVersion = status.Get(x => !x.TargetVersion.IsEmpty() ? x.TargetVersion : null);
            if (this.TargetVersion == null)
            {
                InstallationPackageData data;
                Version version;
                // Architecture 32 uses the X86 package and 64 uses X64; any other architecture, a
                // null entry or an unparsable version leaves TargetVersion null.
                if (((this.ProductArchitecture == 32 && installationPackages.TryGetValue(InstallationPackages.X86, out data)) || (this.ProductArchitecture == 64 && installationPackages.TryGetValue(InstallationPackages.X64, out data))) && data != null && Version.TryParse(data.Version, out version))
                {
                    this.TargetVersion = version;
                }
            }
        }
    }
}
