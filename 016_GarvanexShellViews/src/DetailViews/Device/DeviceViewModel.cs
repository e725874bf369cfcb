/*
 * Edits a CentralServer.Device and lists its channels as related items. The constructor registers
 * the Details page, two pages whose visibility depends on the Details view model's device model,
 * and the apply command. Load keeps the device and refreshes the cached channel data;
 * FillObjectRequestEx requests channels along with the device; GetRelatedItemsActions reads that
 * cache through its ParentId index.
 */
using System.Collections.Generic;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Views.DetailViews.Shared.Groups;
using Garvanex.Shell.Views.TableViews;
using Garvanex.Views;
using ObjectResult = CentralServer.ObjectResult;

namespace Garvanex.Shell.Views.DetailViews.Device
{
	using Data;

	public class DeviceViewModel : ResourceViewModel<CentralServer.Device>
	{
		/// <summary>
		/// Set by Load and read by GetRelatedItemsActions, so Load has to run first.
		/// </summary>
		private CentralServer.Device _device;

		public DeviceViewModel()
		{
			PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));

			// The network page shows only when the Details view model has a device model whose
			// capabilities include SupportsNetwork; the lookup runs each time visibility is
			// checked.
			PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.DeviceNetwork)
											{
												IsVisibleDelegate =() =>
																  {
																	  var deviceViewModel = (DeviceDetailViewModel)PageViewModelInfos[PageViewType.Details].ViewModel;

																	  return deviceViewModel.DeviceModel != null
																			 && deviceViewModel.DeviceModel.Capabilities.HasFlag(DeviceModelCapabilities.SupportsNetwork);
																  }
											});

			// The channels page needs only a device model, with no capability check.
			PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.DeviceChannels){
												IsVisibleDelegate = () =>
																  {
																	  var deviceViewModel = (DeviceDetailViewModel)PageViewModelInfos[PageViewType.Details].ViewModel;
																	  return deviceViewModel.DeviceModel != null;
																  }
											});
			var applyCommand = new HardCommand(ExecuteApplyCommand, CanExecuteApplyCommand);
			RegisterCommand(applyCommand);
			ApplyCommand = applyCommand;
		}
        public DeviceDetailViewModel DeviceDetailViewModel
        {
            get
            {
                return (DeviceDetailViewModel)PageViewModelInfos[PageViewType.Details].ViewModel;
            }
        }

		protected override void Load(CentralServer.Device resource, ObjectResult response)
		{
			_device = resource;
			// Related items stay off while IsNew reports the device as new.
			ShowRelatedItems = !_device.IsNew();
            // The refresh lets GetRelatedItemsActions read current channels from the cache.
            Globals.CurrentSession.DataReader.Refresh<CentralServer.DeviceChannel>();
			UpdateState();
		}

        protected override CentralServer.Device GetNewItem()
        {
            // A new device takes its Id from the session's object factory and the current server's
            // Id as its ParentId.
            var item = new CentralServer.Device
            {
                Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                ParentId = Globals.CurrentSession.Server.Id
            };

            return item;
        }

        protected override void FillObjectRequestEx(ObjectRequestEx request)
        {
            base.FillObjectRequestEx(request);
            request.ObjectTypes.Add(CSObjectTypes.DeviceChannel);
        }

		public override IList<UserAction> GetRelatedItemsActions()
		{
			// Returns null when pending changes can't be applied. Example: device Id 7 with
			// channels keyed 12 and 15 under that Id in the ParentId index gives two edit actions;
			// no channels, or a new device, gives one no-related-object action.
			if (!EnsureChangesApplied())
				return null;
		    var actions = new List<UserAction>();
			var deviceChannelMap = Globals.CurrentSession.DataReader.GetCachedData<CentralServer.DeviceChannel>();
			var index = deviceChannelMap.Indices[
				ReflectionHelpers.GetPropertyName<CentralServer.DeviceChannel, int>(x => x.ParentId)];

			if (!_device.IsNew())
			{
				var deviceChannelKeys= index.GetKeys(_device.Id);
				foreach (int key in deviceChannelKeys)
				{
					var channel = deviceChannelMap[key];
					actions.Add(CreateEditRelatedObjectAction(channel));
				}
			}

			if (actions.Count == 0)
				actions.Add(CreateNoRelatedObjectAction());

			return actions;
		}
	}
}
