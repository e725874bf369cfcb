/*
 * Turns a device channel into one monitoring grid row, using an optional server status and an
 * optional channel status. When the server status is present, the row takes its server id, device
 * id and status time from it. The channel status supplies the video-lost, recording, stream and
 * availability fields, and it sets Success or Critical from the configuration update result.
 * Without channel status, the row's status comes from the channel's Enabled flag and ParentId
 * alone. Every value is fixed in the constructor; only VideoLostDurationString has a public
 * setter.
 */
using System;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Channels
{
    public class ChannelsResourceTableItem : MonitoringResourceTableItem
    {
        public ChannelsResourceTableItem(DeviceChannel channel, ServerStatus serverStatus, ChannelStatus channelStatus)
            : base(channel)
        {
            // ServerId comes from the status resource when one is given, otherwise from the
            // channel itself.
            this.ServerId = serverStatus != null ? serverStatus.ResourceId : channel.ServerId;

            if (serverStatus != null) this.DeviceId = channel.ParentId;
            // The status time is converted from its AO date form, becomes null if it is invalid or
            // zero, and is then shifted from server to UI time. Without a server status, DeviceId
            // and StatusTime stay null.
            if (serverStatus != null) this.StatusTime = ConversionHelpers.FromServerToUiTime(ConversionHelpers.ConvertToNullIfInvalidOrZero(ConversionHelpers.FromAODate(serverStatus.StatusTime)));

            // MinValue survives only when channelStatus is null, because each branch below
            // overwrites it.
            this.VideoLostDuration = TimeSpan.MinValue;
            this.VideoLostDurationString = null;

            if (channelStatus != null)
            {
                // A nonzero result fills Information with its text and hex code; a zero result
                // leaves Information null.
                if (channelStatus.ConfigurationUpdateResult != 0)
                {
                    this.Information = string.Format(Garvanex.Shell.Properties.Resources.DevicesTableItem_Not_connected_Format, channelStatus.ConfigurationUpdateResultText, channelStatus.ConfigurationUpdateResult.FormatWith(Globals.Formatters.HexFormatter));
                }

                this.IsVideoLost = channelStatus.IsVideoLost;

                // Video present with a server status gives a duration of Zero. Video lost with a
                // valid lost time gives status time minus lost time, e.g. 10:05 minus 10:00 shows
                // "00:05:00". Every other case, including video present without a server status,
                // gets MaxValue and the no-video text.
                if (!channelStatus.IsVideoLost && serverStatus != null)
                {
                    this.VideoLostDuration = TimeSpan.Zero;
                    this.VideoLostDurationString = null;
                }
                else if (channelStatus.IsVideoLost && serverStatus != null && !ConversionHelpers.IsInvalidOrZero(ConversionHelpers.FromAODate(channelStatus.VideoLostTime)))
                {
                    this.VideoLostDuration = ConversionHelpers.FromAODate(serverStatus.StatusTime) - ConversionHelpers.FromAODate(channelStatus.VideoLostTime);
                    this.VideoLostDurationString = this.VideoLostDuration.ToString();
                }
                else
                {
                    this.VideoLostDuration = TimeSpan.MaxValue;
                    this.VideoLostDurationString = Shell.Properties.Resources.ChannelsTableItem_Duration_No_video;
                }

                // Success requires a zero configuration update result; any other value is
                // Critical.
                this.TableItemStatus = channelStatus.ConfigurationUpdateResult == 0 ? TableItemStatus.Success : TableItemStatus.Critical;

                // An empty stream map gives Not activated and a null RecordingError.
                // RecordingError takes the first stream whose converted error has a value.
                this.RecordingStatus = channelStatus.RecordingStreamStatuses.Any(x => x.Value.RecordingStatus != 0) ? Properties.Resources.ChannelsTableItem_Activated : Properties.Resources.ChannelsTableItem_Not_activated;
                this.RecordingError = channelStatus.RecordingStreamStatuses.Values.Select(x => x.RecordingError.ConvertToNullableResult()).FirstOrDefault(x => x.HasValue);

                // Bitrates are divided by 1024 with integer division, so 3000 becomes 2.
                this.StreamBitrate = channelStatus.MainStreamBitrate / 1024;
                this.StreamFps = channelStatus.MainStreamFps;
                this.MainStreamVideoResolution = channelStatus.MainStreamVideoResolution;
                this.SubstreamBitrate = channelStatus.SubStreamBitrate / 1024;
                this.SubstreamFps = channelStatus.SubStreamFps;
                this.SubStreamVideoResolution = channelStatus.SubStreamVideoResolution;
                this.Availability = channelStatus.SliMainStreamVideoOnline;
            }
            else
            {
                // An enabled channel with ParentId 0 is Unknown, while an enabled channel with a
                // parent is Critical.
                if (!channel.Enabled)
                {
                    this.TableItemStatus = TableItemStatus.Disabled;
                }
                else
                {
                    this.TableItemStatus = (channel.ParentId == 0) ? TableItemStatus.Unknown : TableItemStatus.Critical;
                }
            }
        }

        public double? Availability { get; private set; }
        /// <summary>
        /// Returns null whenever the item is not a DeviceChannel; IsReplication checks the type
        /// before reading it.
        /// </summary>
        public DeviceChannel DeviceChannel { get { return this.ItemType != ResourceType.DeviceChannel ? null : ((DeviceChannel)this.Resource); } }
        public int? DeviceId { get; private set; }
        public string Information { get; private set; }
        /// <summary>
        /// True when the channel has a nonzero ParentId.
        /// </summary>
        public bool IsAttached { get { return (this.DeviceChannel.ParentId != 0); } }
        public bool IsReplication { get { return this.ItemType == ResourceType.DeviceChannel && this.DeviceChannel.ReplicationChannelId != 0; } }
        public bool IsVideoLost { get; private set; }
        public System.Windows.Size? MainStreamVideoResolution { get; private set; }
        public int? RecordingError { get; private set; }
        public string RecordingStatus { get; private set; }
        public int ServerId { get; private set; }
        public DateTime? StatusTime { get; private set; }
        public int? StreamBitrate { get; private set; }
        public double? StreamFps { get; private set; }
        public int? SubstreamBitrate { get; private set; }
        public double? SubstreamFps { get; private set; }
        public System.Windows.Size? SubStreamVideoResolution { get; private set; }
        public TimeSpan VideoLostDuration { get; private set; }
        public string VideoLostDurationString { get; set; }
    }
}
