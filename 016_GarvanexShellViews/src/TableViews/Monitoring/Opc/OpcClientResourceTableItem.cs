/*
 * Builds an OPC client monitoring row from its configuration and an optional live status. The
 * status starts as Unknown. A present status sets Success or Critical from its Connected flag, and
 * a disabled configuration overrides either result.
 */
using System;
using CentralServer;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Opc
{
	/// <summary>
	/// Defines the table item of monitoring OPC servers.
	/// </summary>
	public class OpcClientResourceTableItem : MonitoringResourceTableItem
	{
		public OpcClientResourceTableItem(OpcClientConfig opcClientConfig, ServerStatus serverStatus, OpcClientStatus opcClientStatus)
			: base(opcClientConfig)
		{
			TableItemStatus = TableItemStatus.Unknown;

			// Without a status, IsConnected, StatusTime and both error properties stay null.
			if (opcClientStatus != null)
			{
				IsConnected = opcClientStatus.Connected;
				TableItemStatus = opcClientStatus.Connected ? TableItemStatus.Success : TableItemStatus.Critical;
				StatusTime = opcClientStatus.UpdateTime.ConvertToNullIfInvalidOrZero().FromServerToUiTime();
				LastError = opcClientStatus.LastError.ConvertToNullableResult();
				LastEventError = opcClientStatus.LastEventError.ConvertToNullableResult();
			}

			// This check runs last, so a disabled client reads Disabled even when its status
			// reports connected.
			if (opcClientConfig.Enabled == false)
			{
				TableItemStatus = TableItemStatus.Disabled;
			}
		}

		public bool? IsConnected { get; private set; }

		public DateTime? StatusTime { get; private set; }

		public int? LastError { get; private set; }

		public int? LastEventError { get; private set; }
	}
}
