/*
 * Collects the devices and channels that the add page makes, keeping them both in bindable lists
 * and in a local entity set for the two types. PersistedSet holds copies of the cached devices and
 * channels from the current session. Save is enabled only while at least one device exists and the
 * start address parses. It gives the devices addresses, port and login, sends every device and
 * channel in one create request, and closes with true only when the result is not null and its
 * error code is 0. Remove all empties both the lists and the local maps, and Cancel closes with
 * false.
 */
using System.Linq;
using System.Net;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.Wizards.MultipleDevices.Pages.AddDevices;

namespace Garvanex.Shell.Views.Wizards.MultipleDevices
{
    /// <summary>
    /// Adds several IP devices at once: the devices (and their channels) are made from a model
    /// on the add page, then Save gives them consecutive addresses from the start address, with one
    /// port and login, and creates them on the server in one request.
    /// </summary>
    public class MultipleDeviceViewModel : DialogViewModel
    {
        /// <summary>
        /// These are the defaults the dialog shows before the user edits them.
        /// </summary>
        private string _startAddress = "192.168.0.1";
        private int _port = 80;
        private string _username = string.Empty;
        private string _password = string.Empty;

        public MultipleDeviceViewModel()
        {
            Caption = Garvanex.Shell.Properties.Resources.SmallBusinessWizardViewModel_Device_Caption;
            Devices = new UiBindingList<CentralServer.Device>();
            Channels = new UiBindingList<DeviceChannel>();
            ResourceUniqueStringsManager = new ResourceUniqueStringsManager { ResourceTitleUniquenssStrategy = new ResourceNamingStrategy() };
            var types = new[] { CSObjectTypes.Device, CSObjectTypes.DeviceChannel };
            // PersistedSet holds what the server already has; LocalSet starts empty and is filled
            // only by AddDevice and AddChannel.
            PersistedSet = Globals.CurrentSession.DataReader.CopyFromCache(types);
            LocalSet = ServerDataExtensions.CreateEntitySet(types);
            // Titles are counted through the sets' indices, so both sets are indexed.
            foreach (var map in PersistedSet.Values.Concat(LocalSet.Values))
                map.CreateIndices();
            // Made after the lists and sets, so all of them exist when this instance is handed
            // over.
            AddDevicesViewModel = new AddDevicesViewModel(this);

            // The same test drives RemoveAllCommand below, minus the address check: Remove all
            // needs only a device.
            var saveCommand = new HardCommand(ExecuteSaveCommand, () => Devices.Count > 0 && IsValidStartAddress);
            SaveCommand = saveCommand;
            RegisterCommand(saveCommand);

            var removeAllCommand = new HardCommand(ExecuteRemoveAllCommand, () => Devices.Count > 0);
            RemoveAllCommand = removeAllCommand;
            RegisterCommand(removeAllCommand);

            var cancelCommand = new HardCommand(() => Close(false));
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);

            // Runs for every change to the device list, including adds, removals and Clear.
            Devices.ListChanged += (sender, e) => Update();
        }

        public UiBindingList<CentralServer.Device> Devices { get; private set; }

        public UiBindingList<DeviceChannel> Channels { get; private set; }

        public ResourceUniqueStringsManager ResourceUniqueStringsManager { get; private set; }

        public EntitySet PersistedSet { get; private set; }

        public EntitySet LocalSet { get; private set; }

        public AddDevicesViewModel AddDevicesViewModel { get; private set; }

        public ICommand SaveCommand { get; private set; }

        public ICommand RemoveAllCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public string StartAddress
        {
            get { return _startAddress; }
            // Update runs on every assignment, even when the value does not change.
            set { SetProperty2(ref _startAddress, value, "StartAddress"); Update(); }
        }

        public int Port
        {
            get { return _port; }
            set { SetProperty2(ref _port, value, "Port"); }
        }

        public string Username
        {
            get { return _username; }
            set { SetProperty2(ref _username, value, "Username"); }
        }

        public string Password
        {
            get { return _password; }
            set { SetProperty2(ref _password, value, "Password"); }
        }

        /// <summary>
        /// IPAddress.TryParse accepts IPv6 text as well as IPv4.
        /// </summary>
        public bool IsValidStartAddress
        {
            get
            {
                IPAddress address;
                return IPAddress.TryParse(StartAddress, out address);
            }
        }

        /// <summary>
        /// The map keeps one entry per Id, but the list appends on every call. A second device with
        /// the same Id replaces the first in the map while both stay in Devices.
        /// </summary>
        public void AddDevice(CentralServer.Device device)
        {
            LocalSet.GetEntityMap<CentralServer.Device>().AddOrUpdateObject(device.Id, device);
            Devices.Add(device);
        }

        public void AddChannel(DeviceChannel channel)
        {
            LocalSet.GetEntityMap<DeviceChannel>().AddOrUpdateObject(channel.Id, channel);
            Channels.Add(channel);
        }

        private void ExecuteRemoveAllCommand()
        {
            // Only new items go; PersistedSet is left as it is.
            Devices.Clear();
            Channels.Clear();
            LocalSet.GetEntityMap<CentralServer.Device>().Clear();
            LocalSet.GetEntityMap<DeviceChannel>().Clear();
        }

        /// <summary>
        /// The n-th device gets the start address plus n, the port and the login; all devices and
        /// channels go to the server in one request.
        /// </summary>
        private void ExecuteSaveCommand()
        {
            IPAddress address;
            // The same check the command's enabled state uses; when parsing fails, nothing is sent
            // and the dialog stays open.
            if (!IPAddress.TryParse(StartAddress, out address))
            {
                return;
            }
            var request = new UpdateRequest();
            for (int i = 0; i < Devices.Count; i++)
            {
                var device = Devices[i];
                device.Host = address.Increment(i).ToString();
                device.Port = Port;
                device.Username = Username;
                device.Password = Password;
                // The device's parent id is used as its server id.
                device.ServerId = device.ParentId;
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, device));
            }
            foreach (var channel in Channels)
            {
                // This runs after the device loop, so the matching device already carries its
                // ServerId; a channel whose ParentId matches no device in the list gets 0.
                var device = Devices.FirstOrDefault(x => x.Id == channel.ParentId);
                channel.ServerId = device != null ? device.ServerId : 0;
                // Every channel is put in the continuous recording group, whatever it had before.
                channel.RecordingGroupId = SystemId.RecordingConfigContinuousRecording;
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, channel));
            }
            var result = Utils.UpdateObjects(request);
            // On failure the dialog stays open and the devices keep the hosts and login just given
            // them, so Save can be run again.
            if (result == null || result.ErrorCode != 0)
            {
                return;
            }
            Close(true);
        }
    }
}
