/*
 * Builds the configuration table of device groups and devices, with its filters and user actions.
 * GetResourceData loads the rows from the session's data reader. The create, assign and edit
 * actions open dialogs through Utils or DialogUtils, and most of them reload the table through
 * RefreshDataAsync when the dialog reports success. Feature flags decide which filters and which
 * create action are registered. The edit action is kept in a field so that selection changes can
 * retitle it between single edit and bulk edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using CentralServer;

using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.BulkEdit.Device;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.Wizards;
using Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery;

namespace Garvanex.Shell.Views.TableViews.Configuration.Devices
{
	[Id("{C50BDB7E-9BF6-45F1-BE9D-9B88C151A73F}")]
	public class DevicesTableViewModel : ConfigurationResourceTableViewModel<DevicesTableItem>
	{
		#region Fields

		/// <summary>
		/// Assigned in the constructor before SelectedItemsChanged is subscribed, so the handler
		/// always finds it set.
		/// </summary>
		private readonly UserAction _editAction;

		#endregion // Fields

		#region Constructors

		public DevicesTableViewModel()
		{
			// Each filter pairs a row predicate with a caption format that receives the number of
			// matching rows.
			Filters.Add(new TableFilter<DevicesTableItem>
			{
				GetIsVisible = x => x.ItemType == ResourceType.DeviceGroup,
				ComposeText = count => string.Format(Garvanex.Shell.Properties.Resources.DevicesTableViewModel_Filters_DeviceGroup_Format, count)
			});
			Filters.Add(new TableFilter<DevicesTableItem>
			{
				GetIsVisible = x => x.ItemType == ResourceType.Device,
				ComposeText = count => string.Format(Garvanex.Shell.Properties.Resources.DevicesTableViewModel_Filters_Device_Format, count)
			});
			// Registered only when the replication feature is enabled, so the filter list varies
			// by installation.
			if (Globals.Features.Contains(Feature.Replication))
			{
				Filters.Add(new TableFilter<DevicesTableItem>
				{
					GetIsVisible = x => x.IsReplication,
					ComposeText = count => string.Format(Garvanex.Shell.Properties.Resources.DevicesTableViewModel_Filters_IsReplication_Format, count)
				});
			}
			if (Globals.Features.Contains(Feature.ParentId))
			{
				// The ItemType check comes first and && short-circuits, so the cast to Device
				// never runs for group rows; the filter counts devices whose ParentId is 0.
				Filters.Add(new TableFilter<DevicesTableItem>
				{
					GetIsVisible = x => x.ItemType == ResourceType.Device && ((Device)x.Resource).ParentId == 0,
					ComposeText = count => string.Format(Garvanex.Shell.Properties.Resources.DevicesTableViewModel_Filters_DeviceNoParentId_Format, count)
				});
			}
			// Runs after every filter, including the feature-dependent ones, has been added.
			UpdateFilters();

			// Marked as the default action; its restriction names both device and device-channel
			// object types.
			Actions.Add(new UserAction(ExecuteCreateDeviceCommand)
			{
				Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.Device).NewItemCommandTitle,
				ActionType = UserActionType.Create,
				IsDefault = true,
				Restrictions =
				{
					new ObjectTypesRestriction(CSObjectTypes.Device, CSObjectTypes.DeviceChannel)
				}
			});
			Actions.Add(new UserAction(ExecuteCreateGroupCommand)
			{
				Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.DeviceGroup).NewItemCommandTitle,
				ActionType = UserActionType.Create,
				Restrictions =
				{
					new ObjectTypesRestriction(CSObjectTypes.DeviceGroup)
				}
			});
			if (Globals.Features.Contains(Feature.AddMultipleDevices))
			{
				Actions.Add(new UserAction(ExecuteCreateMultipleIpDevicesCommand)
				{
					Text = Garvanex.Shell.Properties.Resources.DevicesTableViewModel_Actions_CreateMultipleIpDevices_Text,
					ActionType = UserActionType.Create,
					Restrictions =
					{
						new ObjectTypesRestriction(CSObjectTypes.Device, CSObjectTypes.DeviceChannel)
					}
				});
			}

			Actions.Add(new UserAction(ExecutePerformDeviceAutodiscoveryCommand)
			{
				Text = Garvanex.Shell.Properties.Resources.DevicesTableViewModel_Actions_DeviceAutodiscovery_Text,
				ActionType = UserActionType.Create,
				Restrictions =
				{
					new ObjectTypesRestriction(CSObjectTypes.Device, CSObjectTypes.DeviceChannel)
				}
			});

			// Kept so the selection handler can change its caption.
			_editAction = AddDefaultEditAction();

			AddAssignGroupAction(ResourceType.Device);

			// Enabled only while CanExecuteAssignServerCommand finds a qualifying selected device.
			Actions.Add(new UserAction(ExecuteAssignServerCommand, CanExecuteAssignServerCommand)
			{
				Text = Garvanex.Shell.Properties.Resources.Utils_AssignServer_TableCaption,
				ActionType = UserActionType.Other
			});

			AddRemoveFromGroupAction();

			// Besides its can-execute check, this action requires the device configuration
			// permission.
			Actions.Add(new UserAction(ExecuteNavigateToChannelsCommand, CanExecuteNavigateToChannelsCommand)
			{
				Text = Garvanex.Shell.Properties.Resources.DevicesTableViewModel_Actions_NavigateToChannels_Text,
				ActionType = UserActionType.Navigation,
				Restrictions =
				{
					new UserPermissionsRestriction(AdminPermissions.CanConfigureDevices)
				}
			});

			AddDefaultDeleteAction();

			SelectedItemsChanged += DevicesTableViewModel_SelectedItemsChanged;
		}

		#endregion // Constructors

		#region Methods

		/// <summary>
		/// Fetches devices, groups and resources in one request; returns null rather than an empty
		/// list when the reader yields no set. Group rows come first, then device rows, and each
		/// device row also receives the resource map.
		/// </summary>
		public override IList<DevicesTableItem> GetResourceData()
		{
			var result = new List<DevicesTableItem>();

			EntitySet data = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
			{
				CSObjectTypes.Device,
				CSObjectTypes.DeviceGroup, CSObjectTypes.Resource
			});

			if (data == null)
				return null;

			EntityMap<Resource> resources = data.GetEntityMap<Resource>();
			EntityMap<Device> devices = data.GetEntityMap<Device>();
			EntityMap<DeviceGroup> groups = data.GetEntityMap<DeviceGroup>();

			result.AddRange(groups.Select(x => new DevicesTableItem(x.Value)));
			result.AddRange(devices.Select(x => new DevicesTableItem(x.Value, resources)));

			return result;
		}

		/// <summary>
		/// With 0 selected this is false, and with 1 it defers to the base rule. With several,
		/// every row must be a device whose own edit command can execute, so two devices plus one
		/// group gives false.
		/// </summary>
		protected override bool CanExecuteEditSelectedItemCommand()
		{
			if (SelectedCount == 0)
				return false;

			if (SelectedCount == 1)
				return base.CanExecuteEditSelectedItemCommand();

			return !GetSelectedItems().Any(x => x.ItemType != ResourceType.Device || !GetEditCommandForItem(x).CanExecute(x));
		}

		/// <summary>
		/// async void, so nothing awaits it. Several selected devices are loaded together into one
		/// DevicesDialogViewModel inside a DeviceView, and the table reloads only when the dialog
		/// succeeds.
		/// </summary>
		protected override async void ExecuteEditSelectedItemCommand()
		{
			if (SelectedCount == 1)
			{
				base.ExecuteEditSelectedItemCommand();
			}
			else
			{
				var devices = new List<DevicesTableItem>(GetSelectedItems());
				var selectedDevices = new List<Device>(devices.Select(x => x.Device));

				var deviceView = new DeviceView();

				var devicesDialogViewModel = new DevicesDialogViewModel();
				deviceView.ViewModel = devicesDialogViewModel;
				devicesDialogViewModel.DeviceViewModel.Load(selectedDevices);

				ViewDialogResult result = DialogUtils.ShowDialogView(deviceView);
				if (result.IsSuccess)
				{
					await RefreshDataAsync();
				}
			}
		}

		/// <summary>
		/// False without a license. Otherwise the active channel count plus count must not exceed
		/// the licensed channel count: with 16 licensed and 15 active, 15+1=16 passes, but with 16
		/// active, 17 fails. Every caller here uses the default count of 1.
		/// </summary>
		private bool CanAddDevices(int count = 1)
		{
			if (Globals.License == null)
				return false;

			int activeChannelCount = Globals.CurrentSession.DataManager.Do(x => x.GetActiveChannelCount()) + count;
			return Globals.License.ChannelCount >= activeChannelCount;
		}

		/// <summary>
		/// Selected devices flagged as replication gateways are excluded, and selected groups are
		/// ignored.
		/// </summary>
		private bool CanExecuteAssignServerCommand()
		{
			IEnumerable<DevicesTableItem> selectedDevices = Items
				.Where(x => x.IsSelected && x.ItemType == ResourceType.Device && !x.Device.ConfigFlags.HasAnyFlag(DeviceModelCapabilities.ReplicationGateway));
			return selectedDevices.Any();
		}

		private bool CanExecuteNavigateToChannelsCommand()
		{
			// Enabled only for exactly one selected device; selected groups do not count against
			// that.
			IEnumerable<DevicesTableItem> selected = Items.Where(x => x.IsSelected && x.ItemType == ResourceType.Device);
			return selected.Count() == 1;
		}

		private void DevicesTableViewModel_SelectedItemsChanged(object sender, EventArgs e)
		{
			// "Edit" for zero or one selected item, "Bulk edit" for two or more.
			_editAction.Text = (SelectedCount < 2) ? Garvanex.Shell.Properties.Resources.DevicesTableViewModel_SelectedItemsChanged_Edit : Garvanex.Shell.Properties.Resources.DevicesTableViewModel_SelectedItemsChanged_BulkEdit;
		}

		private async void ExecuteAssignServerCommand()
		{
			// Uses the same filter as CanExecuteAssignServerCommand. The query is lazy, so it is
			// evaluated inside AssignServer, and a reload follows only when that call returns
			// true.
			IEnumerable<Device> selectedDevices = Items.Where(x => x.IsSelected && x.ItemType == ResourceType.Device && !x.Device.ConfigFlags.HasAnyFlag(DeviceModelCapabilities.ReplicationGateway)).Select(x => (Device)x.Resource);

			if (Utils.AssignServer(selectedDevices))
			{
				await RefreshDataAsync();
			}
		}

		private void ExecuteCreateDeviceCommand()
		{
			// The license check runs before any dialog opens, and a failure shows a warning
			// instead.
			if (!CanAddDevices())
			{
				DialogUtils.ShowWarning(Garvanex.Properties.Resources.DevicesTableViewModel_ExecuteCreateDeviceCommand_TooManyDevices);
				return;
			}

			// The new device is created in the current context's parent group.
			CsObjectViewDialogResult result = Utils.CreateResource<Device>(new ResourceContext { ParentGroup = Context.ParentGroup });
			ProcessResult(result);
		}

		private void ExecuteCreateGroupCommand()
		{
			CsObjectViewDialogResult result = Utils.CreateResource<DeviceGroup>(new ResourceContext { ParentGroup = Context.ParentGroup });
			ProcessResult(result);
		}

		private async void ExecuteCreateMultipleIpDevicesCommand()
		{
			if (!CanAddDevices())
			{
				DialogUtils.ShowWarning(Garvanex.Properties.Resources.DevicesTableViewModel_ExecuteCreateDeviceCommand_TooManyDevices);
				return;
			}

			ViewDialogResult result = Utils.CreateMultipleIpDevices();

			// The dialog result is tested directly as a condition, so a true result triggers the
			// reload.
			if (result)
			{
				await RefreshDataAsync();
			}
		}

		private void ExecuteNavigateToChannelsCommand()
		{
			// Takes the first selected device; the null guard covers a call made when no device is
			// selected.
			DevicesTableItem selectedDevice = Items.FirstOrDefault(x => x.IsSelected && x.ItemType == ResourceType.Device);

			if (selectedDevice == null)
				return;

			ChangeView(ViewType.Channels, new[] { selectedDevice });
		}

		private async void ExecutePerformDeviceAutodiscoveryCommand()
		{
			if (!CanAddDevices())
			{
				DialogUtils.ShowWarning(Garvanex.Properties.Resources.DevicesTableViewModel_ExecuteCreateDeviceCommand_TooManyDevices);
				return;
			}

			// Uses the same license gate as the other create actions; a reload follows only on a
			// true result.
			DeviceAutoDiscoveryResult result = Utils.PerformDeviceAutodiscovery();

			if (result)
			{
				await RefreshDataAsync();
			}
		}

		/// <summary>
		/// For each selected item, reads every DeviceChannel from the data reader and keeps those
		/// whose ParentId matches the item's Id, then flattens the groups. The query is lazy, so
		/// the reader is queried once per selected item while the loop runs.
		/// </summary>
		private void FillDeleteRequest(UpdateRequest request, IList<DevicesTableItem> selectedItems, bool removeChannels)
		{
			IEnumerable<DeviceChannel> selectedChannels = selectedItems
				.Select(item => ((SortedDictionary<int, DeviceChannel>)Globals.CurrentSession.DataReader.GetData<DeviceChannel>())
				.Values.Where(x => x.ParentId == item.Resource.Id))
				.SelectMany(c => c as IList<DeviceChannel> ?? c.ToList());

			foreach (var channel in selectedChannels)
			{
				// invalidate object in local datareader cache
				channel.ParentId = 0;
				// The update object is added before any delete object, so each channel is sent
				// detached from its parent before its deletion when removeChannels is true.
				request.UpdateRequestObjects.Add(channel.ToUpdateRequestObject());
				if (removeChannels)
				{
					request.UpdateRequestObjects.Add(channel.ToDeleteRequestObject());
				}
			}
		}

		#endregion
	}
}
