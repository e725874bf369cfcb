/*
 * Lists the device models that can be bulk-added and creates the chosen number of devices, each
 * with its channels, in the parent MultipleDeviceViewModel. Choosing a model through SelectedModel
 * fills ModelName with its title, and both setters re-evaluate AddCommand, which needs a model, a
 * non-blank name and a positive amount. Each run gives every device and channel a fresh id and a
 * title that occurs in neither the parent's local nor its persisted entity set.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Bindings.Commands.Generic;
using Garvanex.Infrastructure.Bindings.Generic;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.Wizards.MultipleDevices.Pages.AddDevices
    {
    public class AddDevicesViewModel : MultipleDevicesPageViewModel
    {
    private readonly UiBindingList<DeviceModelWrapper> _models;
    private readonly MultipleDeviceViewModel _parentViewModel;
    private string _modelName;
    private DeviceModelWrapper _selectedModel;

    public AddDevicesViewModel(MultipleDeviceViewModel parentViewModel)
        {
        _models = new UiBindingList<DeviceModelWrapper>();
        _parentViewModel = parentViewModel;
        var dev = Globals.CurrentSession.DataReader.GetCachedDataDirect<DeviceModelWrapper>();
        // Models whose capabilities match the combined UdpReceiver, UdpSender and
        // SeasonalityGenerator flags under HasAnyFlag are left out; the rest come straight from
        // the session's cached data.
        _models.Reset(dev.Values.Where(x => !x.Capabilities.HasAnyFlag((DeviceModelCapabilities) (DeviceModelCapabilities.UdpReceiver | DeviceModelCapabilities.UdpSender | DeviceModelCapabilities.SeasonalityGenerator))));


        AddCommand = (HardCommand<int>) RegisterCommand(new HardCommand<int>(ExecuteAddCommand, CanExecuteAddCommand));
        }

    public override MultipleDeviceGridViewType MultipleDeviceGridViewType
        {
        get { return MultipleDeviceGridViewType.Device; }
        }

    public DeviceModelWrapper SelectedModel
        {
        get { return _selectedModel; }
        set
            {
            if (SetProperty(ref _selectedModel, value))
                {
                // Clearing the selection leaves ModelName untouched. Choosing a model overwrites
                // any name the user typed, and that ModelName change also calls NotifyCommands.
                if(value != null)  ModelName = value.Title;
                NotifyCommands();
                }
            }
        }

    public BindingList<DeviceModelWrapper> Models
        {
        get { return _models; }
        }

    public string ModelName
        {
        get { return _modelName; }
        [UsedImplicitly]
        set
            {
            if (SetProperty(ref _modelName, value))
                NotifyCommands();
            }
        }

    public ICommand AddCommand { get; private set; }

    #region private methods

    private bool CanExecuteAddCommand(int amount)
        {
        return SelectedModel != null && !string.IsNullOrWhiteSpace(ModelName) && amount > 0;
        }

    private void ExecuteAddCommand(int amount)
        {    
        // List-change events of the parent's Channels and Devices stay suspended for the whole
        // batch, and the using blocks end the suspension even if an exception escapes.
        using (_parentViewModel.Channels.SuspendListChangedEvents(true))
        using (_parentViewModel.Devices.SuspendListChangedEvents(true))
            {
                // deviceNumber is set once per batch and never reset, so each device's title
                // search starts from the number the previous device ended on.
                int deviceNumber = 1;
                for (int w = 0; w < amount; w++)
                    {
                        CentralServer.Device device = new CentralServer.Device            
                                                {
                                                    Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                                                    Title = ModelName.ComposeDeviceTitle(deviceNumber),
                                                    ModelId = SelectedModel.Id,
                                                    ConfigFlags = SelectedModel.Capabilities,
                                                    ParentId = Globals.CurrentSession.Server.Id
                                                };       
                        // Raises deviceNumber until ComposeDeviceTitle gives a title found in
                        // neither LocalSet nor PersistedSet. For example, if the titles for 1 and
                        // 2 are already present, the device gets the title for 3.
                        while (
                            _parentViewModel.ResourceUniqueStringsManager.ValueCount<CentralServer.Device>(
                            new Garvanex.Data.EntitySet[]
                                {
                                    _parentViewModel.LocalSet, _parentViewModel.PersistedSet
                                }, "Title", device.Title) != 0)
                            {
                            deviceNumber++;
                            device.Title = ModelName.ComposeDeviceTitle(deviceNumber);
                            }
                        _parentViewModel.AddDevice(device);
                        // Channel numbering restarts at 1 for each device, while Index always
                        // follows the loop position 0..ChannelCount-1, however far channelNumber
                        // advances.
                        int channelNumber = 1;
                        for (int i = 0; i < SelectedModel.ChannelCount; i++)
                            {
                                DeviceChannel channel = new DeviceChannel
                                                        {
                                                            Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                                                            Index = i,
                                                            ParentId = device.Id,
                                                            Title = SelectedModel.Title.ComposeDeviceChannelTitle(
                                                                device.Title, channelNumber, SelectedModel.ChannelCount > 1),
                                                            SourceGuid = Guid.NewGuid()
                                                        };                                                
                                // The last argument becomes true once channelNumber passes 1. So
                                // if a single-channel model's first title is taken, its channel
                                // gets a title composed with the flag set, unlike the first
                                // attempt.
                                while (
                                    _parentViewModel.ResourceUniqueStringsManager.ValueCount<DeviceChannel>(
                                        new[] { _parentViewModel.LocalSet, _parentViewModel.PersistedSet }, "Title",
                                        channel.Title) != 0)
                                    {
                                    channelNumber++;
                                    channel.Title = SelectedModel.Title.ComposeDeviceChannelTitle(
                                        device.Title, channelNumber, SelectedModel.ChannelCount > 1 || channelNumber > 1);
                                    }
                                // channelNumber is not advanced after a channel is added, so the
                                // next channel tries the current number first and moves on only if
                                // the uniqueness check rejects it.
                                _parentViewModel.AddChannel(channel);
                            }
                }                
            
            }
        }

    #endregion    
    }
    }
