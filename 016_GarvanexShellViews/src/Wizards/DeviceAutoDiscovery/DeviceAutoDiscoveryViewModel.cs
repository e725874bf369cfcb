/*
 * Runs a network device search through the central server and turns the chosen results into new
 * devices and channels. The constructor copies the server's devices and channels into PersistedSet
 * and makes an empty LocalSet for found devices, indexing both. It then builds the grid over Items
 * and the three commands. Start scan clears earlier results, runs the search on a background task
 * and posts the results back to the creating thread. Add validates the chosen rows and sends one
 * create request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery.Grids;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery
{
    /// <summary>
    /// Asks the central server to search the network for devices, shows what it found and creates
    /// the chosen devices with their chosen channels. Ids come from the object factory.
    /// </summary>
    public class DeviceAutoDiscoveryViewModel : DialogViewModel
    {
        /// <summary>The ports the search tries at each address: RTSP and HTTP.</summary>
        public static readonly int[] SearchPorts = { 554, 80 };

        private readonly System.Threading.SynchronizationContext _context;
        private bool _isSearching;

        public DeviceAutoDiscoveryViewModel()
        {
            Caption = Garvanex.Shell.Properties.Resources.SmallBusinessWizardViewModel_Device_Caption;
            Result = new DeviceAutoDiscoveryResult();
            // Captured on the constructing thread, so search results are handled there rather than
            // on the task's thread.
            _context = System.Threading.SynchronizationContext.Current;

            var session = Globals.CurrentSession;
            Server = session.Server;
            ActiveConnection = session.Connection;
            ResourceUniqueStringsManager = new ResourceUniqueStringsManager { ResourceTitleUniquenssStrategy = new ResourceNamingStrategy() };
            var types = new[] { CSObjectTypes.Device, CSObjectTypes.DeviceChannel };
            PersistedSet = session.DataReader.CopyFromCache(types);
            LocalSet = ServerDataExtensions.CreateEntitySet(types);
            // Titles are counted through the sets' indices, so both sets are indexed.
            foreach (var map in PersistedSet.Values.Concat(LocalSet.Values))
                map.CreateIndices();
            Devices = PersistedSet.GetEntityMap<CentralServer.Device>().Values.ToList();

            Items = new BindingList<DeviceGridItem>();
            TableViewModel = new GridViewModel<DeviceGridItem>(Items);

            // Scanning is disabled while a search runs; adding also needs at least one selected
            // row.
            var startScanCommand = new HardCommand(ExecuteStartScanCommand, () => !IsSearching);
            StartScanCommand = startScanCommand;
            RegisterCommand(startScanCommand);

            var addCommand = new HardCommand(ExecuteAddCommand, () => !IsSearching && Items.Any(x => x.IsSelected));
            AddCommand = addCommand;
            RegisterCommand(addCommand);

            var cancelCommand = new HardCommand(() => Close(false));
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);

            // Update runs on every list change, such as rows added by a search or cleared by a new
            // one.
            Items.ListChanged += (sender, e) => Update();
        }

        public DeviceAutoDiscoveryResult DeviceAutoDiscoveryResult
        {
            get { return (DeviceAutoDiscoveryResult)Result; }
        }

        public IResource Server { get; private set; }

        public GarvanexConnection ActiveConnection { get; private set; }

        public ResourceUniqueStringsManager ResourceUniqueStringsManager { get; private set; }

        /// <summary>The devices and channels the server holds.</summary>
        public EntitySet PersistedSet { get; private set; }

        /// <summary>The devices and channels found in this search.</summary>
        public EntitySet LocalSet { get; private set; }

        public List<CentralServer.Device> Devices { get; private set; }

        public BindingList<DeviceGridItem> Items { get; private set; }

        public GridViewModel<DeviceGridItem> TableViewModel { get; private set; }

        public ICommand StartScanCommand { get; private set; }

        public ICommand AddCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public bool IsSearching
        {
            get { return _isSearching; }
            private set { SetProperty2(ref _isSearching, value, "IsSearching"); }
        }

        /// <summary>The running search, for callers that wait for it.</summary>
        public Task SearchTask { get; private set; }

        private void ExecuteStartScanCommand()
        {
            // The local maps are emptied along with the rows, so devices from an earlier search no
            // longer count when titles are made unique.
            Items.Clear();
            LocalSet.GetEntityMap<CentralServer.Device>().Clear();
            LocalSet.GetEntityMap<DeviceChannel>().Clear();
            IsSearching = true;
            // Without a server, the id sent is 0.
            var serverId = Server != null ? Server.Id : 0;
            // The search runs on a thread-pool task. A faulted task yields null, which gives no
            // rows, and Post hands the result to the captured thread.
            SearchTask = Task.Factory.StartNew(() => Globals.CurrentSession.DataManager.Do(x => x.SearchNetworkDevices(serverId, SearchPorts)))
                .ContinueWith(x => Post(() => OnSearchCompleted(x.IsFaulted ? null : x.Result)));
        }

        /// <summary>
        /// Adds a row per found device; its device joins the local set so titles stay unique.
        /// </summary>
        public void OnSearchCompleted(IEnumerable<NetworkDevicesSearchDevice> devices)
        {
            // Null means no results to add. Either way IsSearching is reset at the end, so the
            // scan command's condition holds again.
            foreach (var found in devices ?? Enumerable.Empty<NetworkDevicesSearchDevice>())
            {
                var item = new DeviceGridItem(found, this);
                LocalSet.GetEntityMap<CentralServer.Device>().AddOrUpdateObject(item.Device.Id, item.Device);
                // A renamed row changes its device in place; the local index follows the new title.
                item.PropertyChanged += (sender, e) => LocalSet.GetEntityMap<CentralServer.Device>().UpdateObject(item.Device.Id, item.Device);
                Items.Add(item);
            }
            IsSearching = false;
        }

        private void Post(System.Action action)
        {
            // Without a captured context, the action runs at once on the continuation's thread.
            if (_context != null)
                _context.Post(x => action(), null);
            else
                action();
        }

        /// <summary>
        /// Creates the selected devices and their selected channels in one request.
        /// </summary>
        private void ExecuteAddCommand()
        {
            var selected = Items.Where(x => x.IsSelected).ToList();
            // One invalid selected row stops the whole add: the grid shows the error and nothing
            // is sent.
            if (selected.Any(x => !x.Validate()))
            {
                TableViewModel.ActivateError();
                return;
            }
            var request = new UpdateRequest();
            int channelCount = 0;
            foreach (var item in selected)
            {
                // A device with no parent goes under the dialog's server, or under 0 without one,
                // and its ServerId follows. For example, ParentId 0 with server 5 gives ParentId 5
                // and ServerId 5, and its selected channels get ServerId 5.
                item.Device.ParentId = item.Device.ParentId != 0 ? item.Device.ParentId : (Server != null ? Server.Id : 0);
                item.Device.ServerId = item.Device.ParentId;
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, item.Device));
                foreach (var channel in item.Channels.Where(x => x.IsSelected))
                {
                    channel.DeviceChannel.ServerId = item.Device.ServerId;
                    request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, channel.DeviceChannel));
                    channelCount++;
                }
            }
            // All devices and channels go in one request. For example, two devices with three and
            // one selected channels make six objects and a ChannelCount of 4.
            var result = Utils.UpdateObjects(request);
            // On a null result or an error code, the dialog stays open and the result counts stay
            // unset. The device fields changed above stay changed.
            if (result == null || result.ErrorCode != 0)
            {
                return;
            }
            DeviceAutoDiscoveryResult.DevicesCount = selected.Count;
            DeviceAutoDiscoveryResult.ChannelCount = channelCount;
            Close(true);
        }
    }
}
