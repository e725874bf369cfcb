/*
 * Builds the configuration table of device channels and channel groups. The constructor registers
 * row filters, then the actions users can run on the selection; some of these exist only when the
 * Replication feature is present or outside organization mode. Rows come from GetResourceData,
 * which loads channels, groups and related objects in one DataReader call and wraps each group and
 * channel in a ChannelsTableItem. The can-execute methods read the IsSelected flags on Items, and
 * the execute methods hand the selected channels to Utils, calling RefreshDataAsync only after a
 * reported success, so a cancelled or failed operation leaves the table as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Views.BulkEdit.Channel;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.Configuration.Channels
{
    [Id("{D08E2599-24EF-4D44-A3A5-1DB4BECBB214}")]
    public class ChannelsTableViewModel : ConfigurationResourceTableViewModel<ChannelsTableItem>
    {
        /// <summary>
        /// Set once from AddDefaultEditAction so the selection handler can later switch its text
        /// between single and bulk edit.
        /// </summary>
        private readonly UserAction _editAction;

        public ChannelsTableViewModel()
        {
            // Each filter pairs a row predicate with a resource format string that ComposeText
            // fills with the count it is given.
            Filters.Add(new TableFilter<ChannelsTableItem>
            {
                GetIsVisible = x => x.ItemType == ResourceType.DeviceChannelGroup,
                ComposeText = count => string.Format(Properties.Resources.ChannelsTableViewModel_Filters_ChannelGroup_Format, count),
            });
            Filters.Add(new TableFilter<ChannelsTableItem>
            {
                GetIsVisible = x => x.ItemType == ResourceType.DeviceChannel,
                ComposeText = count => string.Format(Properties.Resources.ChannelsTableViewModel_Filters_Channel_Format, count),
            });
            // The replication filter exists only when the Replication feature is present,
            // matching the create-replication action.
            if (Globals.Features.Contains(Feature.Replication))
            {
                Filters.Add(new TableFilter<ChannelsTableItem>
                {
                    GetIsVisible = x => x.IsReplication,
                    ComposeText = count => string.Format(Properties.Resources.ChannelsTableViewModel_Filters_IsReplication_Format, count),
                });
            }
            // Counts only channels that are not attached; groups never match because the predicate
            // checks ItemType first.
            Filters.Add(new TableFilter<ChannelsTableItem>
            {
                GetIsVisible = x => x.ItemType == ResourceType.DeviceChannel && !x.IsAttached,
                ComposeText = count => string.Format(Properties.Resources.ChannelsTableViewModel_Filters_IsAttached_Format, count),
            });
            // This filter and the next one test opposite values of IsEnabled, so a row matches at
            // most one of them.
            Filters.Add(new TableFilter<ChannelsTableItem>
            {
                GetIsVisible = x => x.IsEnabled == true,
                ComposeText = count => string.Format(Properties.Resources.ChannelsTableViewModel_Filters_IsEnabled_Format, count),
            });
            Filters.Add(new TableFilter<ChannelsTableItem>
            {
                GetIsVisible = x => x.IsEnabled == false,
                ComposeText = count => string.Format(Properties.Resources.ChannelsTableViewModel_Filters_IsDisabled_Format, count),
            });
            // Called only after every filter is in place, including the optional replication
            // filter.
            UpdateFilters();

            // The default action creates a group, restricted to the DeviceChannelGroup object
            // type.
            Actions.Add(new UserAction(ExecuteCreateGroupCommand)
            {
                Text = Properties.Resources.ChannelsTableViewModel_Actions_CreateGroup_Text,
                ActionType = UserActionType.Create,
                IsDefault = true,
                Restrictions =
                {
                    new ObjectTypesRestriction(CSObjectTypes.DeviceChannelGroup),
                },
            });
            _editAction = AddDefaultEditAction();
            AddAssignGroupAction(ResourceType.DeviceChannel);
            // This action and the substream variant below share one can-execute check, so both are
            // enabled and disabled together.
            Actions.Add(new UserAction(ExecuteAssignRecordingConfigCommand, CanExecuteAssignRecordingConfigCommand)
            {
                Text = Properties.Resources.ChannelsTableViewModel_Actions_AssignRecordingConfig_Text,
                ActionType = UserActionType.Other,
                Group = 1,
            });
            Actions.Add(new UserAction(ExecuteAssignSubstreamRecordingConfigCommand, CanExecuteAssignRecordingConfigCommand)
            {
                Text = Properties.Resources.ChannelsTableViewModel_Actions_AssignSubstreamRecordingConfig_Text,
                ActionType = UserActionType.Other,
                Group = 1,
            });
            // Disable and enable are bound to the enabled column, and their checks only count
            // channels already in the opposite state.
            Actions.Add(new UserAction(ExecuteDisableChannelCommand, CanExecuteDisableChannelCommand)
            {
                Text = Properties.Resources.ChannelsTableViewModel_Actions_DisableChannel_Text,
                ActionType = UserActionType.Other,
                BindingOption = BindingOptions.EnabledColumn,
            });
            Actions.Add(new UserAction(ExecuteEnableChannelCommand, CanExecuteEnableChannelCommand)
            {
                Text = Properties.Resources.ChannelsTableViewModel_Actions_EnableChannel_Text,
                ActionType = UserActionType.Other,
                BindingOption = BindingOptions.EnabledColumn,
            });
            AddRemoveFromGroupAction();
            // Delete and create-replication are never added in organization mode; the disable and
            // assign-recording-config checks also return false there, while enable does not.
            if (!Globals.CurrentSession.IsOrganizationMode)
            {
                AddDefaultDeleteAction();
                if (Globals.Features.Contains(Feature.Replication))
                {
                    Actions.Add(new UserAction(ExecuteCreateReplicationCommand, CanExecuteCreateReplicationCommand)
                    {
                        Text = Properties.Resources.ChannelsTableViewModel_Actions_CreateReplication_Text,
                        ActionType = UserActionType.Other,
                    });
                }
            }

            SelectedItemsChanged += DevicesTableViewModel_SelectedItemsChanged;
        }

        private void DevicesTableViewModel_SelectedItemsChanged(object sender, EventArgs e)
        {
            // Example: with 0 or 1 rows selected the action reads as Edit; with 2 or more it reads
            // as BulkEdit.
            _editAction.Text = SelectedCount < 2
                ? Properties.Resources.ChannelsTableViewModel_SelectedItemsChanged_Edit
                : Properties.Resources.ChannelsTableViewModel_SelectedItemsChanged_BulkEdit;
        }

        protected override bool CanExecuteEditSelectedItemCommand()
        {
            if (SelectedCount == 0)
            {
                return false;
            }
            if (SelectedCount == 1)
            {
                return base.CanExecuteEditSelectedItemCommand();
            }

            // With several rows selected, bulk edit is allowed only if every row is a channel and
            // that row's own edit command can execute. A single group in the selection disables
            // it.
            return !GetSelectedItems().Any(x => x.ItemType != ResourceType.DeviceChannel || !GetEditCommandForItem(x).CanExecute(x));
        }

        protected override async void ExecuteEditSelectedItemCommand()
        {
            if (SelectedCount == 1)
            {
                base.ExecuteEditSelectedItemCommand();
                return;
            }

            // Bulk path: every selected channel is loaded into one ChannelsDialogViewModel shown
            // in a ChannelView, and the table reloads only when the dialog reports success.
            var items = GetSelectedItems();
            var channels = items.Select(x => x.DeviceChannel).ToList();
            var view = new ChannelView();
            var viewModel = new ChannelsDialogViewModel();
            view.ViewModel = viewModel;
            viewModel.ChannelViewModel.Load(channels);

            var result = DialogUtils.ShowDialogView(view);
            if (result.IsSuccess)
            {
                await RefreshDataAsync();
            }
        }

        private bool CanExecuteEnableChannelCommand()
        {
            return Items.Any(x => x.ItemType == ResourceType.DeviceChannel && x.IsSelected && x.IsEnabled == false);
        }

        private async void ExecuteEnableChannelCommand()
        {
            // Utils receives clones of the selected channels, not the DeviceChannel objects held
            // by the rows; if the update fails, the rows keep their current values and no refresh
            // happens.
            var selection = Items.Where(x => x.ItemType == ResourceType.DeviceChannel && x.IsSelected && x.IsEnabled == false).Select(x => (DeviceChannel)x.DeviceChannel.Clone()).ToList();
            if (!Utils.UpdateEnabled(selection, true))
            {
                return;
            }

            await RefreshDataAsync();
        }

        private bool CanExecuteDisableChannelCommand()
        {
            // In organization mode this returns false, so channels can be enabled there but not
            // disabled.
            if (!Globals.CurrentSession.IsOrganizationMode)
            {
                return Items.Any(x => x.ItemType == ResourceType.DeviceChannel && x.IsSelected && x.IsEnabled == true);
            }
            return false;
        }

        private async void ExecuteDisableChannelCommand()
        {
            var selection = Items.Where(x => x.ItemType == ResourceType.DeviceChannel && x.IsSelected && x.IsEnabled == true).Select(x => (DeviceChannel)x.DeviceChannel.Clone()).ToList();
            if (!Utils.UpdateEnabled(selection, false))
            {
                return;
            }

            await RefreshDataAsync();
        }

        private bool CanExecuteAssignRecordingConfigCommand()
        {
            if (!Globals.CurrentSession.IsOrganizationMode)
            {
                return Items.Any(x => x.ItemType == ResourceType.DeviceChannel && x.IsSelected);
            }
            return false;
        }

        private async void ExecuteAssignRecordingConfigCommand()
        {
            // The selection is captured before the recording-config picker opens.
            var selection = Items.Where(x => x.ItemType == ResourceType.DeviceChannel && x.IsSelected).ToList();
            IResource resource = null;
            // The picker fills resource through the ref argument; when it returns false, nothing
            // is assigned and the table is not refreshed.
            if (!Utils.SelectRecordingConfig(ref resource))
            {
                return;
            }

            var channels = selection.Select(x => (DeviceChannel)x.DeviceChannel.Clone()).ToList();
            // Only the chosen config's Id is written onto the cloned channels.
            if (!Utils.AssignRecordingConfigId(channels, resource.Id))
            {
                return;
            }

            await RefreshDataAsync();
        }

        /// <summary>
        /// Same flow as the main recording-config assignment, except that the Id goes through
        /// AssignSubstreamRecordingConfigId.
        /// </summary>
        private async void ExecuteAssignSubstreamRecordingConfigCommand()
        {
            var selection = Items.Where(x => x.ItemType == ResourceType.DeviceChannel && x.IsSelected).ToList();
            IResource resource = null;
            if (!Utils.SelectRecordingConfig(ref resource))
            {
                return;
            }

            var channels = selection.Select(x => (DeviceChannel)x.DeviceChannel.Clone()).ToList();
            if (!Utils.AssignSubstreamRecordingConfigId(channels, resource.Id))
            {
                return;
            }

            await RefreshDataAsync();
        }

        private bool CanExecuteCreateReplicationCommand()
        {
            // Channels that are already replications are left out, so a selection made up only of
            // them disables the action.
            var selection = Items.Where(x => x.ItemType == ResourceType.DeviceChannel && x.IsSelected && !x.IsReplication).ToList();
            return selection.Count > 0;
        }

        private async void ExecuteCreateReplicationCommand()
        {
            var selection = Items.Where(x => x.ItemType == ResourceType.DeviceChannel && x.IsSelected && !x.IsReplication).ToList();
            // Unlike the other channel actions, this passes the rows' own DeviceChannel objects
            // without cloning them.
            if (!Utils.CreateReplications(selection.Select(x => x.DeviceChannel).ToList()))
            {
                return;
            }

            await RefreshDataAsync();
        }

        protected override bool CanExecuteDeleteSelectedCommand()
        {
            // Example: two groups plus an unattached channel can be deleted. Add one attached
            // channel and the check returns false. Any system object, or an object type missing
            // from AllowedObjectTypes, also blocks deletion.
            var items = Items.Where(x => x.IsSelected).ToList();
            if (items.Count == 0)
            {
                return false;
            }
            if (items.Any(x => x.Resource.IsSystemObject || !Globals.AllowedObjectTypes.Contains(x.ObjectType)))
            {
                return false;
            }
            // The attached check applies only to channels; groups pass it.
            return items.Where(x => x.ItemType == ResourceType.DeviceChannel).All(x => !x.IsAttached);
        }

        private void ExecuteCreateGroupCommand()
        {
            // The new group is created under the current context's parent group, and ProcessResult
            // handles whatever result comes back.
            var result = Utils.CreateResource<DeviceChannelGroup>(new ResourceContext
            {
                ParentGroup = Context.ParentGroup,
            });
            ProcessResult(result);
        }

        public override IList<ChannelsTableItem> GetResourceData()
        {
            // Devices and resources are loaded so channel rows can look them up. Recording
            // configs, layouts and templates are also requested in the same call.
            var entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
            {
                CSObjectTypes.DeviceChannel,
                CSObjectTypes.DeviceChannelGroup,
                CSObjectTypes.Device,
                CSObjectTypes.RecordingConfig,
                // Assigning a recording config checks its profile or schedule from the cache.
                CSObjectTypes.RecordingProfile,
                CSObjectTypes.RecordingSchedule,
                CSObjectTypes.Layout,
                CSObjectTypes.LayoutTemplate,
                CSObjectTypes.Resource,
            });
            // A null entity set gives a null list rather than an empty one, and the device-scoped
            // overload passes that null on.
            if (entitySet == null)
            {
                return null;
            }
            var devices = entitySet.GetEntityMap<Device>();
            var channels = entitySet.GetEntityMap<DeviceChannel>();
            var groups = entitySet.GetEntityMap<DeviceChannelGroup>();
            var resources = entitySet.GetEntityMap<Resource>();

            var list = new List<ChannelsTableItem>();
            // Group rows come first, then channel rows. Only channel rows get the device and
            // resource maps.
            list.AddRange(groups.Select(x => new ChannelsTableItem(x.Value)));
            list.AddRange(channels.Select(x => new ChannelsTableItem(x.Value, devices, resources)));
            return list;
        }

        /// <summary>
        /// For a device, the full list is loaded and then cut down to the channels whose ParentId
        /// equals the device's Id, so groups drop out. Any other resource type goes to the base
        /// implementation.
        /// </summary>
        public override IList<ChannelsTableItem> GetResourceData(IResource resource)
        {
            if (resource.Type == ResourceType.Device)
            {
                var list = GetResourceData();
                if (list == null)
                {
                    return null;
                }

                return list.Where(x => x.ItemType == ResourceType.DeviceChannel && x.DeviceChannel.ParentId == resource.Id).ToList();
            }

            return base.GetResourceData(resource);
        }
    }
}
