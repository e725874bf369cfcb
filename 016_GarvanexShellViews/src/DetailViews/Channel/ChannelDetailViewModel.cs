/*
 * Edits a DeviceChannel on one page. Load copies the channel's title, video-loss time and seven
 * ids into fields and picker properties, then resets change tracking so the loaded values count as
 * unchanged. Save writes them back, with an empty picker written as 0. Each picker command opens a
 * selection dialog seeded with the current id; on confirmation it stores the new id and raises a
 * change notification for every property, so the name and image getters re-read their pickers. A
 * new main-stream recording config is first offered to the parent ChannelViewModel, which can
 * cancel it. The picker commands stay disabled until Load has set the channel.
 */
using System.Drawing;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Resource = CentralServer.Resource;

namespace Garvanex.Shell.Views.DetailViews.Channel
{
    /// <summary>
    /// The channel's details page: title, organization, the recording config and storage of the
    /// main, secondary and camera-side streams, the video-loss time and the source id.
    /// </summary>
    public class ChannelDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, ITitleProvider
    {
        /// <summary>
        /// The channel given to Load. It is null before that, which disables every picker command
        /// and makes IsTitleEditable false and SourceGuid empty.
        /// </summary>
        private DeviceChannel _resource;
        /// <summary>
        /// The parent device, read from the session cache in Load. It is null when the channel's
        /// ParentId is 0, and then IsEdgeRecordingSupported is false.
        /// </summary>
        private CentralServer.Device _device;

        /// <summary>
        /// Load writes this field directly and not through the setter, and ResetChanges then makes
        /// that value the baseline, so loading is not counted as an edit.
        /// </summary>
        [TrackChanges]
        private string _title;

        /// <summary>
        /// A count of seconds. The validation rule rejects negatives, so 0 is the lowest accepted
        /// value; for example, -1 fails and 0 passes.
        /// </summary>
        [TrackChanges]
        private int _videoLostTimeSeconds;

        /// <summary>
        /// Creates the seven pickers and registers them as sub-models, so their changes count
        /// toward this page's change tracking. Then it adds the validation rules and binds each
        /// command to the picker it edits.
        /// </summary>
        public ChannelDetailViewModel()
        {
            OrganizationId = new ResourceIdImageTextProperty();
            MainstreamRecordingConfigId = new ResourceIdImageTextProperty();
            SubstreamRecordingConfigId = new ResourceIdImageTextProperty();
            EdgeStreamRecordingConfigId = new ResourceIdImageTextProperty();
            // The three storage pickers use a different property type from the organization and
            // config pickers, and they show their text through the server-storage display-name
            // formatter.
            MainstreamStorageId = new ObjectImageTextProperty(0) { TextFormatter = Globals.Formatters.ServerStorageDisplayNameFormatter };
            SubstreamStorageId = new ObjectImageTextProperty(0) { TextFormatter = Globals.Formatters.ServerStorageDisplayNameFormatter };
            EdgeStreamStorageId = new ObjectImageTextProperty(0) { TextFormatter = Globals.Formatters.ServerStorageDisplayNameFormatter };
            RegisterSubModel(() => OrganizationId);
            RegisterSubModel(() => MainstreamRecordingConfigId);
            RegisterSubModel(() => SubstreamRecordingConfigId);
            RegisterSubModel(() => EdgeStreamRecordingConfigId);
            RegisterSubModel(() => MainstreamStorageId);
            RegisterSubModel(() => SubstreamStorageId);
            RegisterSubModel(() => EdgeStreamStorageId);

            // Any title made only of whitespace fails, as does an empty or null one. For example,
            // "   " is rejected and " A " is accepted.
            AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title),
                x => string.Format(Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
            AddValidationRule(() => VideoLostTimeSeconds, () => this, x => x.VideoLostTimeSeconds >= 0,
                x => string.Format(Resources.GenericValidation_FieldOutOfRange_ErrorFormat));

            // The three config commands share SelectRecordingConfig. Only the main stream passes
            // true, which sends its choice through the parent's veto. The three storage commands
            // share SelectStorage, and all six use the same enable check.
            RegisterCommand(SelectRecordingConfigCommand = new HardCommand(() => SelectRecordingConfig(MainstreamRecordingConfigId, true), CanExecuteSelectCommand));
            RegisterCommand(SelectSubstreamRecordingConfigCommand = new HardCommand(() => SelectRecordingConfig(SubstreamRecordingConfigId, false), CanExecuteSelectCommand));
            RegisterCommand(SelectEdgeStreamRecordingConfigCommand = new HardCommand(() => SelectRecordingConfig(EdgeStreamRecordingConfigId, false), CanExecuteSelectCommand));
            RegisterCommand(SelectStorageCommand = new HardCommand(() => SelectStorage(MainstreamStorageId), CanExecuteSelectCommand));
            RegisterCommand(SelectSubstreamStorageCommand = new HardCommand(() => SelectStorage(SubstreamStorageId), CanExecuteSelectCommand));
            RegisterCommand(SelectEdgeStreamStorageCommand = new HardCommand(() => SelectStorage(EdgeStreamStorageId), CanExecuteSelectCommand));
            // Changing the organization has its own enable check, which depends on the session's
            // current organization and not on organization mode.
            RegisterCommand(ChangeOrganizationCommand = new HardCommand(ExecuteChangeOrganizationCommand, CanExecuteChangeOrganizationCommand));
        }

        public ICommand SelectRecordingConfigCommand { get; private set; }
        public ICommand SelectSubstreamRecordingConfigCommand { get; private set; }
        public ICommand SelectEdgeStreamRecordingConfigCommand { get; private set; }
        public ICommand SelectStorageCommand { get; private set; }
        public ICommand SelectSubstreamStorageCommand { get; private set; }
        public ICommand SelectEdgeStreamStorageCommand { get; private set; }
        public ICommand ChangeOrganizationCommand { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty OrganizationId { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty MainstreamRecordingConfigId { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty SubstreamRecordingConfigId { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty EdgeStreamRecordingConfigId { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty MainstreamStorageId { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty SubstreamStorageId { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty EdgeStreamStorageId { get; private set; }

        public string Title
        {
            get { return _title; }
            set { SetProperty2(ref _title, value, "Title"); }
        }

        public int VideoLostTimeSeconds
        {
            get { return _videoLostTimeSeconds; }
            set { SetProperty2(ref _videoLostTimeSeconds, value, "VideoLostTimeSeconds"); }
        }

        /// <summary>
        /// Excluded from change notifications. Load sets it, and a negative channel id means the
        /// channel is new.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public bool IsNew { get; private set; }

        /// <summary>
        /// Replicated channels take their title from the source.
        /// </summary>
        public bool IsTitleEditable
        {
            get { return _resource != null && _resource.ReplicationChannelId == 0; }
        }

        /// <summary>
        /// Only devices that keep recordings on their own storage have the camera-side stream.
        /// </summary>
        public bool IsEdgeRecordingSupported
        {
            get { return _device != null && _device.ConfigFlags.HasFlag(DeviceModelCapabilities.DirectAttachedStorage); }
        }

        /// <summary>
        /// The channel's source id as text, or empty before Load. Any value assigned is ignored, so
        /// the view can only display it.
        /// </summary>
        public string SourceGuid
        {
            get { return _resource != null ? _resource.SourceGuid.ToString() : string.Empty; }
            set { }
        }

        /// <summary>
        /// These getters pass through to the picker properties. They show new values because each
        /// selection method raises OnPropertyChanged(null), which tells bindings that every
        /// property changed.
        /// </summary>
        public string OrganizationName { get { return OrganizationId.Text; } }
        public Image OrganizationImage { get { return OrganizationId.Image; } }
        public string MainstreamRecordingConfigName { get { return MainstreamRecordingConfigId.Text; } }
        public Image MainstreamRecordingConfgImage { get { return MainstreamRecordingConfigId.Image; } }
        public string SubstreamRecordingConfigName { get { return SubstreamRecordingConfigId.Text; } }
        public Image SubstreamRecordingConfigImage { get { return SubstreamRecordingConfigId.Image; } }
        public string EdgeStreamRecordingConfigName { get { return EdgeStreamRecordingConfigId.Text; } }
        public Image EdgeStreamRecordingConfigImage { get { return EdgeStreamRecordingConfigId.Image; } }
        public string MainstreamStorageName { get { return MainstreamStorageId.Text; } }
        public Image MainstreamStorageImage { get { return MainstreamStorageId.Image; } }
        public string SubstreamStorageName { get { return SubstreamStorageId.Text; } }
        public Image SubstreamStorageImage { get { return SubstreamStorageId.Image; } }
        public string EdgeStreamStorageName { get { return EdgeStreamStorageId.Text; } }
        public Image EdgeStreamStorageImage { get { return EdgeStreamStorageId.Image; } }

        /// <summary>
        /// Load must run before the commands can execute. It can run again for another channel, and
        /// each call replaces all values and the change baseline.
        /// </summary>
        public void Load(ICSObject resource, ObjectResult response)
        {
            _resource = (DeviceChannel)resource;
            // A ParentId of 0 means the channel has no parent device, so no cache lookup is made.
            _device = _resource.ParentId != 0 ? Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Device>(_resource.ParentId) : null;
            IsNew = _resource.Id < 0;
            // Fields are assigned directly so that no change notifications fire during loading.
            _title = _resource.Title;
            _videoLostTimeSeconds = _resource.VideoLostTime;
            // Reset sets each picker's value as its unchanged starting value, unlike assigning
            // Value, which the selection methods do.
            OrganizationId.Reset(_resource.OrganizationId);
            MainstreamRecordingConfigId.Reset(_resource.RecordingGroupId);
            SubstreamRecordingConfigId.Reset(_resource.SubstreamRecordingGroupId);
            EdgeStreamRecordingConfigId.Reset(_resource.EdgeStreamRecordingGroupId);
            MainstreamStorageId.Reset(_resource.MainStorageId);
            SubstreamStorageId.Reset(_resource.SubStreamStorageId);
            EdgeStreamStorageId.Reset(_resource.EdgeStreamStorageId);

            // This runs after every value is set, so the whole loaded state becomes the baseline.
            // UpdateState follows so that command and edit state reflect the loaded channel.
            ResetChanges();
            UpdateState();
        }

        /// <summary>
        /// Copies every editable value onto the given channel. A picker whose Value is null is
        /// saved as 0, the same id the selection dialogs receive when nothing is picked.
        /// </summary>
        public void Save(ICSObject resource, UpdateRequest request)
        {
            var channel = (DeviceChannel)resource;
            channel.Title = Title;
            channel.VideoLostTime = VideoLostTimeSeconds;
            channel.OrganizationId = (int)(OrganizationId.Value ?? 0);
            channel.RecordingGroupId = (int)(MainstreamRecordingConfigId.Value ?? 0);
            channel.SubstreamRecordingGroupId = (int)(SubstreamRecordingConfigId.Value ?? 0);
            channel.EdgeStreamRecordingGroupId = (int)(EdgeStreamRecordingConfigId.Value ?? 0);
            channel.MainStorageId = (int)(MainstreamStorageId.Value ?? 0);
            channel.SubStreamStorageId = (int)(SubstreamStorageId.Value ?? 0);
            channel.EdgeStreamStorageId = (int)(EdgeStreamStorageId.Value ?? 0);
        }

        /// <summary>
        /// Selection is possible only after Load and only when the session is not in organization
        /// mode.
        /// </summary>
        private bool CanExecuteSelectCommand()
        {
            return _resource != null && !Globals.CurrentSession.IsOrganizationMode;
        }

        /// <summary>
        /// The main stream's config may only change when the channel view lets it: a handler of
        /// RecordingConfigurationChanging can cancel the change.
        /// </summary>
        private void SelectRecordingConfig(ImageTextProperty property, bool isMainstream)
        {
            // The dialog starts from the current id, or 0 when the picker is empty.
            IResource selected = new Resource { Id = (int)(property.Value ?? 0) };
            // If the user cancels the dialog, the picker and the page stay as they were.
            if (!Utils.SelectRecordingConfig(ref selected))
                return;

            // Only the main stream's config can be vetoed. Substream and camera-side choices are
            // applied directly.
            if (isMainstream)
            {
                // When the page's parent is not a ChannelViewModel, the main-stream choice is
                // applied without a veto.
                var channelViewModel = ParentViewModel as ChannelViewModel;
                if (channelViewModel != null)
                {
                    var args = new ResourceChangingEventArgs(selected);
                    channelViewModel.OnRecordingConfigurationChanging(args);
                    if (args.Cancel)
                        return;
                }
            }

            // Setting Value, not calling Reset, marks the picker as changed, and the page counts
            // that as an edit.
            property.Value = selected.Id;
            // Passing null raises a change notification for all properties, so
            // MainstreamRecordingConfigName and the other pass-through getters refresh.
            OnPropertyChanged(null);
        }

        private void SelectStorage(ImageTextProperty property)
        {
            int storageId = (int)(property.Value ?? 0);
            // The channel's server is read from the session cache by ServerId and passed to the
            // picker as its context.
            var server = Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Server>(_resource.ServerId);
            // The picker updates storageId only on confirmation. When it returns false, the
            // property keeps its old value and no notification is raised.
            if (Utils.SelectServerStorageId(ref storageId, new ResourceContext { Server = server }, true, false))
            {
                property.Value = storageId;
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// Enabled only when the session has no current organization (id 0) and a channel has been
        /// loaded.
        /// </summary>
        private bool CanExecuteChangeOrganizationCommand()
        {
            return Globals.CurrentSession.CurrentOrganizationId == 0 && _resource != null;
        }

        private void ExecuteChangeOrganizationCommand()
        {
            // Follows the same pattern as the other pickers: the dialog is seeded with the current
            // organization or 0, and on confirmation the new id is stored and every property is
            // refreshed.
            IResource selected = new Resource { Id = (int)(OrganizationId.Value ?? 0) };
            if (Utils.SelectOrganization(ref selected))
            {
                OrganizationId.Value = selected.Id;
                OnPropertyChanged(null);
            }
        }
    }
}
