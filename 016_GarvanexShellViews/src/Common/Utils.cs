/*
 * Static helpers that open modal dialogs for picking, creating and editing server objects, and
 * that push batches of changed objects to the server. The bulk operations change the caller's
 * objects in memory, gather them into one UpdateRequest and pass it to UpdateObjects.
 * UpdateObjects shows any server error itself and returns null only when it catches a
 * GarvanexException, so callers count success as a non-null result with ErrorCode 0. Most Select*
 * methods route into three SelectAddableResource overloads. These build a single-resource selector
 * over a lazily evaluated source, can put a "none" placeholder first, and run CreateCSObject when
 * the user asks for a new object. Data comes from the DataReader cache of Globals.CurrentSession,
 * with Refresh calls wherever newly created or server-side changes must be visible.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.UserControls;
using Garvanex.Data;
using Garvanex.Data.Local;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery;
using Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery.Grids;
using Garvanex.Shell.Views.Wizards.EventActionRules;
using Garvanex.Views;
using Garvanex.Views.Login2;
using CentralServer.Audit;
using CentralServer;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.Server;
using Garvanex.Shell.Views.DetailViews.Storage;
using Garvanex.Shell.Views.MainView.About;
using Garvanex.Shell.Views.TableViews.Audit.Filter;
using Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery;
using Garvanex.Shell.Views.Wizards.EventActionRules;
using Garvanex.Shell.Views.Wizards.ServerAutoDiscovery;
using Garvanex.Shell.Views.Wizards.MultipleDevices;
using ViewHeaderControlMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode;

#endregion

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Holds no fields. Its methods share state only through Globals.CurrentSession, the static
    /// dialog helpers and the application settings read by GetMainFormScreen.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Writes the cluster id onto every server object in the caller's list before anything is
        /// sent, so those objects keep the new value even if the server rejects the update. An
        /// empty list still makes one UpdateObjects call, with a request that holds no objects.
        /// </summary>
        public static bool AssignFailoverClusterId(IList<Server> servers, int failoverClusterId)
        {
            var updateRequest = new UpdateRequest();
            foreach (var server in servers)
            {
                server.FailoverClusterId = failoverClusterId;
                updateRequest.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Update, server));
            }

            var result = UpdateObjects(updateRequest);
            // A null result means a GarvanexException was caught. A non-zero ErrorCode means the
            // server refused the batch. In both cases UpdateObjects has already shown the error
            // dialog, so this method only reports false.
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// No update request is built here. The outcome comes only from the selector view model's
        /// Result, read after the modal dialog closes and converted with an explicit bool cast.
        /// </summary>
        public static bool AssignGroup(CSObjectTypes resourceType, IList<IResource> resources)
        {
            var selectorViewModel = new AddToGroupSelectorViewModel(resourceType, resources);
            var wrapper = new ViewWrapper
                              {
                                  View = new ResourceView
                                             {
                                                 ViewModel = selectorViewModel,
                                                 TableCaption = Resources.Utils_AssignGroup_TableCaption
                                             },
                                  ViewHeaderControlMode = ViewHeaderControlMode.Caption
                              };
            // The dialog's own return value is ignored. Only the view model state it leaves behind
            // is used.
            DialogUtils.ShowDialogView(wrapper);
            return (bool)selectorViewModel.Result;
        }

        /// <summary>
        /// The new recording config id must be written to every channel first, because
        /// CheckMotionDetection reads channel.RecordingGroupId to find the config to inspect. If
        /// the check returns false, nothing is sent, but the channels keep the new id in memory.
        /// </summary>
        public static bool AssignRecordingConfigId(IList<DeviceChannel> channels, int recordingConfigId)
        {
            foreach (var ch in channels)
            {
                ch.RecordingGroupId = recordingConfigId;
            }

            // Only the main-stream configs are checked (true, false). The cached device map is
            // used if the user agrees to turn motion detection on. Any MDMode changes made there
            // are part of the channel objects serialised below, so they travel in the same
            // request.
            if (!CheckMotionDetection(channels, Globals.CurrentSession.DataReader.GetCachedData<Device>(), true, false))
            {
                return false;
            }

            var updateRequest = new UpdateRequest();
            foreach (var ch in channels)
            {
                // Each channel builds its own request entry through ToUpdateRequestObject, which
                // is called here after any motion detection changes made by the check above.
                updateRequest.UpdateRequestObjects.Add(ch.ToUpdateRequestObject());
            }

            var result = UpdateObjects(updateRequest);
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// Asks for a server with a "none" entry and a freshly read server list (allowNone and
        /// refresh both true). Then it sets every device's ParentId to the chosen resource's Id and
        /// sends all devices in one request.
        /// </summary>
        public static bool AssignServer(IEnumerable<Device> devices)
        {
            IResource server = null;
            // A false selection result returns before any device is touched, so no device is
            // changed and no request is sent.
            if (!SelectServerForDevice(ref server, true, true))
            {
                return false;
            }

            var updateRequest = new UpdateRequest();

            foreach (var device in devices)
            {
                device.ParentId = server.Id;
                updateRequest.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Update, device));
            }

            var result = UpdateObjects(updateRequest);
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// Same flow as AssignRecordingConfigId, but for the substream: SubstreamRecordingGroupId
        /// is set first, because the check passes (false, true) and then reads only that field.
        /// </summary>
        public static bool AssignSubstreamRecordingConfigId(IList<DeviceChannel> channels, int recordingConfigId)
        {
            foreach (var ch in channels)
            {
                ch.SubstreamRecordingGroupId = recordingConfigId;
            }

            if (!CheckMotionDetection(channels, Globals.CurrentSession.DataReader.GetCachedData<Device>(), false, true))
            {
                return false;
            }

            var updateRequest = new UpdateRequest();
            foreach (var ch in channels)
            {
                updateRequest.UpdateRequestObjects.Add(ch.ToUpdateRequestObject());
            }

            var result = UpdateObjects(updateRequest);
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// Works in two passes over the channels. The first collects every distinct recording
        /// schedule referenced by the configs being checked and fetches their schedule items in one
        /// request. The second marks channel i when its config's profile, or any fetched schedule
        /// item's profile, has AlertOnMotion set. If a marked channel has motion detection
        /// disabled, the user gets a Yes/No/Cancel prompt. Cancel returns false. Yes switches
        /// detection on for those channels. No leaves them unchanged. Except for Cancel, the method
        /// returns true.
        /// </summary>
        public static bool CheckMotionDetection(IList<DeviceChannel> channels, IDictionary<int, Device> devices, bool checkMainSteam, bool checkSubstream)
        {
            // With neither stream selected, nothing is read and no prompt appears. The caller goes
            // on as if the check passed.
            if (!checkMainSteam && !checkSubstream)
                return true;

            // proposedAlerts runs parallel to channels by index. Skipped channels are never
            // removed, only left at false. For example, with channels [A with ParentId 0, B],
            // entry 0 stays false and only entry 1 can become true.
            List<bool> proposedAlerts = new List<bool>(Enumerable.Repeat(false, channels.Count));
            var request = new ObjectRequestEx
            {
                ObjectTypes =
                    {
                    CSObjectTypes.RecordingScheduleItem
                }
            };

            for (var i = 0; i < channels.Count; i++)
            {
                var channel = channels[i];
                // Channels with ParentId 0 are skipped in all three loops. They never collect
                // schedules, never get marked and are never changed by the prompt.
                if (channel.ParentId == 0)
                    continue;

                if (checkMainSteam)
                {
                    var config = Globals.CurrentSession.DataReader.GetCachedItem<RecordingConfig>(channel.RecordingGroupId);
                    // A ScheduleId of 0 means the config has no schedule, so there is nothing to
                    // fetch for it.
                    if (config.ScheduleId != 0)
                    {
                        var schedule = Globals.CurrentSession.DataReader.GetCachedItem<RecordingSchedule>(config.ScheduleId);
                        // Contains stops the same schedule from being added twice when several
                        // channels share a config or schedule, so the request names each schedule
                        // once.
                        if (!request.Resources.Contains(schedule))
                        {
                            request.Resources.Add(schedule);
                        }
                    }
                }

                if (checkSubstream)
                {
                    var config = Globals.CurrentSession.DataReader.GetCachedItem<RecordingConfig>(channel.SubstreamRecordingGroupId);
                    if (config.ScheduleId != 0)
                    {
                        var schedule = Globals.CurrentSession.DataReader.GetCachedItem<RecordingSchedule>(config.ScheduleId);
                        if (!request.Resources.Contains(schedule))
                        {
                            request.Resources.Add(schedule);
                        }
                    }
                }
            }
            // result stays null when no schedule was collected. The second pass reads it only in
            // the ScheduleId != 0 branch, which in the first pass always added a schedule for the
            // same config.
            ObjectResult result = null;
            // The server round trip is skipped entirely when no config in the batch uses a
            // schedule.
            if (request.Resources.Any())
                result = Globals.CurrentSession.DataManager.GetObjects(request);

            for (var i = 0; i < channels.Count; i++)
            {
                var channel = channels[i];
                if (channel.ParentId == 0)
                    continue;

                if (checkMainSteam)
                {
                    var config = Globals.CurrentSession.DataReader.GetCachedItem<RecordingConfig>(channel.RecordingGroupId);
                    // A config's own recording profile takes precedence: the schedule branch is
                    // used only when RecordingProfileId is 0.
                    if (config.RecordingProfileId != 0)
                    {
                        var profile = Globals.CurrentSession.DataReader.GetCachedItem<RecordingProfile>(config.RecordingProfileId);
                        if (profile.AlertOnMotion)
                        {
                            proposedAlerts[i] = true;
                        }
                    }
                    else if (config.ScheduleId != 0)
                    {
                        // Refreshes the profile and resource caches before looking up the profiles
                        // named by schedule items, so profiles missing from the cache can be
                        // found. This runs once for each schedule-based channel, not once per
                        // call.
                        Globals.CurrentSession.DataReader.Refresh(new List<CSObjectTypes>{CSObjectTypes.RecordingProfile, CSObjectTypes.Resource});
                        // The items tested are all those returned for the request, which covers
                        // every schedule collected in the first pass. The Any below stops at the
                        // first profile with AlertOnMotion.
                        var recordingScheduleItems = result.GetCsObjects<RecordingScheduleItem>();
                        if (recordingScheduleItems.Select(recordingScheduleItem => Globals.CurrentSession.DataReader.GetCachedItem<RecordingProfile>(recordingScheduleItem.RecordingProfileResourceId)).Any(profile => profile.AlertOnMotion))
                        {
                            proposedAlerts[i] = true;
                        }
                    }
                }

                if (checkSubstream)
                {
                    // Substream handling mirrors the main stream but reads
                    // SubstreamRecordingGroupId. Either stream alone can mark the channel, and a
                    // mark is never cleared.
                    var config = Globals.CurrentSession.DataReader.GetCachedItem<RecordingConfig>(channel.SubstreamRecordingGroupId);
                    if (config.RecordingProfileId != 0)
                    {
                        var profile = Globals.CurrentSession.DataReader.GetCachedItem<RecordingProfile>(config.RecordingProfileId);
                        if (profile.AlertOnMotion)
                        {
                            proposedAlerts[i] = true;
                        }
                    }
                    else if (config.ScheduleId != 0)
                    {
                        Globals.CurrentSession.DataReader.Refresh(new List<CSObjectTypes> { CSObjectTypes.RecordingProfile, CSObjectTypes.Resource });
                        var recordingScheduleItems = result.GetCsObjects<RecordingScheduleItem>();
                        if (recordingScheduleItems.Select(recordingScheduleItem => Globals.CurrentSession.DataReader.GetCachedItem<RecordingProfile>(recordingScheduleItem.RecordingProfileResourceId)).Any(profile => profile.AlertOnMotion))
                        {
                            proposedAlerts[i] = true;
                        }
                    }
                }
            }

            // The prompt is needed only when a marked channel currently has motion detection
            // disabled. For example, with proposedAlerts [true, false] and the first channel's
            // MDMode Disabled, the user is asked. If that channel's MDMode is already something
            // else, no prompt appears and the method returns true.
            bool hasMotionAlert = channels.Where((t, i) => proposedAlerts[i] && t.MDMode == MotionDetectorModes.Disabled).Any();
            if (hasMotionAlert)
            {
                var result2 = DialogUtils.ShowMessageBox(
                    Resources.Utils_AssignRecordingConfigId_Question_Caption, 
                    Resources.Utils_AssignRecordingConfigId_Question_Header,
                    Resources.Utils_AssignRecordingConfigId_Question_Text,
                    MessageBoxButtons.YesNoCancel, 
                    MessageBoxIcon.Question, 
                    MessageBoxDefaultButton.Button1, 
                    null);

                // Cancel aborts the whole assignment: callers see false and send nothing. No falls
                // through to return true with the modes left as they were.
                if (result2 == DialogResult.Cancel)
                {
                    return false;
                }
                else if (result2 == DialogResult.Yes)
                {
                    for (var i = 0; i < channels.Count; i++)
                    {
                        var channel = channels[i];
                        // The same test as hasMotionAlert, plus the ParentId guard, so only the
                        // channels that caused the prompt are changed.
                        if (channel.ParentId == 0 || channel.MDMode != MotionDetectorModes.Disabled || !proposedAlerts[i])
                            continue;

                        // The IDictionary indexer throws KeyNotFoundException when the channel's
                        // parent device is not in the passed map. Every changed channel's ParentId
                        // must therefore be a key in devices.
                        var device = devices[channel.ParentId];
                        // A device whose ConfigFlags include MDConfigurable gets Client mode. Any
                        // other device gets Always.
                        channel.MDMode = device.ConfigFlags.HasFlag(DeviceModelCapabilities.MDConfigurable) ? MotionDetectorModes.Client : MotionDetectorModes.Always;
                        // The minimal frame interval is reset to the default for the chosen mode,
                        // so it matches the newly set MDMode rather than an earlier value.
                        channel.MDMinimalFrameInterval = channel.MDMode.GetDefaultMDMinimalFrameInterval();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns null when the type's object info has no default view type, and no dialog is
        /// shown. Otherwise it creates that view through Activator, takes the editor from its view
        /// model and starts a new object before showing the view modally.
        /// </summary>
        public static CsObjectViewDialogResult CreateCSObject(Type objectType, ResourceContext context)
        {
            CsObjectInfo objectInfo = objectType.GetCsObjectInfo();
            if (objectInfo.DefaultViewType != null)
            {
                var v = (IView)Activator.CreateInstance(objectInfo.DefaultViewType);
                var typedView = (ICsObjectEditorProvider)v.ViewModel;
                var editor = typedView.CsObjectEditor;
                // The context is assigned before CreateObject, so the editor already has it when
                // the new object is initialised.
                editor.Context = context;
                editor.CreateObject();
                // The explicit cast throws InvalidCastException if the dialog returns a different
                // result type. A null result passes through as null.
                CsObjectViewDialogResult result = (CsObjectViewDialogResult)DialogUtils.ShowDialogView((System.Windows.Forms.Control)v);
                return result;
            }

            return null;
        }

        /// <summary>
        /// A null dialog result becomes a ViewDialogResult(false), so callers never receive null
        /// from this method.
        /// </summary>
        public static ViewDialogResult CreateMultipleIpDevices()
        {
            var view = new MultipleDeviceView();
            return DialogUtils.ShowDialogView(view) ?? new ViewDialogResult(false);
        }

        /// <summary>
        /// For each source channel, creates a new Device of the first device model with the
        /// Replication capability, plus a DeviceChannel under it whose ReplicationChannelId points
        /// back at the source. Everything is sent in one request. Titles are made unique against
        /// both cached server data and the objects created earlier in this same loop. First throws
        /// InvalidOperationException when no model has Replication.
        /// </summary>
        public static bool CreateReplications(IList<DeviceChannel> channels)
        {
            var deviceModel = Globals.CurrentSession.DataReader.GetCachedDataDirect<DeviceModelWrapper>().Values.First(x => x.Capabilities.HasFlag(DeviceModelCapabilities.Replication));
            // A copy of the cached channels and devices, used only as the set of titles that
            // already exist. Indices are built on each map before GetUniqueValue queries it.
            var cachedEntitySet = Globals.CurrentSession.DataReader.CopyFromCache(new[] { CSObjectTypes.DeviceChannel, CSObjectTypes.Device });
            foreach (var entityMap in cachedEntitySet.Values)
            {
                entityMap.CreateIndices();
            }

            // A separate, initially empty set that collects the objects created by this loop, so
            // later iterations can see titles already used within the batch.
            var entitySet = ServerDataExtensions.CreateEntitySet(new[] { CSObjectTypes.DeviceChannel, CSObjectTypes.Device });
            foreach (var entityMap in entitySet.Values)
            {
                entityMap.CreateIndices();
            }

            var manager = new ResourceUniqueStringsManager { ResourceTitleUniquenssStrategy = new ResourceNamingStrategy() };

            var request = new UpdateRequest();
            foreach (var replicationChannel in channels)
            {
                // The proposed device title is the source channel's title passed through the
                // resource format string. If either entity set already has a Device with that
                // Title, the naming strategy supplies another value.
                var deviceTitle = manager.GetUniqueValue<Device, string>(new[] { entitySet, cachedEntitySet }, "Title", string.Format(Resources.Utils_CreateReplications_DeviceTitle_Format, replicationChannel.Title), manager.ResourceTitleUniquenssStrategy);
                var replicationDevice = new Device();
                // Ids come from the session's object factory on the client. This lets the new
                // channel's ParentId reference the new device inside the same request, before the
                // server has stored either.
                replicationDevice.Id = Globals.CurrentSession.ObjectFactory.GetNextId();
                replicationDevice.ModelId = deviceModel.Id;
                replicationDevice.ConfigFlags = deviceModel.Capabilities;
                replicationDevice.Title = deviceTitle;
                // Adding the device to entitySet makes its title count as taken. For example, two
                // source channels with the same title produce two distinct device titles in one
                // call.
                entitySet[typeof(Device)].AddObject(replicationDevice.Id, replicationDevice);
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, replicationDevice));

                // The channel title starts from the device's unique title but is checked against
                // DeviceChannel titles, so it can differ from the device title if a channel
                // already uses that name.
                var channelTitle = manager.GetUniqueValue<DeviceChannel, string>(new[] { entitySet, cachedEntitySet }, "Title", deviceTitle, manager.ResourceTitleUniquenssStrategy);
                var replicationChannelCopy = new DeviceChannel();
                replicationChannelCopy.Id = Globals.CurrentSession.ObjectFactory.GetNextId();
                replicationChannelCopy.ParentId = replicationDevice.Id;
                replicationChannelCopy.ReplicationChannelId = replicationChannel.Id;
                replicationChannelCopy.Title = channelTitle;
                // The new channel takes the source channel's OrganizationId. Only the fields set
                // here are filled. Everything else keeps the DeviceChannel defaults.
                replicationChannelCopy.OrganizationId = replicationChannel.OrganizationId;
                entitySet[typeof(DeviceChannel)].AddObject(replicationChannelCopy.Id, replicationChannelCopy);
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, replicationChannelCopy));
            }
            var result = UpdateObjects(request);
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// Generic convenience over CreateCSObject, passing typeof(T).
        /// </summary>
        public static CsObjectViewDialogResult CreateResource<T>(ResourceContext context) where T : ICSObject
        {
            return CreateCSObject(typeof(T), context);
        }

        /// <summary>
        /// Clears Enabled on every rule object in memory before sending, so the caller's rules show
        /// the new state even if the update fails.
        /// </summary>
        public static bool DisableEvents(IList<EventActionRule> rules)
        {
            var updateRequest = new UpdateRequest();
            foreach (var rule in rules)
            {
                rule.Enabled = false;
                updateRequest.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Update, rule));
            }

            var result = UpdateObjects(updateRequest);
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// FirstEventDateTime is set on the view model before the filter is loaded, so the value is
        /// already there when LoadObject runs.
        /// </summary>
        public static ViewDialogResult EditAuditFilter(AuditJournalFilter filter, DateTime firstEventDateTime)
        {
            var view = new FilterView { ViewModel = new FilterViewModel() };
            view.FilterViewModel.FirstEventDateTime = firstEventDateTime;
            // The object view model is cast to ICsObjectEditor in order to load the caller's
            // filter. The dialog result is returned unchanged, without checking or converting it.
            var filterViewModel = view.GarvanexObjectViewModel;
            ((ICsObjectEditor)filterViewModel).LoadObject(filter);
            return DialogUtils.ShowDialogView(view);
        }

        /// <summary>
        /// Same flow as CreateCSObject, but the editor loads the existing object instead of
        /// creating one, and dialogOptions is passed through to the dialog. Returns null when the
        /// object type has no default view.
        /// </summary>
        public static CsObjectViewDialogResult EditCSObject(ICSObject csObject, DialogOptions dialogOptions = null)
        {
            CsObjectInfo objectInfo = csObject.GetType().GetCsObjectInfo();
            if (objectInfo.DefaultViewType != null)
            {
                var v = (IView)Activator.CreateInstance(objectInfo.DefaultViewType);
                var typedView = (ICsObjectEditorProvider)v.ViewModel;
                var editor = typedView.CsObjectEditor;
                editor.LoadObject(csObject);
                CsObjectViewDialogResult result = (CsObjectViewDialogResult)DialogUtils.ShowDialogView((System.Windows.Forms.Control)v, dialogOptions);
                return result;
            }

            return null;
        }

        /// <summary>
        /// Opens a connection to the given server and holds it through UseRef for as long as the
        /// dialog is open, because the storage view model is given that connection. The
        /// ServerStorage cache is refreshed first, so the dialog sees current storages.
        /// </summary>
        public static bool EditStorageProperties(Server server, IList<StorageDirectoryData> dirs)
        {
            var connection = Globals.OpenConnection(server.Id);
            using (connection.UseRef())
            {
                Globals.CurrentSession.DataReader.Refresh<ServerStorage>();

                // When the server does not offer an eraser interval, fixed default values are
                // written onto the caller's Server object before the view model reads it. They
                // stay on that object after the dialog closes.
                if (!server.IsEraserTimeIntervalAvailable)
                {
                    server.EraserTimeIntervalFromTime = 0.75;
                    server.EraserTimeIntervalToTime = 0.8333333333333333;
                }


                var viewModel = new StorageDialogViewModel
                {
                    MultiPageViewModel = new Garvanex.Shell.Views.DetailViews.Storage.StorageViewModel(
                        connection,
                        new ResourceContext { Server = server },
                        server,
                        dirs)
                };
                // Load runs before the view is created and shown, so the dialog opens with its
                // pages already populated.
                viewModel.MultiPageViewModel.Load();
                var view = new StorageDialogView{ViewModel = viewModel};
                var dialogResult = DialogUtils.ShowDialogView(view);
                // The ViewDialogResult is returned through its conversion to bool. This happens
                // inside the using block, so the connection reference is released only after the
                // dialog closes.
                return dialogResult;
            }
        }

        public static bool EnableEvents(IList<EventActionRule> rules)
        {
            var updateRequest = new UpdateRequest();
            foreach (var rule in rules)
            {
                rule.Enabled = true;
                updateRequest.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Update, rule));
            }

            var result = UpdateObjects(updateRequest);
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// Copies hostList into the view model's server list, shows the login dialog, then replaces
        /// hostList with a new list built from the view model. Hosts added or removed in the dialog
        /// therefore reach the caller through the ref parameter.
        /// </summary>
        public static LoginViewDialogResult GetLoginData(string host, string username, string password, ref List<string> hostList)
        {
            var m = new LoginViewModel();
            foreach (var item in hostList)
            {
                m.ServerList.Add(item);
            }

            var w = new ViewWrapper
            {
                View = new LoginView { ViewModel = m },
                ViewHeaderControlMode = ViewHeaderControlMode.Titlebar,
                Caption = Resources.Utils_GetLoginData_Caption
            };

            // Host and credentials are placed on the view model after the wrapper is built and
            // before the dialog is shown.
            m.Host = host;
            m.Username = username;
            m.Password = password;

            // The dialog is shown in the taskbar and centred on the screen where the main form was
            // last restored. The result is read before the using block disposes the dialog.
            using (var dlg = new ViewDialog { Control = w, ShowInTaskbar = true, AutoSize = true, TargetScreen = GetMainFormScreen(), StartPosition = FormStartPosition.CenterScreen })
            {
                DialogUtils.ShowDialog(dlg);
                hostList = m.ServerList.ToList();
                return (LoginViewDialogResult)dlg.Result;
            }
        }

        /// <summary>
        /// Returns null when no main form position has been saved. Callers then pass a null
        /// TargetScreen.
        /// </summary>
        public static Screen GetMainFormScreen()
        {
            var mainFormWindowState = Settings.Default.MainFormRestoreWindowState;

            return mainFormWindowState.IsSet ? ViewDialog.GetScreen(mainFormWindowState.Bounds) : null;
        }

        /// <summary>
        /// The configurator is loaded for the given server before the dialog opens maximised. The
        /// ViewDialogResult is returned through its conversion to bool.
        /// </summary>
        public static bool OpenRuleConfigurator(IResource server)
        {
            var view = new EventsActionRulesConfiguratorView();
            var wrapper = new ViewWrapper
                              {
                                  View = view,
                                  ViewHeaderControlMode = ViewHeaderControlMode.WithSelector,
                                  Caption = Resources.Utils_OpenRuleConfigurator_Caption
                              };
            view.ViewModel.Load(server);
            ViewDialogResult dialog = DialogUtils.ShowDialogView(wrapper, new DialogOptions(false, FormStartPosition.CenterParent, null, FormWindowState.Maximized));
            return dialog;
        }

        /// <summary>
        /// Starts the scan before any dialog exists. If the scan is no longer running right after
        /// StartScanCommand returns, no dialog is shown and the view model's Result is returned
        /// directly through an explicit cast. Otherwise the dialog is shown, and any result that is
        /// not a DeviceAutoDiscoveryResult becomes an empty one.
        /// </summary>
        public static DeviceAutoDiscoveryResult PerformDeviceAutodiscovery()
        {
            var v = new DeviceAutoDiscoveryView();
            v.ViewModel.StartScanCommand.Execute(null);
            if (v.ViewModel.IsSearching)
            {
                var result = DialogUtils.ShowDialogView(v) as DeviceAutoDiscoveryResult ?? new DeviceAutoDiscoveryResult();
                return result;
            }

            return (DeviceAutoDiscoveryResult)v.ViewModel.Result;
        }

        /// <summary>
        /// The as-cast turns a null or differently typed dialog result into a new, empty
        /// ServerAutoDiscoveryResult, so the caller always gets an object.
        /// </summary>
        public static ServerAutoDiscoveryResult PerformServerSearch()
        {
            var viewControl = new ServerAutoDiscoveryView();
            var views = DialogUtils.ShowDialogView(viewControl) as ServerAutoDiscoveryResult ?? new ServerAutoDiscoveryResult();
            return views;
        }

        /// <summary>
        /// Fetches the group's Relation objects from the server, then deletes those whose ChildId
        /// equals the Id of a given member. For example, with relations to children 5, 7 and 9 and
        /// members 7, 9 and 12, the relations to 7 and 9 are deleted and 12 is ignored. Members are
        /// matched by Id only.
        /// </summary>
        public static bool RemoveFromGroup(IResource group, IList<IResource> members)
        {
            ObjectRequestEx request = new ObjectRequestEx { Resources = { group }, ObjectTypes = { CSObjectTypes.Relation } };
            var result = Globals.CurrentSession.DataManager.GetObjects(request);
            UpdateRequest updateRequest = new UpdateRequest();

            // Each matching relation becomes its own Delete entry. If nothing matches, an empty
            // request is still passed to UpdateObjects.
            foreach (var updateRequestObject in result.GetCsObjects<Relation>().Where(relation => members.Any(x => x.Id == relation.ChildId)).Select(relation => new UpdateRequestObject(RequestOperationType.Delete, relation)))
            {
                updateRequest.UpdateRequestObjects.Add(updateRequestObject);
            }

            var result2 = UpdateObjects(updateRequest);
            return result2 != null && result2.ErrorCode == 0;
        }

        /// <summary>
        /// Uses the predicate overload with getTypes null, so candidates come from
        /// GetData&lt;Resource&gt; without an extra refresh. There is no "none" entry, and creating
        /// new access control configs is offered.
        /// </summary>
        public static bool SelectAccessControlConfig(ref IResource resource)
        {
            return SelectAddableResource(ref resource,
                Resources.Utils_SelectAccessControlConfig_Select,
                Resources.Utils_SelectAccessControl_Available_items,
                x => x.Type == ResourceType.AccessControlConfig,
                 null,
                new List<ResourceType> { ResourceType.AccessControlConfig },
                 true, null, null);
        }

        /// <summary>
        /// Uses the dataset-backed overload: candidates are the dataset's Actions of the given
        /// type, not server data. The context carries that dataset, which the overload reads, and a
        /// template Action with the same ActionType for any object created from the selector.
        /// </summary>
        public static bool SelectAction(ActionTypes actionType, CsObjectDataSet dataSet, ref IResource resource)
        {
            return SelectAddableResource(ref resource, 
                Resources.Utils_SelectAction_Caption, 
                Resources.Utils_SelectAction_TableCaption, 
                d => d.Actions.Where(x => x.CsObject.ActionType == actionType).Select(x => x.CsObject), 
                new DefaultResource(CSObjectTypes.Action, ResourceType.Action, Resources.Utils_AssignServer_Title_None),
                new List<ResourceType>() 
                { 
                    ResourceType.Action,                    
                },
                true,
                new ResourceContext
                    {
                        DataSet = dataSet,
                        CopyFrom = new CentralServer.Action{ActionType = actionType},
                        IsActionTypeFixed = true
                    });
        }

        /// <summary>
        /// Returns false without a dialog when the session has no resource-type list for the action
        /// type. When the target is not Required, NoneResource comes first. The context is null, so
        /// any new object is created without one.
        /// </summary>
        public static bool SelectActionTarget(ref IResource resource, ActionTypes actionType, UseOption targetUse)
        {
            if (Globals.CurrentSession.ActionTypeMap.ContainsKey(actionType))
            {
                var resourceTypes = Globals.CurrentSession.ActionTypeMap[actionType];
                return SelectAddableResource(ref resource,
                    Resources.Utils_SelectFailoverServer_Caption, 
                    Resources.Utils_TableCaption_AvailableResources, 
                    () => Globals.CurrentSession.DataReader.GetData<Resource>().Values.Where(x => resourceTypes.Contains(x.Type)),
                    targetUse == UseOption.Required ? null : Garvanex.Shell.Data.ServerModelHelpers.NoneResource,
                    resourceTypes.ToList(), 
                    true,
                    null);
            }
            return false;
        }

        /// <summary>
        /// Like SelectActionTarget, but it also returns false when there is no session or no action
        /// type map, and it lists candidates from context.DataSet. context and its DataSet must
        /// therefore be set.
        /// </summary>
        public static bool SelectActionTarget2(ref IResource resource, ActionTypes actionType, UseOption targetUse, ResourceContext context)
        {
            if (Globals.CurrentSession == null || Globals.CurrentSession.ActionTypeMap == null)
            {
                return false;
            }

            if (!Globals.CurrentSession.ActionTypeMap.ContainsKey(actionType))
            {
                return false;
            }
            var resourceTypes = Globals.CurrentSession.ActionTypeMap[actionType];
            return SelectAddableResource(ref resource,
                Resources.Utils_SelectFailoverServer_Caption,
                Resources.Utils_TableCaption_AvailableResources,
                d => d.Resources.Where(x => resourceTypes.Contains(x.CsObject.Type)).Select(x => x.CsObject),
                targetUse == UseOption.Required ? null : Garvanex.Shell.Data.ServerModelHelpers.NoneResource,
                resourceTypes.ToList(),
                true,
                context);
        }

        /// <summary>
        /// Predicate-based entry point. With getTypes, every read of the list refreshes Resource
        /// and those types first. Without it, the list comes from GetData&lt;Resource&gt;. Both
        /// sources are delegates, so they run only when the selector reads its items.
        /// </summary>
        public static bool SelectAddableResource(ref IResource resource, string caption, string tableCaption,
            Func<IResource, bool> resourcePredicate, IResource defaultResource, List<ResourceType> newResourceTypes = null, bool isNewAvailable = false, IList<CSObjectTypes> getTypes = null, ResourceContext context = null)
        {
            if (getTypes != null)
            {
                Func<IEnumerable<IResource>> refreshingSource = () =>
                {
                    // Resource is always refreshed first, followed by the caller's types. For
                    // example, getTypes {ExternalService} refreshes [Resource, ExternalService].
                    Globals.CurrentSession.DataReader.Refresh(new[] { CSObjectTypes.Resource }.Concat(getTypes).ToArray());
                    return Globals.CurrentSession.DataReader.GetCachedData<Resource>().Values.Where<IResource>(resourcePredicate);
                };
                return SelectAddableResource(ref resource, caption, tableCaption, refreshingSource, defaultResource, newResourceTypes, isNewAvailable, context);
            }

            return SelectAddableResource(ref resource, caption, tableCaption,
                () => Globals.CurrentSession.DataReader.GetData<Resource>().Values.Where<IResource>(resourcePredicate),
                defaultResource, newResourceTypes, isNewAvailable, context);
        }

        private static bool SelectAddableResource(ref IResource resource, string caption, string tableCaption,
            Func<IEnumerable<IResource>> getResourcesDelegate, IResource defaultResource, List<ResourceType> newResourceTypes, bool isNewAvailable, ResourceContext context)
        {
            // When a defaultResource is given, it is put first in front of the source items. The
            // source delegate runs again each time the items expression is evaluated.
            var selectorViewModel = new SelectSingleResourceSelectorViewModel(() => defaultResource != null ? defaultResource.AsEnumerable().Concat(getResourcesDelegate()) : getResourcesDelegate()) { Caption = caption };
            if (resource != null)
            {
                // A ref parameter cannot be captured by a lambda in C#, so its value is copied
                // into a local for the FirstOrDefault below. If no item has the same Id, Current
                // is set to null.
                var localResource = resource;
                selectorViewModel.Current = selectorViewModel.Items.FirstOrDefault(x => x.Id == localResource.Id);
            }
            if (isNewAvailable && newResourceTypes != null)
            {
                // Create actions are added only when isNewAvailable is true, a type list is given,
                // and the type's object info allows new objects.
                foreach (var type in newResourceTypes.Where(x => x.GetCsObjectInfo().IsNewAllowed))
                {
                    selectorViewModel.AddCreateAction(type.ToCSObjectTypes());
                }
            }

            var wrapper = new ViewWrapper
            {
                View = new ResourceView
                {
                    ViewModel = selectorViewModel,
                    TableCaption = tableCaption
                },
                ViewHeaderControlMode = ViewHeaderControlMode.Caption
            };
            var res = DialogUtils.ShowDialogView(wrapper);
            // Explicit cast of the dialog result. If the result is of another type,
            // InvalidCastException is thrown.
            var csObjectResult = (CsObjectViewDialogResult)res;
            // When the user asked for a new object, the new object's type and Resource are
            // refreshed after a successful creation, and the created Resource is looked up by its
            // new Id. If creation is cancelled, false is returned and resource keeps its incoming
            // value.
            if (csObjectResult.IsNewRequested)
            {
                var newType = csObjectResult.NewObjectType;
                var csObjectResult2 = CreateCSObject(newType.GetObjectType(), context);
                if ((ViewDialogResult)csObjectResult2)
                {
                    Globals.CurrentSession.DataReader.Refresh(new List<CSObjectTypes> { newType, CSObjectTypes.Resource });
                    resource = Globals.CurrentSession.DataReader.GetCachedItem<Resource>(csObjectResult2.Id);
                    return true;
                }
                return false;
            }
            else
            {
                // resource is overwritten with Current whatever the dialog outcome, and the
                // returned Result, converted to bool, tells the caller whether the choice was
                // confirmed.
                resource = selectorViewModel.Current;
                return selectorViewModel.Result;
            }
        }

        private static bool SelectAddableResource(ref IResource resource, string caption, string tableCaption,
            Func<CsObjectDataSet, IEnumerable<IResource>> getResourcesDelegate, IResource defaultResource, List<ResourceType> newResourceTypes, bool isNewAvailable, ResourceContext context)
        {
            // Reads context.DataSet inside the items delegate, so context must be non-null by the
            // time the selector evaluates its items.
            var selectorViewModel = new SelectSingleResourceSelectorViewModel(() => defaultResource != null ? defaultResource.AsEnumerable().Concat(getResourcesDelegate(context.DataSet)) : getResourcesDelegate(context.DataSet)) { Caption = caption };
            if (resource != null)
            {
                var localResource = resource;
                selectorViewModel.Current = selectorViewModel.Items.FirstOrDefault(x => x.Id == localResource.Id);
            }
            if (isNewAvailable && newResourceTypes != null)
            {
                foreach (var type in newResourceTypes.Where(x => x.GetCsObjectInfo().IsNewAllowed))
                {
                    selectorViewModel.AddCreateAction(type.ToCSObjectTypes());
                }
            }

            var wrapper = new ViewWrapper
            {
                View = new ResourceView
                {
                    ViewModel = selectorViewModel,
                    TableCaption = tableCaption
                },
                ViewHeaderControlMode = ViewHeaderControlMode.Caption
            };
            var res = DialogUtils.ShowDialogView(wrapper);
            var csObjectResult = (CsObjectViewDialogResult)res;
            if (csObjectResult.IsNewRequested)
            {
                var newType = csObjectResult.NewObjectType;
                var dialogResult = CreateCSObject(newType.GetObjectType(), context);
                if ((ViewDialogResult)dialogResult)
                {
                    // The new object is looked up in the context's dataset rows, not through a
                    // cache refresh. First throws InvalidOperationException when no row has the
                    // created Id.
                    resource = context.DataSet.GetCollection<ICsObjectRow<IResource>>().First(x => x.CsObject.Id == dialogResult.Id).CsObject;
                    return true;
                }
                return false;
            }
            else
            {
                // As in the other overload, Current is written back even when Result is false.
                resource = selectorViewModel.Current;
                return selectorViewModel.Result;
            }
        }

        /// <summary>
        /// Offers only BolidOrionConfig resources, with no "none" entry and with creation of new
        /// ones allowed.
        /// </summary>
        public static bool SelectBolidOrion(ref IResource resource)
        {
            return SelectAddableResource(ref resource, 
                Resources.Utils_SelectBolidOrion_Select, 
                Resources.Utils_SelectBolidOrion_Available_items,
                x => x.Type == ResourceType.BolidOrionConfig, 
                 null,
                new List<ResourceType> { ResourceType.BolidOrionConfig },
                 true, null, null);
        }

        /// <summary>
        /// iconId is overwritten with the selector's Current even when the dialog is cancelled. The
        /// return value, converted from the dialog result, tells the caller whether to use it.
        /// </summary>
        public static bool SelectBuiltInIcon(ref string iconId)
        {
            var selectorViewModel = new IconSelectorViewModel { Current = iconId };
            var wrapper = new IconSelectorView { ViewModel = selectorViewModel };
            var dialogResult = DialogUtils.ShowDialogView(wrapper);
            iconId = selectorViewModel.Current;
            return dialogResult;
        }

        /// <summary>
        /// Preselects the entry whose DeviceModel Id matches selectedModel. selectedModel is
        /// replaced only when the dialog returns true, and is left unchanged otherwise.
        /// </summary>
        public static bool SelectCategorizedModel(IList<CategorizedDeviceModel> items, ref DeviceModelWrapper selectedModel)
        {
            var selectorViewModel = new CategorizedModelSelectorViewModel(items);
            var wrapper = new ViewWrapper
                              {
                                  View = new CategorizedModelSelectorView
                                             {
                                                 ViewModel = selectorViewModel,
                                                 TableCaption = Resources.Utils_CategorizedModel_TableCaption
                                             },
                                  ViewHeaderControlMode = ViewHeaderControlMode.Caption
                              };

            if (selectedModel != null)
            {
                // A ref parameter cannot be captured by the lambda below, hence the local copy.
                var model = selectedModel;
                var categorizedDeviceModel = items.FirstOrDefault(x => x.DeviceModel.Id == model.Id);
                if (categorizedDeviceModel != null)
                {
                    selectorViewModel.Current = categorizedDeviceModel;
                }
            }

            if (DialogUtils.ShowDialogView(wrapper))
            {
                selectedModel = selectorViewModel.Current.DeviceModel;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Lists every channel from GetData, with no "none" entry and no option to create a new
        /// one.
        /// </summary>
        public static bool SelectChannel(ref IResource resource)
        {
            return SelectAddableResource(ref resource, Resources.Utils_SelectChannel_Caption, Resources.Utils_SelectChannel_TableCaption,
                () => Globals.CurrentSession.DataReader.GetData<DeviceChannel>().Values, null, null, false, null);
        }

        /// <summary>
        /// A null serverId lists every channel. A value keeps only channels with that ServerId.
        /// allowNone puts a channel-typed "none" placeholder first, and caption falls back to the
        /// standard channel caption.
        /// </summary>
        public static bool SelectChannel(ref IResource resource, int? serverId, bool allowNone, string caption = null)
        {
            var dataSourceDefaultResource = allowNone ? new DefaultResource(CSObjectTypes.DeviceChannel, ResourceType.DeviceChannel, Resources.Utils_SelectChannel_Title_None) : null;
            return SelectAddableResource(ref resource, caption ?? Resources.Utils_SelectChannel_Caption, Resources.Utils_SelectChannel_TableCaption, () =>
                                                                                                                                           Globals.CurrentSession.DataReader.GetData<DeviceChannel>().Values.Where(x => !serverId.HasValue || x.ServerId == serverId)
                , dataSourceDefaultResource, null, false, null);
        }

        public static bool SelectChannelAudioSource(ref IResource resource, DeviceChannel targetChannel, bool allowNone, string caption = null)
        {
            var dataSourceDefaultResource = allowNone ? new DefaultResource(CSObjectTypes.DeviceChannel, ResourceType.DeviceChannel, Resources.Utils_SelectChannel_Title_None) : null;

            // A channel qualifies only if all of these hold: it is not the target, it has a
            // non-zero ServerId equal to the target's, its AudioSourceId is 0, and its device
            // exists and its device model lacks Replication. For example, with the target on
            // server 3, a channel on server 3 with AudioSourceId 0 on an ordinary device is
            // listed, while one with AudioSourceId 12 is not.
            Func<IEnumerable<IResource>> resources = () =>
                                {
                                    var res = new List<IResource>();

                                    foreach (var channel in Globals.CurrentSession.DataReader.GetCachedData<DeviceChannel>().Values)
                                    {                                        
                                        if (
                                             channel.Id != targetChannel.Id &&
                                             channel.ServerId != 0 &&
                                             channel.ServerId == targetChannel.ServerId &&
                                             channel.AudioSourceId == 0)
                                        {
                                            var device = channel.GetDevice();
                                            if (device != null)
                                            {
                                                var deviceModel = device.GetDeviceModel();
                                                if (!deviceModel.Capabilities.HasFlag(DeviceModelCapabilities.Replication))
                                                {
                                                    res.Add(channel);
                                                }
                                            }
                                        }
                                    }

                                    return res;
                                };




            // The filtered cached list is built anew each time the selector reads its items.
            return SelectAddableResource(ref resource, caption ?? Resources.Utils_SelectChannel_Caption, Resources.Utils_SelectChannel_TableCaption, resources, dataSourceDefaultResource, null, false, null);
        }

        public static bool SelectDataSource(ref IResource resource, bool allowNone, bool allowDisabled, int? serverId)
        {
            var dataSourceDefaultResource = allowNone ? new DefaultResource(CSObjectTypes.DataSource, ResourceType.DataSource, Resources.Utils_SelectDataSource_Title_None) : null;
            // A source on a different server than a given serverId is excluded. Otherwise it is
            // included if allowDisabled is true, and only if Enabled when allowDisabled is false.
            // For example, serverId 4, a source on server 4 and allowDisabled false: a disabled
            // source is hidden.
            return SelectAddableResource(ref resource, Resources.Utils_SelectDataSource_Caption, Resources.Utils_SelectDataSource_TableCaption, () => Globals.CurrentSession.DataReader.GetCachedData<DataSource>().Values.Where(x =>
                serverId.HasValue && serverId != x.ServerId ? false : allowDisabled ? true : x.Enabled),
                dataSourceDefaultResource, null, false, null);
        }

        public static bool SelectDataSourceProfile(ref IResource resource, bool allowNone)
        {
            // Lists every cached data source profile, with an optional "none" entry and no option
            // to create a new one.
            var profileDefaultResource = allowNone ? new DefaultResource(CSObjectTypes.DataSourceProfile, ResourceType.DataSourceProfile, Resources.Utils_SelectDataSourceProfile_Title_None) : null;
            return SelectAddableResource(ref resource, Resources.Utils_SelectDataSourceProfile_Caption, Resources.Utils_SelectDataSourceProfile_TableCaption, () => Globals.CurrentSession.DataReader.GetCachedData<DataSourceProfile>().Values,
                profileDefaultResource, null, false, null);
        }

        public static bool SelectDetachedChannel(ref IResource resource, IEnumerable<IResource> taken)
        {
            // Lists cached channels with ParentId 0, minus those in taken. Taken channels are
            // matched with ResourceEqualityComparer rather than by reference.
            return SelectAddableResource(ref resource, Resources.Utils_SelectDetachedChannel_Caption, Resources.Utils_SelectDetachedChannel_TableCaption,
                () => Globals.CurrentSession.DataReader.GetCachedData<DeviceChannel>().Values.Where(x => x.ParentId == 0).Except(taken, new ResourceEqualityComparer()), null, null, false, null);
        }

        public static bool SelectDeviceModel(Func<DeviceModelWrapper, bool> modelSelector, ref DeviceModelWrapper selectedModel)
        {
            // The model list is filtered by modelSelector. selectedModel is preselected as given
            // and replaced only when the dialog returns true.
            var selectorViewModel = new ModelSelectorViewModel(modelSelector);
            var wrapper = new ViewWrapper
                              {
                                  View = new ModelSelectorView
                                             {
                                                 ViewModel = selectorViewModel,
                                                 TableCaption = Resources.Utils_DeviceModel_TableCaption
                                             },
                                  ViewHeaderControlMode = ViewHeaderControlMode.Caption
                              };

            if (selectedModel != null)
            {
                selectorViewModel.Current = selectedModel;
            }

            if (DialogUtils.ShowDialogView(wrapper))
            {
                selectedModel = selectorViewModel.Current;
                return true;
            }

            return false;
        }

        public static bool SelectDigitalCertificate(ref IResource certificate, ResourceContext context, bool isEditable)
        {
            // An editable selector over fresh HttpsCertificate data. Passing the certificate
            // object type lets it offer creation when isEditable allows.
            var selectorViewModel = new EditableResourceSelectorViewModel(isEditable, () => Globals.CurrentSession.DataReader.GetData<HttpsCertificate>().Select(x => x.Value), new[] { CSObjectTypes.HttpsCertificate });
            selectorViewModel.Caption = Resources.Utils_SelectDigitalSertificateId_ViewCaption;

            var wrapper = new ViewWrapper
                              {
                                  View = new ResourceView
                                             {
                                                 ViewModel = selectorViewModel,
                                                 TableCaption = Resources.Utils_SelectDigitalCertificate_TableCaption
                                             },
                                  ViewHeaderControlMode = ViewHeaderControlMode.Caption
                              };
            var result = DialogUtils.ShowDialogView(wrapper);
            var csObjectResult = (CsObjectViewDialogResult)result;
            // After a successful creation, the certificate and resource caches are refreshed and
            // the new certificate is read from the cache by Id. If creation is cancelled, false is
            // returned and certificate is unchanged.
            if (csObjectResult.IsNewRequested)
            {
                var newType = csObjectResult.NewObjectType;
                var csObjectResult2 = CreateCSObject(newType.GetObjectType(), context);
                if ((ViewDialogResult)csObjectResult2)
                {
                    Globals.CurrentSession.DataReader.Refresh<HttpsCertificate>();
                    Globals.CurrentSession.DataReader.Refresh<Resource>();
                    certificate = Globals.CurrentSession.DataReader.GetCachedItem<HttpsCertificate>(csObjectResult2.Id);
                    return true;
                }
                return false;
            }
            else if (selectorViewModel.Result.IsSuccess && selectorViewModel.Current != null)
            {
                Globals.CurrentSession.DataReader.Refresh<HttpsCertificate>();
                Globals.CurrentSession.DataReader.Refresh<Resource>();
                certificate = (HttpsCertificate)selectorViewModel.Current;
            }
            return selectorViewModel.Result;
        }

        public static bool SelectDoorConfig(ref IResource resource, int? accessControlId)
        {
            // A null accessControlId lists every cached door config. A value keeps only those with
            // that AccessControlId. There is no "none" entry, and creation is allowed with a null
            // context.
            return SelectAddableResource(ref resource,
                Resources.Utils_SelectDoorConfig_Select,                
                Resources.Utils_SelectDoorConfig_Available_items,
                () => Globals.CurrentSession.DataReader.GetCachedData<DoorConfig>().Values.Where(x => !accessControlId.HasValue || x.AccessControlId == accessControlId),
                 null,
                new List<ResourceType> { ResourceType.DoorConfig },
                true,
                null);
        }

        public static bool SelectEventCondition(ref IResource resource, IResource server)
        {
            // Collects the Ids of event conditions that belong to the given server. The list then
            // shows the matching Resource entries, chosen by Id membership in this set.
            var conditionIds = new SortedSet<int>();
            foreach (var item in Globals.CurrentSession.DataReader.GetData<EventCondition>().Values.Where(x => x.ServerId == server.Id).Select(x => x.Id))
            {
                conditionIds.Add(item);
            }

            return SelectAddableResource(ref resource, Resources.Utils_SelectEventCondition_Caption,
                Resources.Utils_SelectEventCondition_TableCaption,
                () => Globals.CurrentSession.DataReader.GetData<Resource>().Values.Where(x => conditionIds.Contains(x.Id)), new DefaultResource(CSObjectTypes.EventCondition, ResourceType.EventCondition, Resources.Utils_AssignServer_Title_None),
                new List<ResourceType> { ResourceType.EventCondition }, true, new ResourceContext { Server = server });
        }

        public static bool SelectEventSchedule(ref IResource resource)
        {
            // Lists event schedules with a "none" entry first, and allows new ones to be created.
            return SelectAddableResource(ref resource, Resources.Utils_SelectEventSchedule_Caption, Resources.Utils_SelectEventSchedule_TableCaption,
                x => x.Type == ResourceType.EventSchedule, new DefaultResource(CSObjectTypes.EventSchedule, ResourceType.EventSchedule, Resources.Utils_AssignServer_Title_None),
                new List<ResourceType> { ResourceType.EventSchedule }, true, null, null);
        }

        public static bool SelectEventSource(ref IResource resource, EventTypes eventType, UseOption sourceUse)
        {            
            // Returns false without a dialog when there is no session, no event type map, or no
            // entry for this event type.
            if (Globals.CurrentSession == null || Globals.CurrentSession.EventTypeMap == null)
            {
                return false;
            }

            if (!Globals.CurrentSession.EventTypeMap.ContainsKey(eventType))
            {
                return false;
            }
            var resourceTypes = Globals.CurrentSession.EventTypeMap[eventType];
            return SelectAddableResource(ref resource, Resources.Utils_SelectEventSource_Caption, Resources.Utils_TableCaption_AvailableResources,
                () => Globals.CurrentSession.DataReader.GetData<Resource>().Values.Where(x => resourceTypes.Contains(x.Type)),
                sourceUse != UseOption.Required ? Garvanex.Shell.Data.ServerModelHelpers.NoneResource : null, resourceTypes.ToList(), true, null);
        }

        public static bool SelectExternalService(ref IResource resource)
        {
            // Passing ExternalService as getTypes makes each read of the list refresh Resource and
            // ExternalService first. Creation is not offered.
            return SelectAddableResource(ref resource, Resources.Utils_SelectExternalService_Caption, Resources.Utils_SelectExternalService_TableCaption,
                x => x.Type == ResourceType.ExternalService, null, null, false, new[] { CSObjectTypes.ExternalService }, null);
        }

        public static bool SelectExternalServiceGroup(ref IResource resource, IList<IResource> resources)
        {
            // Lists exactly the resources the caller provides, re-read from that collection each
            // time the selector evaluates it.
            return SelectAddableResource(ref resource, Resources.Utils_SelectExternalServiceGroup_Caption, Resources.Utils_SelectExternalServiceGroup_TableCaption, () => resources, null, null, false, null);
        }

        public static bool SelectExternalServiceGroup(ref IResource resource)
        {
            // Lists external service groups with an "empty group" placeholder first, and allows
            // new groups to be created.
            return SelectAddableResource(ref resource, Resources.Utils_SelectExternalServiceGroup_Caption, Resources.Utils_SelectExternalServiceGroup_TableCaption, x => x.Type == ResourceType.ExternalServiceGroup, new DefaultResource(CSObjectTypes.ExternalServiceGroup, ResourceType.ExternalServiceGroup, Resources.ExternalServiceDetailViewModel_GroupTitle_Empty), new List<ResourceType> { ResourceType.ExternalServiceGroup }, true, null, null);
        }

        public static bool SelectFailoverCluster(ref IResource resource)
        {
            // Lists failover clusters with a "none" entry first, and allows new clusters to be
            // created.
            return SelectAddableResource(ref resource, Resources.Utils_SelectFailoverCluster_Caption, Resources.Utils_SelectFailoverCluster_TableCaption,
                x => x.Type == ResourceType.FailoverCluster, new DefaultResource(CSObjectTypes.FailoverCluster, ResourceType.FailoverCluster, Resources.Utils_AssignServer_Title_None),
                new List<ResourceType> { ResourceType.FailoverCluster }, true, null, null);
        }

        public static bool SelectFailoverServer(int failoverClusterId, ref IResource resource)
        {
            // Keeps only servers that are not central, belong to the given cluster and are
            // failover nodes. A "none" server entry comes first.
            return SelectAddableResource(ref resource, Resources.Utils_SelectServer_Caption, Resources.Utils_TableCaption_AvailableResources, () =>
                                                                                                                                                Globals.CurrentSession.DataReader.GetData<Server>().Values.Where(x => !x.IsCentral() && x.FailoverClusterId == failoverClusterId && x.IsFailoverNode()),
                new DefaultResource(CSObjectTypes.Server, ResourceType.Server, Resources.Utils_AssignServer_Title_None), null, false, null);
        }

        public static bool SelectMailServer(ref IResource resource, bool allowNone)
        {
            // The "none" entry is given the generic Resource type rather than MailServer.
            return SelectAddableResource(ref resource, Resources.Utils_SelectMailServer_Caption, Resources.Utils_SelectMailServer_TableCaption,
                x => x.Type == ResourceType.MailServer, allowNone ? new DefaultResource(CSObjectTypes.Resource, ResourceType.Resource, Resources.Utils_SelectMailServer_Title_None) : null,
                new List<ResourceType> { ResourceType.MailServer }, true, null, null);
        }

        public static bool SelectMapForHighlighOnMapAction(ref IResource resource, IResource defaultResource)
        {
            // Both Map and GeoMap resources are listed. The caller chooses the first entry, or
            // passes null to leave it out.
            return SelectAddableResource(ref resource, Resources.Utils_SelectMapForHighlighOnMapAction_Select_map, Resources.Utils_SelectMapForHighlighOnMapAction_Available_maps,
                 x => x.Type == ResourceType.Map || x.Type == ResourceType.GeoMap, defaultResource,
                new List<ResourceType> { ResourceType.Map, ResourceType.GeoMap }, true, null, null);
        }

        public static bool SelectNetwork(ref IResource resource)
        {
            // Lists networks after refreshing Network data on each read, with a network-typed
            // placeholder first and creation allowed.
            return SelectAddableResource(ref resource, Resources.Utils_SelectNetwork_Caption,
                Resources.Utils_SelectNetwork_TableCaption, x => x.Type == ResourceType.Network,
                new DefaultResource(CSObjectTypes.Network, ResourceType.Network, Resources.Utils_SelectNetwork_ResourceType_Network_Title),
                new List<ResourceType> { ResourceType.Network }, true, new[] { CSObjectTypes.Network }, null);
        }

        public static bool SelectOrganization(ref IResource resource)
        {
            // Lists organizations with a "none" entry. Because isNewAvailable is false, no create
            // action is offered even though a type list is given.
            return SelectAddableResource(ref resource, Resources.Utils_SelectOrganization_Caption, Resources.Utils_SelectOrganization_TableCaption,
                x => x.Type == ResourceType.Organization,
                new DefaultResource(CSObjectTypes.Organization, ResourceType.Organization, Resources.Utils_AssignServer_Title_None), new List<ResourceType> { ResourceType.Organization },
                false, null, null);
        }

        public static bool SelectRecordingConfig(ref IResource resource)
        {
            // Lists recording configs with no "none" entry, and allows new ones to be created.
            return SelectAddableResource(ref resource, Resources.Utils_SelectRecordingConfig_Caption, Resources.Utils_SelectRecordingConfig_TableCaption,
                x => x.Type == ResourceType.RecordingConfig, null, new List<ResourceType> { ResourceType.RecordingConfig }, true, null, null);
        }

        public static bool SelectRecordingProfile(ref IResource resource)
        {
            // Lists recording profiles with no "none" entry, and allows new ones to be created.
            return SelectAddableResource(ref resource, Resources.Utils_SelectRecordingProfile_Caption, Resources.Utils_SelectRecordingProfile_TableCaption,
                x => x.Type == ResourceType.RecordingProfile, null, new List<ResourceType> { ResourceType.RecordingProfile }, true, null, null);
        }

        public static bool SelectRecordingProfileOrSchedule(ref IResource resource)
        {
            // Lists recording profiles and recording schedules together in one selector. The user
            // can create either type.
            return SelectAddableResource(ref resource, Resources.Utils_SelectRecordingProfileOrSchedule_Caption,
                Resources.Utils_SelectRecordingProfileOrSchedule_TableCaption, x => x.Type == ResourceType.RecordingProfile || x.Type == ResourceType.RecordingSchedule,
                null, new List<ResourceType>() { ResourceType.RecordingProfile, ResourceType.RecordingSchedule }, true, null, null);
        }

        public static bool SelectServer(ref IResource resource)
        {
            // Lists servers with a "none" entry first. Creation is not offered.
            return SelectAddableResource(ref resource, Resources.Utils_SelectServer_Caption, Resources.Utils_AssignServer_TableCaption,
                x => x.Type == ResourceType.Server, new DefaultResource(CSObjectTypes.Server, ResourceType.Server, Resources.Utils_AssignServer_Title_None), new List<ResourceType> { ResourceType.Server }, false, null, null);
        }

        public static bool SelectServerForDevice(ref IResource resource, bool allowNone, bool refresh)
        {
            // Failover nodes and servers with the ReplicationServer role are left out. Central
            // servers are not excluded here.
            Func<Server, bool> predicate = s => !s.IsFailoverNode() && !ServerHelpers.HasRole(s, ServerRoles.ReplicationServer);
            Func<IEnumerable<IResource>> source = () =>
                                                      {
                                                          // refresh picks GetData over the cached map. Because
                                                          // this runs inside the delegate, the choice applies
                                                          // each time the selector reads its items.
                                                          var entityMap = refresh ? Globals.CurrentSession.DataReader.GetData<Server>() : Globals.CurrentSession.DataReader.GetCachedData<Server>();
                                                          var result = entityMap.Values.Where(predicate);
                                                          return result;
                                                      };

            return SelectAddableResource(ref resource, Resources.Utils_SelectServer_Caption, Resources.Utils_AssignServer_TableCaption, () => source(),
                allowNone ? new DefaultResource(CSObjectTypes.Server, ResourceType.Server, Resources.Utils_AssignServer_Title_None) : null, null, false, null);
        }

        public static bool SelectServerNoFailoverCluster(ref IResource resource)
        {
            // Keeps only servers that are not central, do not have the ReplicationServer role, and
            // have FailoverClusterId 0. Data is always freshly read.
            Func<Server, bool> predicate = x => !x.IsCentral() && !ServerHelpers.HasRole(x, ServerRoles.ReplicationServer) && x.FailoverClusterId == 0;
            Func<IEnumerable<IResource>> source = () =>
                                                      {
                                                          var entityMap = Globals.CurrentSession.DataReader.GetData<Server>();
                                                          var result = entityMap.Values.Where(predicate);
                                                          return result;
                                                      };
            return SelectAddableResource(ref resource, Resources.Utils_SelectServer_Caption, Resources.Utils_AssignServer_TableCaption, () => source(),
                null, null, false, null);
        }

        public static bool SelectServerNoNone(ref IResource resource)
        {
            // Same list as SelectServer but with no "none" entry.
            return SelectAddableResource(ref resource, Resources.Utils_SelectServer_Caption, Resources.Utils_AssignServer_TableCaption,
                x => x.Type == ResourceType.Server, null, new List<ResourceType> { ResourceType.Server }, false, null, null);
        }

        public static bool SelectServerStorageId(ref int storageId, ResourceContext context, bool isEditable, bool allowDisabled)
        {
            // Storage with Id 0 is always listed. System storages are listed only when
            // allowDisabled is true. Any other storage is listed only when it belongs to
            // context.Server, so context.Server must be set when the list is evaluated. For
            // example, with allowDisabled false and context server 2, a storage on server 2 is
            // shown and a system storage is hidden.
            var selectorViewModel = new ServerStorageSelectorViewModel(isEditable, () => Globals.CurrentSession.DataReader.GetData<ServerStorage>().Select(x => x.Value).Where(x => x.Id == 0 || (x.IsSystemObject ? allowDisabled : x.ServerId == context.Server.Id))) { Caption = Resources.Utils_SelectServerStorageId_ViewCaption };
            // Preselects from the cache. An id not found in the cache simply leaves nothing
            // preselected.
            if (Globals.CurrentSession.DataReader.GetCachedData<ServerStorage>().TryGetValue(storageId, out ServerStorage resource))
            {
                selectorViewModel.Current = resource;
            }

            var wrapper = new ViewWrapper
            {
                View = new ServerStorageSelectorView
                {
                    ViewModel = selectorViewModel,
                    TableCaption = Resources.Utils_SelectServerStorageId_TableCaption
                },
                ViewHeaderControlMode = ViewHeaderControlMode.Caption
            };
            var result = DialogUtils.ShowDialogView(wrapper);
            var csObjectResult = (CsObjectViewDialogResult)result;
            // After a successful creation, storages are refreshed and the new object's Id is
            // written to storageId. If creation is cancelled, false is returned and storageId
            // keeps its value.
            if (csObjectResult.IsNewRequested)
            {
                var newType = csObjectResult.NewObjectType;
                var csObjectResult2 = CreateCSObject(newType.GetObjectType(), context);
                if ((ViewDialogResult)csObjectResult2)
                {
                    Globals.CurrentSession.DataReader.Refresh<ServerStorage>();
                    storageId = csObjectResult2.Id;
                    return true;
                }
                return false;
            }
            else if (selectorViewModel.Result.IsSuccess && selectorViewModel.Current != null)
            {
                storageId = selectorViewModel.Current.Id;
            }
            return selectorViewModel.Result;
        }

        public static bool SelectUserOrUserGroup(ref IResource resource, bool allowNone)
        {
            // The "none" entry, when allowed, has the generic Resource type because the list mixes
            // users and user groups.
            var userDefaultResource = allowNone ? new DefaultResource(CSObjectTypes.Resource, ResourceType.Resource, Resources.Utils_SelectUserOrUserGroup_Title_None) : null;
            return SelectAddableResource(ref resource, Resources.Utils_SelectUserOrUserGroup_Caption, Resources.Utils_SelectUserOrUserGroup_TableCaption,
                x => x.Type == ResourceType.User || x.Type == ResourceType.UserGroup, userDefaultResource, new List<ResourceType> { ResourceType.User, ResourceType.UserGroup }, true, null, null);
        }

        public static bool SelectVideoWallForPopupObjectAction(ref IResource resource)
        {
            // Lists video walls with no "none" entry, and allows new ones to be created.
            return SelectAddableResource(ref resource, 
                Resources.Utils_SelectVideoWallForPopupObjectAction_Select_videowall, 
                Resources.Utils_SelectVideoWallForPopupObjectAction_Available_videowalls,
                (x => x.Type == ResourceType.VideoWall), null,
                new List<ResourceType> { ResourceType.VideoWall},
                true, null, null);
        }

        public static bool SetDelayTimer(ref DateTime pauseTime, ref EventActionRulePauseMode pauseMode)
        {
            // The nested initializer sets PauseTime and PauseMode on the view's existing ViewModel
            // instance rather than creating a new one.
            var timeSelector = new PauseTimerView { ViewModel = { PauseTime = pauseTime, PauseMode = pauseMode } };

            // Both ref values are written back only when the dialog result casts to true. On any
            // other outcome they keep the caller's values.
            if ((bool)DialogUtils.ShowDialogView(timeSelector))
            {
                pauseTime = timeSelector.ViewModel.PauseTime;
                pauseMode = timeSelector.ViewModel.PauseMode;
                return true;
            }

            return false;
        }

        public static void ShowAboutDialog()
        {
            // Shows the about view modally and ignores the dialog result.
            var view = new AboutView {ViewModel = new AboutViewModel()};
            DialogUtils.ShowDialogView(view);
        }

        /// <summary>
        /// The id string is passed to CreateForm unchanged. Callers may pass their own id.
        /// </summary>
        public static DialogResult ShowMultipleEditConfirmationDialog(string label, IEnumerable<string> fields, string id = "{7AE98A31-E56C-42D3-9A4C-22C4C09AC862}")
        {
            var form = MultipleEditConfirmationDialog.CreateForm(label, fields, id);
            DialogUtils.ShowDialog(form);
            // The form's DialogResult is read after the modal call returns.
            return form.DialogResult;
        }

        /// <summary>
        /// Sets Enabled on every channel first, then builds the request in a second loop. The
        /// objects sent are the caller's, already changed in memory.
        /// </summary>
        public static bool UpdateEnabled(IList<DeviceChannel> channels, bool enabled)
        {
            foreach (var channel in channels)
            {
                channel.Enabled = enabled;
            }

            var updateRequest = new UpdateRequest();
            foreach (var channel in channels)
            {
                updateRequest.UpdateRequestObjects.Add(channel.ToUpdateRequestObject());
            }

            var result = UpdateObjects(updateRequest);
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// Same two-loop pattern as the channel overload, applied to data sources.
        /// </summary>
        public static bool UpdateEnabled(IList<DataSource> dataSources, bool enabled)
        {
            foreach (var dataSource in dataSources)
            {
                dataSource.Enabled = enabled;
            }

            var updateRequest = new UpdateRequest();
            foreach (var dataSource in dataSources)
            {
                updateRequest.UpdateRequestObjects.Add(dataSource.ToUpdateRequestObject());
            }

            var result = UpdateObjects(updateRequest);
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// Same pattern applied to access control configs.
        /// </summary>
        public static bool UpdateEnabled(IList<AccessControlConfig> items, bool enabled)
        {
            foreach (var accessControlConfig in items)
            {
                accessControlConfig.Enabled = enabled;
            }

            var updateRequest = new UpdateRequest();
            foreach (var accessControlConfig in items)
            {
                updateRequest.UpdateRequestObjects.Add(accessControlConfig.ToUpdateRequestObject());
            }

            var result = UpdateObjects(updateRequest);
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// Same pattern applied to BolidOrion configs.
        /// </summary>
        public static bool UpdateEnabled(IList<BolidOrionConfig> items, bool enabled)
        {
            foreach (var bolidOrionConfig in items)
            {
                bolidOrionConfig.Enabled = enabled;
            }

            var updateRequest = new UpdateRequest();
            foreach (var bolidOrionConfig in items)
            {
                updateRequest.UpdateRequestObjects.Add(bolidOrionConfig.ToUpdateRequestObject());
            }

            var result = UpdateObjects(updateRequest);
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// Same pattern applied to shared channels.
        /// </summary>
        public static bool UpdateEnabled(IList<SharedChannel> channels, bool enabled)
        {
            foreach (var sharedChannel in channels)
            {
                sharedChannel.Enabled = enabled;
            }

            var updateRequest = new UpdateRequest();
            foreach (var sharedChannel in channels)
            {
                updateRequest.UpdateRequestObjects.Add(sharedChannel.ToUpdateRequestObject());
            }

            var result = UpdateObjects(updateRequest);
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// Without ToList, a lazy sequence would be enumerated twice. If it yields new objects on
        /// each pass, the second loop would serialise items that were never changed. Materialising
        /// once ensures the same items are both changed and sent.
        /// </summary>
        public static bool UpdateEnabled(IEnumerable<IEnableableCsObject> items, bool enabled)
        {
            var list = items.ToList();
            foreach (var item in list)
            {
                item.Enabled = enabled;
            }

            var update = new UpdateRequest();
            foreach (var item in list)
            {
                // The request uses each item's CsObject, not the wrapper itself.
                update.UpdateRequestObjects.Add(item.CsObject.ToUpdateRequestObject());
            }

            var result = UpdateObjects(update);
            return result != null && result.ErrorCode == 0;
        }

        /// <summary>
        /// Sends the request and reports any failure to the operator; returns the server result
        /// even when ErrorCode is non-zero, and null only when the call throws a GarvanexException,
        /// so callers test both.
        /// </summary>
        public static UpdateResult UpdateObjects(UpdateRequest request)
        {
            try
            {
                // Any exception other than GarvanexException passes straight to the caller.
                var result = Globals.CurrentSession.DataManager.UpdateObjects(request);
                if (result.ErrorCode != 0)
                {
                    var title = string.Empty;
                    var message = CSException.GetErrorMessage(result.ErrorCode);
                    // The result's Cookie identifies which request entry failed. If no entry has
                    // that cookie, title stays empty and the error text still shows the code and
                    // message.
                    var objectCookie = result.Cookie;
                    var requestObject = request.UpdateRequestObjects.FirstOrDefault(x => x.Cookie == objectCookie);
                    if (requestObject != null)
                    {
                        var csObject = requestObject.CSObject;
                        var commonResource = csObject as IResource;
                        // Chooses one of four descriptions: Create or any other operation,
                        // combined with whether the object is an IResource. Creates omit the Id,
                        // and non-resources are described by ObjectType.
                        var csObjectInfo = requestObject.OperationType == RequestOperationType.Create
                            ? commonResource != null
                                ? string.Format(Resources.Utils_UpdateObjects_RequestOperationType_IsNew_Resource_Format, commonResource.Type, commonResource.Title)
                                : string.Format(Resources.Utils_UpdateObjects_RequestOperationType_IsNew_NoResource_Format, csObject.ObjectType)
                            : commonResource != null
                                ? string.Format(Resources.Utils_UpdateObjects_RequestOperationType_NotNew_Resource_Format, commonResource.Type, commonResource.Id, commonResource.Title)
                                : string.Format(Resources.Utils_UpdateObjects_RequestOperationType_NotNew_NoResource_Format, csObject.ObjectType, csObject.Id);
                        // Operation types other than Update, Delete and Create fall back to the
                        // default wording.
                        switch (requestObject.OperationType)
                        {
                            case RequestOperationType.Update:
                                title = string.Format(Resources.Utils_UpdateObjects_OperationType_Update, csObjectInfo);
                                break;
                            case RequestOperationType.Delete:
                                title = string.Format(Resources.Utils_UpdateObjects_OperationType_Delete, csObjectInfo);
                                break;
                            case RequestOperationType.Create:
                                title = string.Format(Resources.Utils_UpdateObjects_OperationType_New, csObjectInfo);
                                break;
                            default:
                                title = string.Format(Resources.Utils_UpdateObjects_OperationType_Default, csObjectInfo);
                                break;
                        }
                    }

                    var text = string.Format(Resources.Utils_UpdateObjects_Error_Text, title, result.ErrorCode, message);
                    // The error dialog is passed to Globals.SendOnUi instead of being shown here.
                    // The result is returned afterwards either way.
                    Globals.SendOnUi(() => DialogUtils.ShowError(text, Resources.Utils_UpdateObjects_Server_Error,
                        Resources.Utils_UpdateObjects_Error));
                }
                return result;
            }
            catch (GarvanexException garvanexException)
            {
                // The error code shown comes from an inner CSException when there is one.
                // Otherwise 0 is shown next to the outer exception's message.
                var exception = garvanexException.InnerException as CSException;
                var text = string.Format(Resources.Utils_UpdateObjects_Error_Text, string.Empty, exception != null ? exception.ErrorCode : 0, garvanexException.Message);
                Globals.SendOnUi(() => DialogUtils.ShowError(text, Resources.Utils_UpdateObjects_Server_Error,
                    Resources.Utils_UpdateObjects_Error));
            }
            // Reached only after a caught GarvanexException, which is the single case in which
            // this method returns null.
            return null;
        }
    }
}
