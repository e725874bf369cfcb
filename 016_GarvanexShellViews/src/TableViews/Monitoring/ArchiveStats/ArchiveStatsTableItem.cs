/*
 * Builds one row of the archive statistics table from an AggregatedChannelData and its server
 * list. The constructor converts server times to UI time and turns zero counts, sizes and
 * intervals into null so those cells stay empty. It then derives duration and size per day, and
 * rows compare by their Guid.
 */
using System;
using System.Collections.Generic;
using Garvanex.Controls.Grids;
using Garvanex.Data;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
    public class ArchiveStatsTableItem : TableItem
    {
        public readonly IList<CentralServer.ArchiveStatistic.Server> Servers;

        public ArchiveStatsTableItem(AggregatedChannelData channel, IList<CentralServer.ArchiveStatistic.Server> servers)
        {
            AggregatedChannelData = channel;
            Servers = servers;
            ImageType = ImageType.Channel;
            Guid = channel.Guid;
            BeginTime = Helpers.ConversionHelpers.FromServerToUiTime(channel.BeginTime);
            EndTime = Helpers.ConversionHelpers.FromServerToUiTime(channel.EndTime);
            // Duration exists only when both ends are known; an equal begin and end gives zero,
            // which is cleared to null.
            if (BeginTime != null && EndTime != null)
            {
                Duration = EndTime - BeginTime;
                if (Duration != null && Duration.Equals(TimeSpan.Zero))
                    Duration = null;
            }
            SampleCount = channel.SampleCount.Equals(0) ? (int?)null : channel.SampleCount;
            // Sizes are scaled by 1024 and truncated to long, so 1.5 becomes 1536.
            DataSize = channel.DataSize.Equals(0) ? (long?)null : (long)(channel.DataSize * 1024d);
            ChannelTitle = channel.Channel != null ? Conversion.FormatWith(channel.Channel.Id, Globals.Formatters.ResourceDisplayNameFormatter) : channel.Title;
            // Size per day divides by the duration in fractional days: 2048 over 12 hours (0.5
            // days) gives 4096. A zero duration was already cleared to null, so no division by
            // zero happens here.
            if (DataSize != null && Duration != null && !Duration.Equals(TimeSpan.Zero))
                DataSizePerDay = (long?)(DataSize / (Duration.Value.Ticks / (double)TimeSpan.TicksPerDay));

            ProtectedDataSize = channel.ProtectedDataSize.Equals(0) ? (long?)null : (long)(channel.ProtectedDataSize * 1024d);
            // The interval is read as fractional days, so 1.5 becomes 36 hours.
            ProtectedInterval = channel.ProtectedInterval.Equals(0) ? (TimeSpan?)null : new TimeSpan((long)(channel.ProtectedInterval * TimeSpan.TicksPerDay));
            TableItemStatus = TableItemStatus.None;
        }

        public AggregatedChannelData AggregatedChannelData { get; private set; }

        public DateTime? BeginTime { get; private set; }

        public string ChannelTitle { get; private set; }

        public long? DataSize { get; private set; }

        public long? DataSizePerDay { get; private set; }

        public TimeSpan? Duration { get; private set; }

        public DateTime? EndTime { get; private set; }

        public string Guid { get; private set; }

        public ImageType ImageType { get; private set; }

        public long? ProtectedDataSize { get; private set; }

        public TimeSpan? ProtectedInterval { get; private set; }

        public int? SampleCount { get; private set; }

        public TableItemStatus TableItemStatus { get; protected set; }

        public override int CompareTo(object obj)
        {
            // Anything that is not an ArchiveStatsTableItem, null included, sorts as -1; otherwise
            // the Guids are compared ordinally.
            var item = obj as ArchiveStatsTableItem;
            if (item == null)
                return -1;
            return (String.CompareOrdinal(Guid, item.Guid));
        }
    }
}
