using System;
using CentralServer;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Tracks
{
    /// <summary>
    /// Stores a collection of values required to display monitoring information in the table view.
    /// </summary>
    public class TracksTableItem : TableItem
    {
        #region Ctor

        /// <summary>
        /// One row per channel and recording stream type; the server and channel statuses may be
        /// null when the server reported nothing for the channel.
        /// </summary>
        public TracksTableItem(DeviceChannel channel, ServerStatus serverStatus, ChannelStatus channelStatus, RecordingStreamTypes recordingStreamType)
        {
            ChannelId = channel.Id;
            RecordingStreamType = recordingStreamType;

            ImageType = ImageType.Track;
            // Falls back to the server configured on the channel when no server status exists.
            ServerId = serverStatus != null ? serverStatus.ResourceId : channel.ServerId;

            if (serverStatus != null)
            {
                DeviceId = channel.ParentId;
            }

            // A status time of zero or one that cannot be read becomes null, so the column stays
            // empty instead of showing a default date.
            if (serverStatus != null)
            {
                // Update last status time of server
                StatusTime = ConversionHelpers.FromServerToUiTime((ConversionHelpers.ConvertToNullIfInvalidOrZero(ConversionHelpers.FromAODate(serverStatus.StatusTime))));
            }

            if (channelStatus != null)
            {
                // Update data of recording stream
                RecordingStreamStatus recordingStreamStatus;
                // All recording fields stay null when the channel status holds no entry for this
                // stream type.
                if (channelStatus.RecordingStreamStatuses.TryGetValue(recordingStreamType, out recordingStreamStatus))
                {
                    RecordingDirectory = recordingStreamStatus.RecordingDirectory;
                    // A storage id of -1 is shown as no storage.
                    RecordingStorageId = recordingStreamStatus.RecordingStorageId == -1 ? null : (int?)recordingStreamStatus.RecordingStorageId;
                    RecordingError = ConversionHelpers.ConvertToNullableResult(recordingStreamStatus.RecordingError);
                    RecordingErrorText = recordingStreamStatus.RecordingErrorText;
                    RecordingStatus = recordingStreamStatus.RecordingStatus;
                }
                // The row is an error when the configuration update result is nonzero, when the
                // stream type has no status, or when a recording error is present; otherwise it is
                // up to date.
                TableItemStatus = channelStatus.ConfigurationUpdateResult != 0 || recordingStreamStatus == null || RecordingError.HasValue ? TableItemStatus.Critical : TableItemStatus.Success;
            }
            else
            {
                // Without a channel status, a channel with a parent id of 0 is not relevant; any
                // other channel's status is unknown.
                TableItemStatus = channel.ParentId != 0 ? TableItemStatus.Unknown : TableItemStatus.None;
            }
        }

        #endregion

        public RecordingStreamTypes RecordingStreamType { get; private set; }

        /// <summary>
        /// Gets the path of the recording folder on the server.
        /// </summary>
        public string RecordingDirectory { get; private set; }

        /// <summary>
        /// Gets the recording storage id of the disk that holds the data.
        /// </summary>
        public int? RecordingStorageId { get; private set; }

        /// <summary>
        /// Gets the error code for formatting the error message.
        /// </summary>
        public int? RecordingError { get; private set; }

        /// <summary>
        /// Gets the recording error text.
        /// </summary>
        public string RecordingErrorText { get; private set; }

        /// <summary>
        /// The real-time recording status.
        /// </summary>
        public int? RecordingStatus { get; private set; }

        /// <summary>
        /// Gets the id of the server where the recoring schedule has been executed.
        /// </summary>
        public int ServerId { get; private set; }

        /// <summary>
        /// Gets the id of the device (container) holding the recoring schedule.
        /// </summary>
        public int? DeviceId { get; private set; }

        /// <summary>
        /// Gets the status time of the recording schedule.
        /// </summary>
        public DateTime? StatusTime { get; private set; }

        /// <summary>
        /// Gets or sets the table item status of the track.
        /// </summary>
        public TableItemStatus TableItemStatus { get; protected set; }

        /// <summary>
        /// Gets the image type of the track.
        /// </summary>
        public ImageType ImageType { get; private set; }

        /// <summary>
        /// Gets the id of the camera channel.
        /// </summary>
        public int ChannelId { get; set; }

        /// <summary>
        /// Sorts by channel id, then by recording stream type within the same channel; any object
        /// that is not a track item sorts after this one.
        /// </summary>
        public override int CompareTo(object obj)
        {
            var other = obj as TracksTableItem;

            if (other == null)
                return -1;

            return ChannelId == other.ChannelId
                       ? RecordingStreamType.CompareTo(other.RecordingStreamType)
                       : ChannelId.CompareTo(other.ChannelId);
        }
    }
}
