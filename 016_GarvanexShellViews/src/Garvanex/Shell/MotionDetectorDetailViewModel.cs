/*
 * Edits a camera channel's motion detection settings: mode, minimal frame interval, sensitivity,
 * low-resolution stream use and the motion grid. Load fills the fields from a DeviceChannel and
 * fills the list of offered modes. In organization mode that list holds every mode; otherwise
 * ServerSide appears only if the parent device has MDServerSide. Load then resets change tracking,
 * and Save writes the values back only when something changed. Two commands open dialogs over the
 * channel's video. The exclusion grid editor applies through the parent view model, and the data
 * overlay editor stores portals as MapItem objects on its own. The page also listens to its
 * parent's recording configuration changes, so it can offer to enable motion detection when the
 * new recording alerts on motion.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Helpers.Rendering;
using Garvanex.Shell.Properties;
using CentralServer;
using Clt;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Shell
{
    namespace Views.DetailViews.Channel
    {
        public class MotionDetectorDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
        {
            /// <summary>
            /// One list instance is kept for binding; Load clears and refills it rather than
            /// replacing it.
            /// </summary>
            private readonly BindingList<ILookupEntry> _applicableModes;
            private int _interval;
            private bool _isUseLowResolutionStrem;
            private MotionDetectorModes _mode;
            private ICSObject _resource;
            private int _sensitivity;
            /// <summary>
            /// Replaced as a whole by Load and ApplyDelegate, and tracked so a new grid marks the
            /// page as changed.
            /// </summary>
            private MotionGrid _motionGrid;

            public MotionDetectorDetailViewModel()
            {
                _applicableModes = new BindingList<ILookupEntry>();

                ICommand command = ShowMotionExclusionGridCommand = new HardCommand(ExecuteShowMotionExclusionGridCommand, CanExecuteShowMotionExclusionGridCommand);
                RegisterCommand(command);
                // This command has no can-execute check.
                RegisterCommand(ShowDataOverlayCommand = new HardCommand(ExecuteShowDataOverlayCommand));

                TrackChanges(() => _mode);
                TrackChanges(() => _interval);
                TrackChanges(() => _sensitivity);
                TrackChanges(() => _isUseLowResolutionStrem);
                TrackChanges(() => _motionGrid);
            }

            private bool CanExecuteShowMotionExclusionGridCommand()
            {
                return true;
            }

            private void ExecuteShowMotionExclusionGridCommand()
            {
                // Unsaved page edits are applied first. If the user answers anything but Yes, or
                // the apply fails, the grid editor is not opened.
                if (IsChanged)
                {
                    if (DialogUtils.ShowApplyChanges() != System.Windows.Forms.DialogResult.Yes)
                        return;

                    if (!ParentViewModel.ApplyChanges(true)) 
                        return;
                }

                if (!CheckVideoRenderer())
                    return;

                // The low-resolution setting selects substream 1 instead of the main stream; the
                // source is disposed when the dialog closes.
                using (var source = ConnectVideoSource(_isUseLowResolutionStrem ? SubstreamMode.Substream1 : SubstreamMode.Mainstream))
                {
                    // The editor is set to 32 by 32 cells. Its initial cells come from the stored
                    // motion grid, and its apply calls ApplyDelegate.
                    RegisterSubModel("MotionExclusionGridViewModel", new MotionExclusionGridViewModel(source, ApplyDelegate)
                    {
                        ColumnCount = 32,
                        RowCount = 32,
                        ExclusionGridData = MotionGridHelper.GetData(_motionGrid)
                    });
                    // The submodel is registered only while the dialog is shown; finally
                    // unregisters it even if the dialog throws.
                    try
                    {
                        DialogUtils.ShowDialogView(new MotionExclusionGridView
                        {
                            ViewModel = new MotionExclusionGridDialogViewModel((MotionExclusionGridViewModel)Submodels["MotionExclusionGridViewModel"])
                        }, null);
                    }
                    finally
                    {
                        UnregisterSubModel("MotionExclusionGridViewModel");
                    }
                }
            }

            /// <summary>
            /// The grid and overlay editors need a working video renderer, so their dialogs are not
            /// opened without one.
            /// </summary>
            private static bool CheckVideoRenderer()
            {
                if (VideoHostManager.CheckVideoRendererCreation())
                    return true;

                DialogUtils.ShowError(
                    Garvanex.Shell.Properties.Resources.MotionDetectorDetailViewModel_ExecuteShowMotionExclusionGridCommand_RendererFailureMessage,
                    Garvanex.Shell.Properties.Resources.MotionDetectorDetailViewModel_ExecuteShowMotionExclusionGridCommand_RendererFailureHeader,
                    Garvanex.Shell.Properties.Resources.MotionDetectorDetailViewModel_ExecuteShowMotionExclusionGridCommand_RendererFailureCaption);
                return false;
            }

            /// <summary>
            /// The channel's video as the editors show it. A failed connection is only reported;
            /// the editors can still be used without live video.
            /// </summary>
            private VideoSource ConnectVideoSource(SubstreamMode subStreamMode)
            {
                // Connect returns 0 on success; any other code is turned into a warning message,
                // and the source is still returned for the caller to dispose.
                var source = new VideoSource();
                string host, login, password;
                Globals.CurrentSession.Connection.GetConnectionInfo(out host, out login, out password);
                var result = source.Connect(host, login, password, _resource.Id, subStreamMode);
                if (result != 0)
                {
                    string message = CSException.GetErrorMessage(result);
                    DialogUtils.ShowWarning(message);
                }
                return source;
            }

            private bool ApplyDelegate(Garvanex.D2D.ExclusionGrid.ExclusionGridData data)
            {
                // The edited cells become the new motion grid, which marks the page changed. The
                // whole page is then applied through the parent, and that result is returned.
                _motionGrid = MotionGridHelper.GetMotionGrid(data);
                UpdateState();
                return ParentViewModel.ApplyChanges(true);
            }

            /// <summary>
            /// Opens the data overlay editor over the channel's video with the portals stored for the
            /// channel; its OK or Apply saves them at once, apart from the page's own changes.
            /// </summary>
            private void ExecuteShowDataOverlayCommand()
            {
                if (!CheckVideoRenderer())
                    return;

                using (var source = ConnectVideoSource(SubstreamMode.Mainstream))
                {
                    // The variable is declared before construction so both lambdas can use it. By
                    // the time they run it holds the view model: the first saves its data, the
                    // second replaces it with an empty overlay.
                    Editors.DataOverlayViewModel viewModel = null;
                    viewModel = new Editors.DataOverlayViewModel(source,
                        () => SaveDataOverlay(viewModel.VideoOverlayData),
                        () => viewModel.VideoOverlayData = new Garvanex.D2D.VideoOverlay.VideoOverlayData())
                    {
                        VideoOverlayItemTypes = { Garvanex.D2D.VideoOverlay.VideoOverlayItemType.Portal },
                        VideoOverlayData = LoadDataOverlay()
                    };
                    DialogUtils.ShowDialogView(new Editors.DataOverlayView { ViewModel = new Editors.DataOverlayDialogViewModel(viewModel) }, null);
                }
            }

            /// <summary>The portals over the channel's video, each stored as a MapItem of the channel.</summary>
            private List<CentralServer.MapItem> ReadDataOverlayItems()
            {
                // The cast requires the channel to be a DeviceChannel; of the returned objects,
                // only this channel's MapItems of type Portal are kept.
                var request = new ObjectRequestEx { RequestType = ObjectRequestEx.Type.ByResources, Resources = { (DeviceChannel)_resource } };
                return Globals.CurrentSession.DataManager.GetObjects(request).GetCsObjects<CentralServer.MapItem>()
                    .Where(x => x.ResourceId == _resource.Id && x.Type == (int)Garvanex.D2D.VideoOverlay.VideoOverlayItemType.Portal).ToList();
            }

            private Garvanex.D2D.VideoOverlay.VideoOverlayData LoadDataOverlay()
            {
                var data = new Garvanex.D2D.VideoOverlay.VideoOverlayData();
                foreach (var item in ReadDataOverlayItems())
                {
                    // Each stored item becomes a portal with the same linked resource, and its
                    // layout is restored from the stored UIData.
                    var portal = new Editors.GarvanexPortal { SceneData = data, LinkedResourceId = item.LinkedResourceId };
                    portal.SetUiData(item.UIData);
                    data.Items.Add(portal);
                }
                return data;
            }

            /// <summary>Replaces the channel's stored portals by the edited ones in one update.</summary>
            private bool SaveDataOverlay(Garvanex.D2D.VideoOverlay.VideoOverlayData data)
            {
                // The stored portals are read again at save time, each one is deleted and every
                // edited portal is created with a new id, all in one request. For example, 2
                // stored and 3 edited portals give 2 deletes and 3 creates.
                var request = new UpdateRequest();
                foreach (var item in ReadDataOverlayItems())
                    request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Delete, item));
                foreach (var portal in data.Items.OfType<Editors.GarvanexPortal>())
                {
                    var item = new CentralServer.MapItem
                    {
                        Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                        ResourceId = _resource.Id,
                        Type = (int)Garvanex.D2D.VideoOverlay.VideoOverlayItemType.Portal,
                        LinkedResourceId = portal.LinkedResourceId,
                        UIData = portal.GetUiData()
                    };
                    request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, item));
                }
                var result = Garvanex.Shell.Views.Common.Utils.UpdateObjects(request);
                // Success needs a non-null result whose ErrorCode is 0.
                return result != null && result.ErrorCode == 0;
            }

            private static class MotionGridHelper
            {
                /// <summary>
                /// The stored grid is a row-major array of Width × Height flags where true means
                /// motion is watched, so each cell is excluded when its flag is false. With Width
                /// 4, the cell at column 1, row 2 reads index 2 × 4 + 1 = 9.
                /// </summary>
                public static Garvanex.D2D.ExclusionGrid.ExclusionGridData GetData(MotionGrid motionGrid)
                {
                    var data = new Garvanex.D2D.ExclusionGrid.ExclusionGridData
                    {
                        GridSize = new SharpDX.Size2(motionGrid.Width, motionGrid.Height)
                    };

                    // This fills one cell per array entry, rows outer and columns inner, so Items
                    // follow the array order.
                    for (int rowIndex = 0; rowIndex < motionGrid.Height; rowIndex++)
                    {
                        for (int columnIndex = 0; columnIndex < motionGrid.Width; columnIndex++)
                        {
                            data.Items.Add(new Garvanex.D2D.ExclusionGrid.GridCell(new SharpDX.Rectangle(columnIndex, rowIndex, 1, 1), data)
                            {
                                IsExcluded = !motionGrid.DataArray[rowIndex * motionGrid.Width + columnIndex]
                            });
                        }
                    }

                    return data;
                }

                /// <summary>
                /// This is the inverse of GetData. Cells missing from Items leave their array entry
                /// false, so they count as excluded.
                /// </summary>
                public static MotionGrid GetMotionGrid(Garvanex.D2D.ExclusionGrid.ExclusionGridData data)
                {
                    var motionGridData = new bool[data.Height * data.Width];
                    foreach (var item in data.Items.OfType<Garvanex.D2D.ExclusionGrid.GridCell>())
                    {
                        motionGridData[item.Cell.Y * data.Width + item.Cell.X] = !item.IsExcluded;
                    }

                    var motionGrid = new MotionGrid { Height = data.Height, Width = data.Width, DataArray = motionGridData };

                    return motionGrid;
                }
            }

            public ICommand ShowMotionExclusionGridCommand { get; private set; }

            public ICommand ShowDataOverlayCommand { get; private set; }

            public MotionDetectorModes Mode
            {
                get { return _mode; }
                [UsedImplicitly]
                set
                {
                    // Only when the setter reports an actual change is Interval reset to that
                    // mode's default minimal frame interval.
                    if (SetProperty2(ref _mode, value, "Mode"))
                    {
                        Interval = CsObjectHelpers.GetDefaultMDMinimalFrameInterval(_mode);
                    }
                }
            }

            public int Interval
            {
                get { return _interval; }
                [UsedImplicitly]
                set { SetProperty2(ref _interval, value, "Interval"); }
            }

            public int Sensitivity
            {
                get { return _sensitivity; }
                [UsedImplicitly]
                set { SetProperty2(ref _sensitivity, value, "Sensitivity"); }
            }

            public bool IsUseLowResolutionStream
            {
                get { return _isUseLowResolutionStrem; }
                [UsedImplicitly]
                set { SetProperty2(ref _isUseLowResolutionStrem, value, "IsUseLowResolutionStream"); }
            }

            public BindingList<ILookupEntry> ApplicableModes
            {
                get { return _applicableModes; }
            }

            public void Load(CentralServer.ICSObject resource, ObjectResult response)
            {
                _resource = resource;
                var item = (DeviceChannel) _resource;

                _mode = item.MDMode;
                // With mode None, the stored interval is not read, and _interval keeps whatever
                // value it already had.
                if (_mode != MotionDetectorModes.None)
                {
                    _interval = item.MDMinimalFrameInterval;
                }
                _sensitivity = item.MDSensitivity;
                _isUseLowResolutionStrem = item.MDUseLowResolutionStream;
                
                // List-change notifications are held back while the list is cleared and refilled.
                using (_applicableModes.SuspendListChangedEvents(true))
                {
                    _applicableModes.Clear();
                    if (Globals.CurrentSession.IsOrganizationMode)
                    {
                        foreach (var lookupItem in Globals.Lookups.MotionDetectionModeLookup)
                        {
                            _applicableModes.Add(lookupItem);
                        }
                    }
                    else
                    {
                        // When the channel has no parent, or the parent is not in the cache, a
                        // fresh Device stands in, and its flags decide whether ServerSide is
                        // offered.
                        var parentDevice = item.ParentId != 0 
                            ? Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Device>(item.ParentId) ?? new CentralServer.Device()
                            : new CentralServer.Device();

                        var collection = parentDevice.ConfigFlags.HasFlag(DeviceModelCapabilities.MDServerSide)
                            ? Globals.Lookups.MotionDetectionModeLookup
                            : Globals.Lookups.MotionDetectionModeLookup.Where(x => x.Key != MotionDetectorModes.ServerSide);
                        
                        foreach (var lookupItem in collection)
                        {
                            _applicableModes.Add(lookupItem);
                        }
                    }
                }

                _motionGrid = item.GetMotionGrid();

                // Everything loaded so far becomes the unchanged baseline.
                ResetChanges();
                UpdateState();
            }

            public void Save(ICSObject resource, UpdateRequest request)
            {
                // An unchanged page leaves the channel object untouched.
                if (!IsChanged)
                    return;

                var item = (DeviceChannel) resource;
                item.MDMode = _mode;
                item.MDMinimalFrameInterval = _interval;
                item.MDSensitivity = _sensitivity;
                item.MDUseLowResolutionStream = _isUseLowResolutionStrem;

                item.SetMotionGrid(_motionGrid);
            }

            /// <summary>
            /// The parent must be a ChannelViewModel, otherwise the cast throws; the handler stays
            /// subscribed to its RecordingConfigurationChanging event.
            /// </summary>
            protected override void OnParent(Garvanex.Shell.Views.DetailViews.IGarvanexObjectViewModel viewModel)
            {
                ((ChannelViewModel) viewModel).RecordingConfigurationChanging += MotionDetectorDetailViewModel_RecordingConfigurationChanging;
            }

            void MotionDetectorDetailViewModel_RecordingConfigurationChanging(object sender, ResourceChangingEventArgs e)
            {
                // Acts only while motion detection is off and the channel belongs to a device.
                if (Mode != MotionDetectorModes.None || ((DeviceChannel) _resource).ParentId == 0)
                    return;

                bool isAlertOnMotion = false;
                
                var recordingConfig =
                    Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.RecordingConfig>(e.Resource.Id);

                // A recording profile on the configuration takes precedence over a schedule. If
                // neither is set, motion alerts are taken as off.
                if (recordingConfig.RecordingProfileId != 0)
                {
                    var recordingProfile =
                        Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.RecordingProfile>(recordingConfig.RecordingProfileId);

                    isAlertOnMotion = recordingProfile.AlertOnMotion;
                }
                else if (recordingConfig.ScheduleId != 0)
                {
                    var schedule =
                        Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.RecordingSchedule>(recordingConfig.ScheduleId);

                    var request = new ObjectRequestEx
                    {
                        Resources = { schedule },
                        ObjectTypes = { CSObjectTypes.RecordingScheduleItem }
                    };

                    var response = Globals.CurrentSession.DataManager.GetObjects(request);

                    // Profiles and servers are refreshed in the cache before the loop reads each
                    // schedule item's profile from it.
                    Globals.CurrentSession.DataReader.Refresh(new[]
                    {
                        CSObjectTypes.RecordingProfile, 
                        CSObjectTypes.Server
                    });

                    var items = response.GetCsObjects<RecordingScheduleItem>();

                    // Stops at the first schedule item whose profile alerts on motion; otherwise
                    // the flag ends as the last item's value, or false when there are none.
                    foreach (var scheduleItem in items)
                    {
                        var recordingProfile = Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.RecordingProfile>(scheduleItem.RecordingProfileResourceId);
                        isAlertOnMotion = recordingProfile.AlertOnMotion;

                        if (isAlertOnMotion)
                        {
                            break;
                        }
                    }
                }

                if (isAlertOnMotion)
                {
                    var result = DialogUtils.ShowMessageBox(
                        Garvanex.Shell.Properties.Resources.MotionDetectorDetailViewModel_RecordingConfigurationChanging_Question_Caption,
                        Garvanex.Shell.Properties.Resources.MotionDetectorDetailViewModel_RecordingConfigurationChanging_Question_Header,
                        Garvanex.Shell.Properties.Resources.MotionDetectorDetailViewModel_RecordingConfigurationChanging_Question_Text, 
                        System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                        System.Windows.Forms.MessageBoxIcon.Question, 
                        System.Windows.Forms.MessageBoxDefaultButton.Button1);

                    // Cancel vetoes the recording change. Yes turns motion detection on. No leaves
                    // the mode at None and lets the change go ahead.
                    if (result == System.Windows.Forms.DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        var device = Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Device>(((DeviceChannel)_resource).ParentId);
                        if (device != null)
                        {
                            // Uses server-side detection when the device supports it, else
                            // client-side. Setting Mode also resets Interval to that mode's
                            // default.
                            Mode = device.ConfigFlags.HasFlag(DeviceModelCapabilities.MDServerSide)
                                ? MotionDetectorModes.ServerSide
                                : MotionDetectorModes.ClientSide;
                        }
                    }
                }
            }

            /// <summary>
            /// The parent cast throws if the page is hosted by another kind of view model.
            /// </summary>
            public ChannelViewModel ChannelViewModel
            {
                get { return (ChannelViewModel)ParentViewModel; }
            }
        }
    }
}
