/*
 * Loads a list of channels, reduces their motion detection fields to the values they share, and
 * sends edits back. Load fills BulkData from the channels and their devices, then calls the base
 * Load. Save replaces SaveBulkData with an empty object before the base Save, so only the fields
 * the page writes are set. Apply copies those set fields into clones, sends one update request,
 * and only after success copies them into the original channels. Each page's PropertyChanged calls
 * UpdateState.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.NavBar;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.BulkEdit.Channel
{
    /// <summary>
    /// Bulk edit of several channels' motion detection: BulkData holds what the channels share,
    /// the page writes the fields the user changed into SaveBulkData, and Apply sends those fields
    /// to every channel.
    /// </summary>
    public class ChannelViewModel : MultiPageViewModel
    {
        /// <summary>
        /// Replaced by Load; Apply edits these same objects after a successful update.
        /// </summary>
        private List<DeviceChannel> _channels = new List<DeviceChannel>();

        public ChannelViewModel()
        {
            BulkData = new ChannelBulkData();
            SaveBulkData = new ChannelBulkData();

            Groups.Add(new NavBarGroupViewModel
            {
                Image = ImageHelper.GetImage16(ImageType.Channel),
                Text = Resources.ChannelsTableViewModel_SelectedItemsChanged_BulkEdit,
            });
            Items.Add(new NavBarItemViewModel
            {
                Text = "Motion detection",
                Image = UiGlobals.ImageStore16[ImageType.MotionDetector],
                Group = Groups[0],
                Value = 0,
            });
            Pages.Add(new MotionDetectorDetailViewModel(this) { NavBarItem = Items[0] });

            foreach (var page in Pages)
            {
                // Any change on a page, the only page included, refreshes the dialog's state.
                page.PropertyChanged += (sender, e) => UpdateState();
            }
        }

        public ChannelBulkData BulkData { get; private set; }

        public ChannelBulkData SaveBulkData { get; private set; }

        public IList<DeviceChannel> Channels
        {
            get { return _channels; }
        }

        /// <summary>
        /// Gathers the settings the channels share and the capabilities of their devices, then
        /// loads the page.
        /// </summary>
        public void Load(List<DeviceChannel> channels)
        {
            // A null list is treated as empty, so the queries below never see null.
            _channels = channels ?? new List<DeviceChannel>();
            var devices = Globals.CurrentSession.DataReader.GetData<CentralServer.Device>();
            var capabilities = _channels.Select(x =>
            {
                CentralServer.Device device;
                // A channel whose ParentId matches no device contributes 0. That clears every bit
                // of SameCapabilities.
                return devices.TryGetValue(x.ParentId, out device) ? device.ConfigFlags : 0;
            }).ToList();

            var modes = _channels.Select(x => x.MDMode).Distinct().ToList();
            var intervals = _channels.Select(x => x.MDMinimalFrameInterval).Distinct().ToList();
            var sensitivities = _channels.Select(x => x.MDSensitivity).Distinct().ToList();
            var lowResolution = _channels.Select(x => x.MDUseLowResolutionStream).Distinct().ToList();
            // Flags 0b0011 and 0b0110 give Capabilities 0b0111 by OR and SameCapabilities 0b0010
            // by AND. With no channels both are 0; the unseeded Aggregate would throw on an empty
            // list. Each motion field keeps its single distinct value or becomes null:
            // sensitivities 5, 5 give 5, and 5, 7 give null.
            BulkData = new ChannelBulkData
            {
                Count = _channels.Count,
                Capabilities = capabilities.Aggregate((DeviceModelCapabilities)0, (a, b) => a | b),
                SameCapabilities = capabilities.Count == 0 ? 0 : capabilities.Aggregate((a, b) => a & b),
                MDMode = modes.Count == 1 ? modes[0] : (MotionDetectorModes?)null,
                MDMinimalFrameInterval = intervals.Count == 1 ? intervals[0] : (int?)null,
                MDSensitivity = sensitivities.Count == 1 ? sensitivities[0] : (int?)null,
                MDUseLowResolutionStream = lowResolution.Count == 1 ? lowResolution[0] : (bool?)null,
            };
            // The base Load runs after BulkData is replaced, so the page reads the new shared
            // values.
            Load();
        }

        public override void Save()
        {
            // Starts empty, so any field the page leaves null means unchanged and ApplyTo skips
            // it.
            SaveBulkData = new ChannelBulkData { Count = _channels.Count };
            base.Save();
        }

        /// <summary>
        /// Writes the changed settings into a copy of each channel and sends the copies in one
        /// update request; true when the server accepted it.
        /// </summary>
        public override bool Apply()
        {
            var request = new UpdateRequest();
            var copies = new List<DeviceChannel>();
            foreach (var channel in _channels)
            {
                // Clones are edited and sent, so the original channels are left unchanged if the
                // request fails.
                var copy = (DeviceChannel)channel.Clone();
                ApplyTo(copy);
                copies.Add(copy);
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Update, copy));
            }
            if (request.UpdateRequestObjects.Count == 0)
            {
                // With no channels there is nothing to send, and the result counts as success.
                return true;
            }
            var result = Garvanex.Shell.Views.Common.Utils.UpdateObjects(request);
            if (result == null || result.ErrorCode != 0)
            {
                // A null result or a nonzero ErrorCode returns false before any original is
                // touched.
                return false;
            }
            foreach (var channel in _channels)
            {
                // The same fields reach the originals only after the server has accepted them.
                ApplyTo(channel);
            }
            return true;
        }

        private void ApplyTo(DeviceChannel channel)
        {
            // The mode comes from MDModeUpdate, not from SaveBulkData.MDMode, which ApplyTo never
            // reads.
            var mode = ToMode(SaveBulkData.MDModeUpdate);
            if (mode.HasValue)
                channel.MDMode = mode.Value;
            if (SaveBulkData.MDMinimalFrameInterval.HasValue)
                channel.MDMinimalFrameInterval = SaveBulkData.MDMinimalFrameInterval.Value;
            if (SaveBulkData.MDSensitivity.HasValue)
                channel.MDSensitivity = SaveBulkData.MDSensitivity.Value;
            if (SaveBulkData.MDUseLowResolutionStream.HasValue)
                channel.MDUseLowResolutionStream = SaveBulkData.MDUseLowResolutionStream.Value;
        }

        /// <summary>
        /// The stored mode of a chosen entry; the software entries are stored as the matching
        /// hardware-or-software modes, which is how Load shows them back.
        /// </summary>
        private static MotionDetectorModes? ToMode(MotionDetectorUpdateMode? mode)
        {
            // SoftwareHighAccuracy, for example, is stored as HardwareOrSoftwareHighAccuracy. A
            // null or unlisted entry returns null, and the channel's mode is left as it was.
            switch (mode)
            {
                case MotionDetectorUpdateMode.Disabled:
                    return MotionDetectorModes.Disabled;
                case MotionDetectorUpdateMode.Hardware:
                    return MotionDetectorModes.Hardware;
                case MotionDetectorUpdateMode.HardwareOrSoftwareHighPerformance:
                case MotionDetectorUpdateMode.SoftwareHighPerformance:
                    return MotionDetectorModes.HardwareOrSoftwareHighPerformance;
                case MotionDetectorUpdateMode.HardwareOrSoftwareHighAccuracy:
                case MotionDetectorUpdateMode.SoftwareHighAccuracy:
                    return MotionDetectorModes.HardwareOrSoftwareHighAccuracy;
                default:
                    return null;
            }
        }
    }
}
