/*
 * Grid model that holds one row per server for install, upgrade and cancel tasks, plus a
 * reset-configuration command. RefreshData reads server entities, installation package data and
 * installation status. It then adds or updates one row per server status. The package map it
 * caches is what the command checks and requests depend on, so a refresh must run before the
 * commands give useful results. Both execute paths send one request per selected item and then
 * refresh without clearing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Bindings.Commands.Generic;
using Garvanex.Shell.Properties;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    public class UpgradeTasksTableViewModel : GridViewModel<UpgradeTaskGridItem>
    {
        public UpgradeTasksTableViewModel(BindingList<UpgradeTaskGridItem> itemsSource)
            : base(itemsSource)
        {
            // One command handles several actions, chosen by its InstallationTaskCommands
            // parameter. Its can-execute check gets the same parameter.
            var command = new HardCommand<InstallationTaskCommands>(ExecuteCommand, CanExecuteCommand);
            Command = command;
            RegisterCommand(command);

            var resetConfigurationCommand = new HardCommand(ExecuteResetConfigurationCommand, CanExecuteResetConfigurationCommand);
            ResetConfigurationCommand = resetConfigurationCommand;
            RegisterCommand(resetConfigurationCommand);
        }

        public ICommand Command { get; private set; }

        public ICommand ResetConfigurationCommand { get; private set; }

        /// <summary>
        /// This is filled by RefreshData. Both command paths look up 32-bit servers under Vms and
        /// 64-bit servers under Server.
        /// </summary>
        private Dictionary<InstallationPackages, InstallationPackageData> _installationPackageDatas;

        /// <summary>
        /// With clean set, all rows are removed and rebuilt. Without it, rows are matched by object
        /// type and id, updated in place, and new ones added. Rows whose server no longer has a
        /// status stay when clean is false. Any exception is caught and the refresh stops with the
        /// rows as far as they got.
        /// </summary>
        public void RefreshData(bool clean)
        {
            try
            {
                var entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
                                                                              {
                                                                                  CSObjectTypes.Server
                                                                              });
                // Returning here leaves the package cache and all rows exactly as the last refresh
                // left them.
                if (entitySet == null)
                {
                    return;
                }

                _installationPackageDatas = Globals.CurrentSession.DataManager.Do(x => x.GetInstallationPackages());
                var servers = entitySet.GetEntityMap<Server>();
                var installationStatus = Globals.CurrentSession.DataManager.Do(x => x.GetInstallationStatus());

                // Change notifications are held for the batch of row edits and resumed when the
                // using block ends, including on the early return below.
                using (Items.SuspendListChangedEvents(true))
                {
                    if (clean)
                    {
                        Items.Clear();
                    }

                    // Clearing has already happened, so a clean refresh with no status leaves the
                    // grid empty.
                    if (installationStatus == null)
                    {
                        return;
                    }

                    foreach (var serverStatus in installationStatus.ServerStatuses)
                    {
                        var item = Items.FirstOrDefault(
                            x => x.CSObjectType == CSObjectTypes.Server && x.Id == serverStatus.ObjectId);
                        if (item == null)
                        {
                            item = new UpgradeTaskGridItem(CSObjectTypes.Server, serverStatus.ObjectId);
                            Items.Add(item);
                        }

                        Server server;
                        // A server missing from the entity map leaves server null, and the row is
                        // still updated with the status and package data.
                        servers.TryGetValue(serverStatus.ObjectId, out server);
                        item.Update(serverStatus, server, _installationPackageDatas);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        protected override void OnRefreshed()
        {
            // Rows are changed in place during refresh, so the bindings are reset to make bound
            // controls read the whole list again.
            ItemsSource.ResetBindings(false);
        }

        /// <summary>
        /// Returns true only when every selected item passes, and any one failure returns false. A
        /// null state fails for every command, while Cancel needs nothing more. Install needs
        /// NotInstalled and then falls through to the Upgrade checks. Upgrade accepts NotInstalled
        /// or Installed and needs a matching package with a path and a parsable version newer than
        /// the item's. Example: an item at 2.1 with package "2.3" passes, and with "2.1" it fails.
        /// A selection with no items returns true as long as Current is set.
        /// </summary>
        private bool CanExecuteCommand(InstallationTaskCommands parameter)
        {
            if (Current == null)
            {
                return false;
            }

            var items = GetSelectedItems();
            foreach (var item in items)
            {
                if (item.InstalationState == null)
                {
                    return false;
                }

                InstallationPackageData data;

                switch (parameter)
                {
                    case InstallationTaskCommands.Install:
                        if (item.InstalationState != InstallationStates.NotInstalled)
                        {
                            return false;
                        }

                        goto case InstallationTaskCommands.Upgrade;

                    case InstallationTaskCommands.Upgrade:
                        switch (item.InstalationState)
                        {
                            case InstallationStates.NotInstalled:
                            case InstallationStates.Installed:
                                break;

                            default:
                                return false;
                        }

                        data = null;
                        // For a non-server row, data stays null and the check below rejects it.
                        if (item.CSObjectType == CSObjectTypes.Server)
                        {
                            switch (item.ProductArchitecture)
                            {
                                case 32:
                                    if (!_installationPackageDatas.TryGetValue(InstallationPackages.Vms, out data))
                                    {
                                        return false;
                                    }
                                    break;

                                case 64:
                                    if (!_installationPackageDatas.TryGetValue(InstallationPackages.Server, out data))
                                    {
                                        return false;
                                    }
                                    break;

                                default:
                                    return false;
                            }
                        }

                        if (data == null)
                        {
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(data.Path))
                        {
                            return false;
                        }

                        Version version;
                        if (!Version.TryParse(data.Version, out version))
                        {
                            return false;
                        }

                        // Reinstalling the same or an older version is refused, so the package
                        // must be strictly newer.
                        if (item.ProductVersion >= version)
                        {
                            return false;
                        }

                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Enabled when at least one selected item meets the reset filter.
        /// </summary>
        private bool CanExecuteResetConfigurationCommand()
        {
            if (Current == null)
            {
                return false;
            }

            var items = GetItemsForReset();
            return items.Any();
        }

        /// <summary>
        /// Repeats the can-execute conditions for each item, but skips items that fail instead of
        /// stopping. Part of a mixed selection can therefore still be sent. Items with no
        /// architecture are skipped before the command is looked at, so this applies to Cancel too.
        /// </summary>
        private void ExecuteCommand(InstallationTaskCommands parameter)
        {
            var items = GetSelectedItems();
            foreach (var item in items)
            {
                if (item.ProductArchitecture == null)
                {
                    continue;
                }

                InstallationTaskRequest request;
                switch (parameter)
                {
                    case InstallationTaskCommands.Install:
                    case InstallationTaskCommands.Upgrade:
                        InstallationPackageData data = null;

                        if (item.CSObjectType == CSObjectTypes.Server)
                        {
                            // An architecture other than 32 or 64 matches no case and leaves data
                            // null, which the check below skips.
                            switch (item.ProductArchitecture)
                            {
                                case 32:
                                    if (!_installationPackageDatas.TryGetValue(InstallationPackages.Vms, out data))
                                    {
                                        continue;
                                    }
                                    break;

                                case 64:
                                    if (!_installationPackageDatas.TryGetValue(InstallationPackages.Server, out data))
                                    {
                                        continue;
                                    }
                                    break;
                            }
                        }

                        if (data == null || string.IsNullOrWhiteSpace(data.Path) ||
                            !Version.TryParse(data.Version, out var version) ||
                            item.ProductVersion >= version)
                        {
                            continue;
                        }

                        // The target version is the parsed package version, so the request asks
                        // for exactly the version that was compared.
                        request = new InstallationTaskRequest
                        {
                            ObjectId = item.Id,
                            Command = parameter,
                            TargetArhitecture = item.ProductArchitecture.Value,
                            TargetVersion = version
                        };
                        break;

                    // Cancel sends only the object id and the command, without target architecture
                    // or version.
                    case InstallationTaskCommands.Cancel:
                        request = new InstallationTaskRequest
                        {
                            ObjectId = item.Id,
                            Command = parameter
                        };
                        break;

                    default:
                        continue;
                }

                // The request is set on every path that reaches this line, and each call sends one
                // item's request.
                Globals.CurrentSession.DataManager.Do(x => x.ManageInstallationTask(request));
            }

            RefreshData(false);
        }

        private void ExecuteResetConfigurationCommand()
        {
            // Any answer other than Yes ends the method before any server is contacted.
            if (DialogUtils.ShowConfirmation(
                Resources.UpgradeTasksTableViewModel_ExecuteResetConfigurationCommand_Question
                , Resources.UpgradeTasksTableViewModel_ExecuteResetConfigurationCommand_Description
                , Resources.UpgradeTasksTableViewModel_ExecuteResetConfigurationCommand_Caption
                , System.Windows.Forms.MessageBoxIcon.Question
                , "{AADF9FF5-D988-4FE6-A1A0-EA15BC409CA0}"
                ) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            var items = GetItemsForReset();
            foreach (var item in items)
            {
                // The lambda captures a copy made for each loop pass, so each call resets the item
                // from that pass.
                var localItem = item;
                Globals.CurrentSession.DataManager.Do(x => x.ResetRemoteServer(localItem.Id));
            }

            // The refresh keeps rows and updates them, so the grid shows the state after the
            // reset.
            RefreshData(false);
        }

        /// <summary>
        /// Keeps selected items whose ConnectionResult is 0 and whose state is NotInstalled or
        /// PackageDoesNotExist. Where runs lazily, so the current selection is filtered again each
        /// time the result is read. This happens once in the can-execute Any and again in the
        /// execute loop.
        /// </summary>
        private IEnumerable<UpgradeTaskGridItem> GetItemsForReset()
        {
            var items = GetSelectedItems();
            return items.Where(
                x =>
                {
                    if (x.ConnectionResult == 0 && (x.InstalationState == InstallationStates.NotInstalled || x.InstalationState == InstallationStates.PackageDoesNotExist))
                    {
                        return true;
                    }

                    return false;
                });
        }
    }
}
