/*
 * Represents one device found by auto-discovery as a row in the wizard grid. The constructor
 * builds a new Device from the search result and fills the model choices. It preselects the first
 * autodetected model and marks the row as a duplicate or suspicious by comparing it with the view
 * model's existing devices. Assigning ModelId is the central step: it loads the cached model,
 * copies its capabilities into ConfigFlags, composes a unique title, copies credentials and port,
 * and rebuilds the channel rows. Two shared static validators supply the grid's critical and
 * warning messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Controls.Helpers;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Validation;
using Garvanex.Infrastructure.Validation.Generic;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views.Grids;
using DevExpress.XtraEditors.DXErrorProvider;
using ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType;

namespace Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery.Grids
{
    public class DeviceGridItem : ValidatableGridItem
    {
        /// <summary>
        /// Critical rules shared by every instance; each rule is keyed by the property that shows
        /// the error and evaluates the item passed in.
        /// </summary>
        private static readonly Validator<DeviceGridItem> FoundDevicesGridItemValidator;
        /// <summary>
        /// Warning-only rules, checked after the critical ones, so their messages never change
        /// whether a row counts as invalid.
        /// </summary>
        private static readonly Validator<DeviceGridItem> FoundDevicesGridItemWarningValidator;

        private readonly IResource _server;
        /// <summary>
        /// Host of the active connection, or a resource placeholder; it is used in titles of models
        /// without the NetworkAttachedDisk capability.
        /// </summary>
        private readonly string _serverHost;

        /// <summary>
        /// Null while ModelId is 0; the ModelId setter keeps it in step with Device.ModelId.
        /// </summary>
        private Garvanex.Data.DeviceModelWrapper _deviceModel;

        private bool _isSelected;
        /// <summary>
        /// Set once the user gives a title that differs from the composed default, so later model
        /// changes stop overwriting it.
        /// </summary>
        private bool _isTitleUpdated;

        static DeviceGridItem()
        {
            FoundDevicesGridItemValidator = new Validator<DeviceGridItem>();
            FoundDevicesGridItemValidator.AddRule(x => x.DeviceTitle, x => !string.IsNullOrWhiteSpace(x.DeviceTitle), x => Resources.DeviceGridItem_TitleField_Error);
            // The title must occur exactly once across the persisted and local sets, so a count of
            // zero fails as well as a count of two or more.
            FoundDevicesGridItemValidator.AddRule(x => x.DeviceTitle, x =>
                                                                      x.ParentViewModel.ResourceUniqueStringsManager.ValueCount<Device>(
                                                                          new[] { x.ParentViewModel.PersistedSet, x.ParentViewModel.LocalSet },
                                                                          "Title",
                                                                          x.DeviceTitle) == 1, x => Resources.DeviceGridItem_TitleField_Duplicated_Error);
            // Host rules apply only to network devices; the empty check comes first so an empty
            // host gets its own message rather than the invalid-format one.
            FoundDevicesGridItemValidator.AddRule(x => x.Host, x => !x.IsNetworkDevice || (!string.IsNullOrWhiteSpace(x.Host)), x => Resources.DeviceGridItem_HostField_Empty_Error);
            FoundDevicesGridItemValidator.AddRule(x => x.Host, x => !x.IsNetworkDevice || (ValidationHelpers.IsValidHostName(x.Host) || ValidationHelpers.IsValidIpAddress(x.Host)), x => Resources.DeviceGridItem_HostField_Invalid_Error);
            // Keyed on ImageType, the icon column; an unselected row always passes, and a selected
            // row needs at least one selected channel.
            FoundDevicesGridItemValidator.AddRule(x => x.ImageType, x => !x.IsSelected || x.Channels.Any(c => c.IsSelected), x => Resources.DeviceGridItem_CannelsCountField_Error);
            FoundDevicesGridItemValidator.AddRule(x => x.ModelId, x => x.ModelId != 0, x => Resources.DeviceGridItem_ModelField_Error);

            FoundDevicesGridItemWarningValidator = new Validator<DeviceGridItem>();
            // Also keyed on ImageType, so for that column a critical channel error hides this
            // warning, because GetPropertyError returns at the first critical failure.
            FoundDevicesGridItemWarningValidator.AddRule(x => x.ImageType, x => !x.IsSuspicious, x => string.Format(Resources.DeviceGridItem_DeviceMatching_Error_Format, x.SuspeciousMatch.Count));
        }

        public DeviceGridItem(NetworkDevicesSearchDevice networkDevicesSearchDevice, DeviceAutoDiscoveryViewModel parentViewModel)
            : base(FoundDevicesGridItemValidator)
        {
            // The device gets a fresh Id at once, because channel rows built later use it as their
            // ParentId.
            Device = new Device { Id = Globals.CurrentSession.ObjectFactory.GetNextId(), HardwareId = networkDevicesSearchDevice.HardwareId };
            _server = parentViewModel.Server;

            Channels = new UiBindingList<ChannelsGridItem>();
            ImageType = ResourceType.Device.GetImageType();
            NetworkDevicesSearchDevice = networkDevicesSearchDevice;
            ParentViewModel = parentViewModel;
            Models = new List<CategorizedDeviceModel>();

            Host = networkDevicesSearchDevice.Address;
            _serverHost = ParentViewModel.ActiveConnection != null ? ParentViewModel.ActiveConnection.Host : Resources.DeviceGridItem_ActiveConnection_UnknownHost;

            // Maps each model reported by the search to the cached model whose DriverData equals
            // it; reported models with no cached match are dropped, and the search order is kept.
            var dillerModels = NetworkDevicesSearchDevice.Models
                .Select(networkDevicesSearchDeviceModel => Globals.CurrentSession.DataReader.GetCachedDataDirect<Garvanex.Data.DeviceModelWrapper>().Values
                .FirstOrDefault(x => x.DriverData == networkDevicesSearchDeviceModel.Model)).Where(model => model != null).ToList();

            foreach (var model in dillerModels)
                Models.Add(new CategorizedDeviceModel(model, CategorizedDeviceModel.Categories.Autodetected));

            {
                var vendorModels = new List<Garvanex.Data.DeviceModelWrapper>();
                // Vendor models exclude every model with any storage capability; a model can
                // appear once per matching vendor.
                foreach (var vendor in NetworkDevicesSearchDevice.Vendors)
                    vendorModels.AddRange(Globals.CurrentSession.DataReader.GetCachedDataDirect<Garvanex.Data.DeviceModelWrapper>().Values.Where(x => x.Vendor == vendor && !x.Capabilities.HasAnyFlag(DeviceModelCapabilities.NetworkStorage | DeviceModelCapabilities.DirectAttachedStorage | DeviceModelCapabilities.NetworkDAS)));
                foreach (var model in vendorModels)
                    Models.Add(new CategorizedDeviceModel(model, CategorizedDeviceModel.Categories.Vendors));

                // The None category lists every non-storage model again, so one model may appear
                // under several categories of Models.
                foreach (var model in Globals.CurrentSession.DataReader.GetCachedDataDirect<Garvanex.Data.DeviceModelWrapper>().Values.Where(x => !x.Capabilities.HasAnyFlag(DeviceModelCapabilities.NetworkStorage | DeviceModelCapabilities.DirectAttachedStorage | DeviceModelCapabilities.NetworkDAS)))
                    Models.Add(new CategorizedDeviceModel(model, CategorizedDeviceModel.Categories.None));

                // Assigning here runs the ModelId setter, which sets ConfigFlags and the title;
                // IsNetworkDevice and IsAttachedDevice below depend on those flags, and
                // ComposeDeviceTitle needs ParentViewModel, Host and _serverHost, which is why
                // they are set first.
                ModelId = dillerModels.FirstOrDefault() != null ? dillerModels.FirstOrDefault().Id : 0;

                List<Device> devicesInServerOrInSystemSourceMatch = null;
                // A network match shares the host or the hardware id; it is a duplicate when the
                // host matches and either the hardware id matches or it already belongs to this
                // server. For example, the same hardware id at another host is suspicious.
                if (IsNetworkDevice)
                {
                    var matchedDevices = parentViewModel.Devices.Where(x => x.Host == Host || x.HardwareId == HardwareId).ToList();
                    devicesInServerOrInSystemSourceMatch = matchedDevices.Where(x => x.Host == Host && (x.HardwareId == HardwareId || x.ParentId == _server.Id)).ToList();
                    SuspeciousMatch = matchedDevices.Except(devicesInServerOrInSystemSourceMatch).ToList();
                }

                // Attached devices are matched by hardware id alone, and the match counts as a
                // duplicate only when it sits on this server.
                if (IsAttachedDevice)
                {
                    var matchedDevices = parentViewModel.Devices.Where(x => x.HardwareId == HardwareId).ToList();
                    devicesInServerOrInSystemSourceMatch = matchedDevices.Where(x => x.HardwareId == HardwareId && x.ParentId == _server.Id).ToList();
                    SuspeciousMatch = matchedDevices.Except(devicesInServerOrInSystemSourceMatch).ToList();
                }

                // When neither capability flag is set, for example with no model found, both lists
                // stay null and both flags are false.
                IsDuplicate = devicesInServerOrInSystemSourceMatch != null && devicesInServerOrInSystemSourceMatch.Any();
                IsSuspicious = SuspeciousMatch != null && SuspeciousMatch.Any();
                // A row starts selected only when a model was found and no existing device matched
                // it in any way.
                IsSelected = ModelId != 0 && !IsDuplicate && !IsSuspicious;
            }
        }

        /// <summary>
        /// Existing devices that match only partly; its count fills the warning message.
        /// </summary>
        private List<Device> SuspeciousMatch { get; set; }
        public bool IsDuplicate { get; private set; }
        public bool IsSuspicious { get; private set; }
        public DeviceAutoDiscoveryViewModel ParentViewModel { get; private set; }
        public string ModelDisplayTitle => _deviceModel != null ? _deviceModel.GetDisplayTitle() : "";

        public int ModelId
        {
            get { return Device.ModelId; }
            set
            {
                // The follow-up work runs only when SetProperty reports that the stored value
                // changed.
                if (SetProperty(() => Device.ModelId, x => Device.ModelId = x, value, "ModelId"))
                {
                    if (Device.ModelId != 0)
                    {
                        // The indexer lookup expects the chosen id to be present in the cached
                        // model set.
                        _deviceModel = Globals.CurrentSession.DataReader.GetCachedDataDirect<Garvanex.Data.DeviceModelWrapper>()[Device.ModelId];
                        // Null when the user picks a model that the search did not report, and
                        // then the credential and port steps are skipped.
                        FoundModel = NetworkDevicesSearchDevice.Models.FirstOrDefault(x => x.Model == _deviceModel.DriverData);
                        Device.ConfigFlags = _deviceModel.Capabilities;

                        // A title the user edited is kept; otherwise the title is recomposed for
                        // the new model before channel titles are built from it.
                        if (!_isTitleUpdated)
                            Device.Title = ComposeDeviceTitle(_deviceModel);

                        var deviceChannels = new List<DeviceChannel>();
                        if (FoundModel != null)
                        {
                            // Only the first reported credential and port are used; when
                            // FoundModel is null the previous Username, Password and Port stay
                            // unchanged.
                            var foundCredential = FoundModel.Credentials.FirstOrDefault();
                            Username = foundCredential != null ? foundCredential.User : "";
                            Password = foundCredential != null ? foundCredential.Password : "";
                            Port = FoundModel.Ports.FirstOrDefault();

                            if (FoundModel.Channels.Count > 0)
                            {
                                // Discovered channels are ordered by Index and numbered Index + 1
                                // in titles; the number is shown only when there is more than one
                                // channel.
                                foreach (var foundModelChannel in FoundModel.Channels.OrderBy(x => x.Index))
                                {
                                    var deviceChannel = new DeviceChannel
                                    {
                                        Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                                        Title = _deviceModel.Title.ComposeDeviceChannelTitle(Device.Title, foundModelChannel.Index + 1, FoundModel.Channels.Count > 1),
                                        Index = foundModelChannel.Index,
                                        IndexData = foundModelChannel.IndexData,
                                        ParentId = Device.Id,
                                        SourceGuid = Guid.NewGuid(),
                                        RecordingGroupId = SystemId.RecordingConfigContinuousRecording
                                    };
                                    deviceChannels.Add(deviceChannel);
                                }
                            }
                        }

                        // The fallback builds channels from the model's ChannelCount; with a count
                        // of 4 it makes indices 0 to 3, titled 1 to 4, each with empty IndexData.
                        if (deviceChannels.Count == 0)
                        {
                            for (var i = 0; i < _deviceModel.ChannelCount; i++)
                            {
                                var deviceChannel = new DeviceChannel
                                {
                                    Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                                    Title = _deviceModel.Title.ComposeDeviceChannelTitle(Device.Title, i + 1, _deviceModel.ChannelCount > 1),
                                    Index = i,
                                    IndexData = string.Empty,
                                    ParentId = Device.Id,
                                    SourceGuid = Guid.NewGuid(),
                                    RecordingGroupId = SystemId.RecordingConfigContinuousRecording
                                };
                                deviceChannels.Add(deviceChannel);
                            }
                        }

                        // Rows are replaced wholesale, so channel selections made for the previous
                        // model are lost.
                        Channels.Clear();
                        foreach (var deviceChannel in deviceChannels)
                            Channels.Add(new ChannelsGridItem(this, deviceChannel));
                    }
                    else
                    {
                        Device.ConfigFlags = 0;
                        _deviceModel = null;
                        Channels.Clear();

                        // ComposeDeviceTitle(null) returns an empty string, and the DeviceTitle
                        // setter turns an empty value into that same empty default. The title ends
                        // up empty and _isTitleUpdated stays false.
                        if (!_isTitleUpdated)
                            DeviceTitle = ComposeDeviceTitle(_deviceModel);
                    }
                }
            }
        }

        public NetworkDevicesSearchDevice NetworkDevicesSearchDevice { get; private set; }

        public ImageType ImageType { get; private set; }

        public string Host
        {
            get { return Device.Host; }
            [UsedImplicitly]
            set { SetProperty(() => Device.Host, x => Device.Host = x, value, "Host"); }
        }

        public int Port
        {
            get { return Device.Port; }
            [UsedImplicitly]
            set { SetProperty(() => Device.Port, x => Device.Port = x, value, "Port"); }
        }

        public string Username
        {
            get { return Device.Username; }
            [UsedImplicitly]
            set { SetProperty(() => Device.Username, x => Device.Username = x, value, "Username"); }
        }

        public string Password
        {
            get { return Device.Password; }
            [UsedImplicitly]
            set { SetProperty(() => Device.Password, x => Device.Password = x, value, "Password"); }
        }

        /// <summary>
        /// Unlike the device-backed properties, selection lives only in this row and is not written
        /// to Device.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            [UsedImplicitly]
            set { SetField(ref _isSelected, value); }
        }

        public string ServerName
        {
            get
            {
                return Server != null ? Server.Title : Resources.Server_Title_Default;
            }
        }

        public int ServerId
        {
            get { return Device.ParentId; }
            set
            {
                // Server and ServerName derive from ParentId, so they are refreshed and announced
                // here; an id of 0 clears Server, and ServerName then falls back to the default
                // resource title.
                if (Device.ParentId != value)
                {
                    Device.ParentId = value;

                    Server = value != 0
                                 ? Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Server>(value)
                                 : null;
                    OnPropertyChanged(() => Server);
                    OnPropertyChanged(() => ServerName);
                }
            }
        }

        public CentralServer.Server Server { get; private set; }

        public NetworkDevicesSearchDeviceModel FoundModel { get; private set; }
        /// <summary>
        /// Both counts are computed on each read from the current channel rows.
        /// </summary>
        public int ChannelCount { get { return Channels.Count; } }
        public int SelectedChannelsCount { get { return Channels.Count(x => x.IsSelected); } }

        public string HardwareId { get { return Device.HardwareId; } }

        public string DeviceTitle
        {
            get { return Device.Title; }
            [UsedImplicitly]
            set
            {
                // If user clears the device item title replace it with default value
                var titleForDeviceModel = ComposeDeviceTitle(_deviceModel);
                // Only an exact empty string falls back to the default; a whitespace title is
                // stored and then fails the title validation rule.
                value = value == string.Empty ? titleForDeviceModel : value;

                if (SetProperty(() => Device.Title, x => Device.Title = x, value, "DeviceTitle"))
                {
                    // Setting the title back to the composed default clears the user-edited mark,
                    // so model changes can overwrite it again.
                    _isTitleUpdated = value != titleForDeviceModel;
                    // When the model is null, Channels has already been cleared, so this loop does
                    // not run and _deviceModel is not dereferenced.
                    foreach (var channel in Channels)
                        channel.ChannelName = _deviceModel.Title.ComposeDeviceChannelTitle(Device.Title, channel.DeviceChannel.Index + 1, Channels.Count > 1);
                    OnPropertyChanged(() => DeviceTitle);
                }
            }
        }

        public List<CategorizedDeviceModel> Models { get; private set; }

        public UiBindingList<ChannelsGridItem> Channels { get; private set; }

        public Device Device { get; private set; }

        /// <summary>
        /// Both device kinds read ConfigFlags, which only the ModelId setter sets, so both are
        /// false while no model is chosen.
        /// </summary>
        public bool IsNetworkDevice
        {
            get { return Device.ConfigFlags.HasFlag(DeviceModelCapabilities.NetworkAttachedDisk); }
        }

        public bool IsAttachedDevice
        {
            get { return Device.ConfigFlags.HasFlag(DeviceModelCapabilities.NetworkDAS); }
        }
        #region ValidatableGridItem members

        /// <summary>
        /// Shows only the first critical message for the property and returns; when there is none,
        /// all warning messages are joined.
        /// </summary>
        public override void GetPropertyError(string propertyName, ErrorInfo info)
        {
            var result = FoundDevicesGridItemValidator.Validate(this, propertyName);
            if (!result.IsValid)
            {
                info.ErrorText = result.ValidationErrors[0].Message;
                info.ErrorType = ErrorType.Critical;
                return;
            }

            result = FoundDevicesGridItemWarningValidator.Validate(this, propertyName);
            if (!result.IsValid)
            {
                info.ErrorText = string.Join(Environment.NewLine, result.ValidationErrors.Select(x => x.Message));
                info.ErrorType = ErrorType.Warning;
            }
        }

        /// <summary>
        /// The row-level text joins the critical messages and the warning messages, and the type
        /// takes the most severe level: Critical, then Warning, then None.
        /// </summary>
        public override void GetError(ErrorInfo info)
        {
            var criticalResult = FoundDevicesGridItemValidator.Validate(this);
            string criticalValidationErrors = string.Join(Environment.NewLine, criticalResult.ValidationErrors.Select(x => x.Message));
            var warningResult = FoundDevicesGridItemWarningValidator.Validate(this);
            string warningValidationErrors = string.Join(Environment.NewLine, warningResult.ValidationErrors.Select(x => x.Message));
            
            info.ErrorText = string.Join(Environment.NewLine, new[] { criticalValidationErrors, warningValidationErrors });

            if (!criticalResult.IsValid)
                info.ErrorType = ErrorType.Critical;
            else if (!warningResult.IsValid)
                info.ErrorType = ErrorType.Warning;
            else
                info.ErrorType = ErrorType.None;
        }

        #endregion

        /// <summary>
        /// A NetworkAttachedDisk model uses its display title and the device host, otherwise the
        /// search description and the server host. The candidate is then passed to the uniqueness
        /// manager over the local and persisted sets, and a null model gives an empty string.
        /// </summary>
        private string ComposeDeviceTitle(Garvanex.Data.DeviceModelWrapper deviceModel)
        {
            if (deviceModel != null)
            {
                var deviceTitle = deviceModel.Capabilities.HasFlag(DeviceModelCapabilities.NetworkAttachedDisk)
                                  ? string.Format(Resources.DeviceGridItem_ComposeDeviceTitle_Network_Format, deviceModel.GetDisplayTitle(), Host)
                                  : string.Format(Resources.DeviceGridItem_ComposeDeviceTitle_Network_Format, NetworkDevicesSearchDevice.Description, _serverHost);

                var titleCompletIndex = ParentViewModel.ResourceUniqueStringsManager.GetUniqueValue<Device, string>(
                    new[] { ParentViewModel.LocalSet, ParentViewModel.PersistedSet },
                    "Title",
                    deviceTitle, ParentViewModel.ResourceUniqueStringsManager.ResourceTitleUniquenssStrategy);

                return titleCompletIndex;
            }
            return string.Empty;
        }
    }
}
