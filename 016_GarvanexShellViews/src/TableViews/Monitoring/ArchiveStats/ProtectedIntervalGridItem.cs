/*
 * Defines a grid row that is either a per-server channel row (first constructor) or a
 * protected-interval row (second constructor, IsInterval true). Interval rows keep the raw server
 * times for later requests and the converted times for display. DisplayState and DisplayError
 * blank out uninteresting values, and CompareTo orders rows by channel, then server, then start
 * time.
 */
using System;
using Garvanex.Data;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
	/// <summary>
	/// Defines the table item of ProtectedIntervalDetailView.
	/// </summary>
	public class ProtectedIntervalGridItem : TableItem
	{
		public readonly ArchiveStatsTableItem ArchiveStatsTableItem;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ProtectedIntervalGridItem(ArchiveStatsTableItem item, int serverId)
		{
			ImageType = ImageType.Server;
			ServerId = serverId;
			ChannelId = item.Guid;
			ChannelTitle = item.ChannelTitle;
			ArchiveStatsTableItem = item;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ProtectedIntervalGridItem(ProtectedIntervalGridItem source, DateTime starTime, DateTime endTime)
		{
			ImageType = ImageType.Server;
			// This constructor does not set ArchiveStatsTableItem, so it stays null on interval
			// rows.
			ServerId = source.ServerId;
			ChannelId = source.ChannelId;
			ChannelTitle = source.ChannelTitle;
			// StartTime and EndTime are converted for display. ServerStartTime and ServerEndTime
			// keep the raw values, and Duration is computed from that raw pair.
			StartTime = starTime.FromServerToUiTime();
			EndTime = endTime.FromServerToUiTime();
			Duration = endTime - starTime;
			IsInterval = true;
			ServerStartTime = starTime;
			ServerEndTime = endTime;
		}

		public DateTime ServerStartTime { get; private set; }

		public DateTime ServerEndTime { get; private set; }

		public string ChannelId { get; private set; }

		public string ChannelTitle { get; private set; }

		public TimeSpan? Duration { get; private set; }

		public DateTime? EndTime { get; private set; }

		public DateTime? StartTime { get; private set; }

		public ImageType ImageType { get; private set; }

		public int ServerId { get; private set; }

		public int Error { get; set; }

		public bool IsInterval { get; private set; }

		public ProtectedIntervalItemState State { get; set; }

		public ProtectedIntervalItemState? DisplayState
		{
			// A row in the None state shows an empty state cell.
			get { return State == ProtectedIntervalItemState.None ? default(ProtectedIntervalItemState?) : State; }
		}

		public int? DisplayError
		{
			// Codes that IsError rejects show as an empty cell.
			get { return Error.IsError() ? Error : default(int?); }
		}

		public override int CompareTo(object obj)
		{
			var item = obj as ProtectedIntervalGridItem;
			if (item == null)
			{
				// A null or foreign object makes this item sort first.
				return -1;
			}

			var result = string.Compare(ChannelId, item.ChannelId, StringComparison.Ordinal);
			if (result != 0)
			{
				return result;
			}

			result = ServerId.CompareTo(item.ServerId);
			if (result != 0)
			{
				return result;
			}

			// Channel rows have no StartTime and count as DateTime.MinValue. They therefore sort
			// ahead of the interval rows with the same channel and server.
			return (StartTime ?? DateTime.MinValue).CompareTo(item.StartTime ?? DateTime.MinValue);
		}
	}
}
