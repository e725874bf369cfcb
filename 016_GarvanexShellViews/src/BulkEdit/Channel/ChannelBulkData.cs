using CentralServer;

namespace Garvanex.Shell.Views.BulkEdit.Channel
{
    /// <summary>
    /// Motion detection settings shared by the selected channels; nullable fields hold no value
    /// when the channels differ. Capabilities has the flags of any channel's device,
    /// SameCapabilities those of every channel's device.
    /// </summary>
    public class ChannelBulkData
    {
        public DeviceModelCapabilities Capabilities { get; set; }
        public DeviceModelCapabilities SameCapabilities { get; set; }

        public MotionDetectorModes? MDMode { get; set; }
        public MotionDetectorUpdateMode? MDModeUpdate { get; set; }
        public int? MDMinimalFrameInterval { get; set; }
        public int? MDSensitivity { get; set; }
        public bool? MDUseLowResolutionStream { get; set; }

        /// <summary>
        /// Number of channels the data was gathered from.
        /// </summary>
        public int Count { get; set; }
    }
}
