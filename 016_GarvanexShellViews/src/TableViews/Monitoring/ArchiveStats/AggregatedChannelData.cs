/*
 * Holds archive totals for one channel, with further instances for its servers kept in ServerData
 * under an int key. The first constructor makes a channel-level record with guid, channel, title
 * and an empty ServerData. The second makes a per-server record that carries only ServerId and
 * leaves ServerData null.
 */
using CentralServer;
using System;
using System.Collections.Generic;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
    public class AggregatedChannelData
    {
        #region Fields (10)

        public readonly string Guid;
        public readonly DeviceChannel Channel;
        public readonly string Title;
        /// <summary>
        /// The mutable times, sizes and counts start at null or zero; nothing in this class changes
        /// them after construction.
        /// </summary>
        public DateTime? BeginTime;
        public DateTime? EndTime;
        public double DataSize;
        public int SampleCount;
        public double ProtectedDataSize;
        public double ProtectedInterval;
        public readonly int ServerId;

        #endregion Fields

        #region Properties (1)

        public Dictionary<int, AggregatedChannelData> ServerData { get; private set; }

        #endregion Properties

        #region Constructors

        public AggregatedChannelData(string guid, DeviceChannel channel, string title)
        {
            Guid = guid;
            Channel = channel;
            Title = title;
            ServerData = new Dictionary<int, AggregatedChannelData>();
        }

        public AggregatedChannelData(int serverId)
        {
            ServerId = serverId;
        }

        #endregion
    }
}
