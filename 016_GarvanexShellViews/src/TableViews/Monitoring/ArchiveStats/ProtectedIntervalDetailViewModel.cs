using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Clt;
using Clt.DomainResources;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
	/// <summary>
	/// Detailed view model of protected intervals.
	/// </summary>
	public class ProtectedIntervalDetailViewModel : TableViewModel<ProtectedIntervalGridItem>
	{
		private IList<ArchiveStatsTableItem> _tableItems;

		public IList<ArchiveStatsTableItem> TableItems
		{
			get
			{
				return _tableItems;
			}
			set
			{
				_tableItems = value;
				// Setting the list reloads the grid, so every assignment drops current handlers
				// and connections and starts new reads.
				Refresh();
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ProtectedIntervalDetailViewModel()
		{
			Actions.Add(new UserAction(ExecuteUnprotectCommand, CanExecuteUnprotectCommand)
			{
				Text = "Unprotect",
				ActionType = UserActionType.Other
			});
		}

		/// <summary>
		/// Unsubscribes every running handler and releases each held connection reference, so late
		/// progress events are ignored and connections are not kept. Called before every reload.
		/// </summary>
		public void Release()
		{
			// Stop all running handlers.
			foreach (var handler in _handlers.ToList())
			{
				// Iterates over a copy because RemoveHandler removes entries from _handlers.
				RemoveHandler(handler.Value);
			}

			// Release connections.
			foreach (var connection in _connections.ToList())
			{
				// A null entry marks a server whose connection attempt threw; there is no
				// reference to release.
				if (connection.Value != null)
				{
					connection.Value.ReleaseRef();
				}

				_connections.Remove(connection.Key);
			}

			// Cleared with the connections so a failed server is retried on the next reload.
			_exceptions.Clear();
		}

		// server id -> connection, maintains connections for each server
		private readonly Dictionary<int, GarvanexConnection> _connections = new Dictionary<int, GarvanexConnection>();

		// server id -> exception. If some unexpected exception happen during making connection to test server, we will record it.
		// Manage archive request can be sent only after archive channels data are received, so this map is necessary to remember each server's exception.
		private readonly Dictionary<int, Exception> _exceptions = new Dictionary<int, Exception>();

		// table item -> managed manage archive handler, maintains all current running handlers.
		private readonly Dictionary<ProtectedIntervalGridItem, ManagedManageArchiveHandler> _handlers =
			new Dictionary<ProtectedIntervalGridItem, ManagedManageArchiveHandler>();

		/// <summary>
		/// Captured when the view model is built, normally on the UI thread, so progress callbacks
		/// can be posted back to it.
		/// </summary>
		private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

		protected override IList<ProtectedIntervalGridItem> GetData()
		{
			// Each reload starts clean: old handlers would otherwise update rows that are about to
			// be replaced.
			Release();

			var result = new List<ProtectedIntervalGridItem>();
			foreach (var tableItem in _tableItems)
			{
				foreach (var server in tableItem.Servers)
				{
					// Add the server item to the list only there are storage data.
					if (server.Storages.Count != 0)
					{
						// One placeholder row per channel and server; it is replaced by interval
						// rows once the read finishes.
						result.Add(new ProtectedIntervalGridItem(tableItem, server.Id));
					}
				}
			}

			return result;
		}

		protected override void OnData()
		{
			using (Items.SuspendListChangedEvents(true))
			{
				foreach (var protectedIntervalItem in Items)
				{
					try
					{
						// Step 1. Get connection for the item and handle connection error.
						GarvanexConnection connection;
						// One connection per server is shared by all its rows; a stored null means
						// the attempt already failed, so it is not retried during this pass.
						if (!_connections.TryGetValue(protectedIntervalItem.ServerId, out connection))
						{
							// Try to make a new connection.
							try
							{
								connection = Globals.GetConnection(protectedIntervalItem.ServerId);
							}
							catch (Exception ex)
							{
								// Make sure any exceptions won't block the next try.
								_connections.Add(protectedIntervalItem.ServerId, null);

								// Record exception for the selected server.
								_exceptions[protectedIntervalItem.ServerId] = ex;

								// An exception means that it failed.
								protectedIntervalItem.State = ProtectedIntervalItemState.None;
								protectedIntervalItem.Error = ex.HResult;
								continue;
							}

							// Taken only after GetConnection succeeds and is balanced by
							// ReleaseRef in Release.
							connection.AddRef();

							// Keep the connection alive.
							_connections.Add(protectedIntervalItem.ServerId, connection);

							if (!connection.IsConnected)
							{
								connection.TryConnectSynchronously();
							}
						}

						if (connection == null)
						{
							protectedIntervalItem.State = ProtectedIntervalItemState.None;
							// Reached for later rows of a server whose attempt threw; the
							// exception stored for it supplies the error code.
							protectedIntervalItem.Error = _exceptions[protectedIntervalItem.ServerId].HResult;
							continue;
						}

						// Connection is not valid.
						if (!connection.IsConnected || connection.DataManager == null)
						{
							// The connection's own result code is shown as the row error.
							protectedIntervalItem.Error = connection.Result;
							protectedIntervalItem.State = ProtectedIntervalItemState.None;
							continue;
						}

						// Step 2. Do real manage archive request and create a handler.
						var request = new ManageArchiveRequest
						{
							ServerId = protectedIntervalItem.ServerId,
							TrackId = protectedIntervalItem.ChannelId,
							RequestType = ManageArchiveRequest.Type.ReadProtected // Read protected intervals.
						};

						var handler = new ManagedManageArchiveHandler(protectedIntervalItem, request);
						var result = connection.DataManager.Do(x => x.SendManageArchiveRequest(request, handler));
						// A nonzero result means the request was not sent, so no handler is
						// registered and the row is not left in Reading.
						if (result != 0)
						{
							protectedIntervalItem.Error = result;
							protectedIntervalItem.State = ProtectedIntervalItemState.None;
						}
						else
						{
							// Some unexpected exception may happen during sending request. It will lead to incorrect state on table item. So set proper state.
							AddHanlder(handler);

							// Try to read data.
							protectedIntervalItem.State = ProtectedIntervalItemState.Reading;
						}
					}
					catch (Exception ex)
					{
						// Process unexpected exception.
						protectedIntervalItem.State = ProtectedIntervalItemState.None;
						protectedIntervalItem.Error = ex.HResult;
					}
				}
			}
		}

		private async void ExecuteProtectCommand()
		{
			// Totally get 2000 protected intervals which will ensure that there won't be any missing intervals.
			const int blockCount = 1000;
			// The range is split into maxCount slices and only every other slice is sent, so at
			// most blockCount requests. Example: a 2000 hour range gives 1 hour blocks; requests
			// cover hours 0-1, 2-3, and so on up to 1000 requests.
			const int maxCount = blockCount * 2;

			foreach (var protectedIntervalItem in Items.Where(x => !x.IsInterval).ToList())
			{
				var count = 0;
				var start = protectedIntervalItem.ArchiveStatsTableItem.AggregatedChannelData.ServerData[protectedIntervalItem.ServerId].BeginTime.Value;
				var end = protectedIntervalItem.ArchiveStatsTableItem.AggregatedChannelData.ServerData[protectedIntervalItem.ServerId].EndTime.Value;

				// Totally 1000 chunks.
				var blockSize = (end - start).Ticks / maxCount;
				var conn = Globals.GetConnection(protectedIntervalItem.ServerId);
				using (conn.UseRef())
				{
					if (!conn.IsConnected)
					{
						await conn.ConnectAsync();
					}

					// Connection is not valid.
					if (!conn.IsConnected)
					{
						continue;
					}

					while (start < end && count < blockCount)
					{
						count++;
						var request = new ManageArchiveRequest
						{
							ServerId = protectedIntervalItem.ArchiveStatsTableItem.AggregatedChannelData.ServerId,
							TrackId = protectedIntervalItem.ChannelId,
							RequestType = ManageArchiveRequest.Type.Protect,
							TimeFrom = start,
							TimeTo = start.AddTicks(blockSize)
						};

						await conn.DataManager.DoAsync(x => x.SendManageArchiveRequest(request, new ManagedManageArchiveHandler(protectedIntervalItem, request)));

						// Skips one block after each protected block.
						start = start.AddTicks(blockSize * 2);
					}
				}
			}
		}

		private async void ExecuteUnprotectCommand()
		{
			// Item is possibly updated in multi-thread environment.
			var selectedItems = GetSelectedItems().Where(x => x.IsInterval && x.State == ProtectedIntervalItemState.None).ToList();
			using (Items.SuspendListChangedEvents(true))
			{
				for (var i = 0; i < selectedItems.Count; i++)
				{
					var intervalItem = selectedItems[i];
					try
					{
						// Step 1. Get connection for the item and handle connection error.
						GarvanexConnection connection;
						if (!_connections.TryGetValue(intervalItem.ServerId, out connection))
						{
							// Try to make a new connection.
							connection = Globals.GetConnection(intervalItem.ServerId);
							connection.AddRef();

							if (!connection.IsConnected)
							{
								await connection.ConnectAsync();
							}

							// Keep the connection alive.
							_connections.Add(intervalItem.ServerId, connection);
						}

						if (connection == null)
						{
							intervalItem.Error = _exceptions[intervalItem.ServerId].HResult;
							intervalItem.State = ProtectedIntervalItemState.None;
							intervalItem.RaisePropertyChanged("State");
							continue;
						}

						// Connection is not valid.
						if (!connection.IsConnected || connection.DataManager == null)
						{
							intervalItem.Error = connection.Result;
							intervalItem.State = ProtectedIntervalItemState.None;
							intervalItem.RaisePropertyChanged("State");
							continue;
						}

						// Step 2. Do real manage archive request and create a handler.
						var request = new ManageArchiveRequest
						{
							ServerId = intervalItem.ServerId,
							TrackId = intervalItem.ChannelId,
							RequestType = ManageArchiveRequest.Type.Unprotect,
							TimeFrom = intervalItem.ServerStartTime,
							TimeTo = intervalItem.ServerEndTime
						};

						var handler = new ManagedManageArchiveHandler(intervalItem, request);
						var result = 0;
						// The returned code is captured through the closure because DoAsync is
						// awaited without a result.
						await connection.DataManager.DoAsync(x => { result = x.SendManageArchiveRequest(request, handler); });
						if (result != 0)
						{
							intervalItem.Error = result;
							intervalItem.State = ProtectedIntervalItemState.None;
							intervalItem.RaisePropertyChanged("State");
						}
						else
						{
							// Some unexpected exception may happen during sending request. It will lead to incorrect state on table item. So set proper state.
							AddHanlder(handler);

							// Try to remove data.
							intervalItem.State = ProtectedIntervalItemState.Deleting;
							intervalItem.RaisePropertyChanged("State");
						}
					}
					catch (Exception ex)
					{
						// Process unexpected exception.
						intervalItem.State = ProtectedIntervalItemState.None;
						intervalItem.Error = ex.HResult;
						intervalItem.RaisePropertyChanged("State");
					}
				}
			}

			// Error text may change row heights, so the grid is asked to refit.
			OnResetAutoFit();
		}

		private void handler_ManageArchiveProgress(object sender, ManageArchiveHandlerArgs e)
		{
			// Progress can arrive on another thread; rows and _handlers are only touched on the
			// captured context.
			Garvanex.Infrastructure.Bindings.Helpers.Post(_synchronizationContext, () => OnManageArchiveProgress((ManagedManageArchiveHandler)sender, e));
		}

		private void OnManageArchiveProgress(ManagedManageArchiveHandler source, ManageArchiveHandlerArgs args)
		{
			// Handle removed items after server is disconnected.
			if (!_handlers.ContainsKey(source.SourceItem))
			{
				// Events from handlers that Release or an earlier final event already removed are
				// dropped.
				return;
			}

			// Error occurs.
			if (args.ErrorCode != 0)
			{
				using (Items.SuspendListChangedEvents(true))
				{
					source.SourceItem.Error = args.ErrorCode;
					source.SourceItem.State = ProtectedIntervalItemState.None;

					RemoveHandler(source);

					source.SourceItem.RaisePropertyChanged("State");

					// Error occurs, ask row height calculator to do adjust.
					OnResetAutoFit();
				}
			}
			else if (source.Request.RequestType == ManageArchiveRequest.Type.ReadProtected)
			{
				// Canceled is treated like Finished: the placeholder row is replaced with whatever
				// intervals arrived.
				if (args.State == ManageArchiveHandlerArgs.RequestState.Finished || args.State == ManageArchiveHandlerArgs.RequestState.Canceled)
				{
					using (Items.SuspendListChangedEvents(true))
					{
						source.SourceItem.State = ProtectedIntervalItemState.None;

						// Remove the request from ongoing handlers.
						RemoveHandler(source);

						// Remove the internal from the list.
						Items.Remove(source.SourceItem);

						if (args.Intervals != null)
						{
							foreach (var tuple in args.Intervals)
							{
								// Interval rows copy server and channel from the placeholder and
								// keep the server times for later unprotect requests.
								var newItem = new ProtectedIntervalGridItem(source.SourceItem, tuple.Key, tuple.Value)
								{
									State = ProtectedIntervalItemState.None
								};

								Items.Add(newItem);
							}
						}

						// Intervals changed, ask row height calculator to do adjust.
						OnResetAutoFit();
					}
				}
			}
			else if (source.Request.RequestType == ManageArchiveRequest.Type.Unprotect)
			{
				// Set interval state to deleted and remove it from items.
				if (args.State == ManageArchiveHandlerArgs.RequestState.Finished)
				{
					using (Items.SuspendListChangedEvents(true))
					{
						source.SourceItem.State = ProtectedIntervalItemState.Deleted;

						// Remove the request from ongoing handlers.
						RemoveHandler(source);

						// Remove the internal from the list.
						Items.Remove(source.SourceItem);
					}
				}
			}
		}

		/// <summary>
		/// Keyed by row, so a row has at most one running handler; a second handler for the same
		/// row is not subscribed.
		/// </summary>
		private void AddHanlder(ManagedManageArchiveHandler source)
		{
			if (_handlers.ContainsKey(source.SourceItem))
			{
				return;
			}

			source.ManageArchiveProgress += handler_ManageArchiveProgress;

			_handlers.Add(source.SourceItem, source);
		}

		/// <summary>
		/// Unsubscribing first means this handler's later callbacks no longer reach the view model.
		/// </summary>
		private void RemoveHandler(ManagedManageArchiveHandler source)
		{
			if (!_handlers.ContainsKey(source.SourceItem))
			{
				return;
			}

			source.ManageArchiveProgress -= handler_ManageArchiveProgress;

			_handlers.Remove(source.SourceItem);
		}

		#region Access control.

		private bool CanExecuteProtectCommand()
		{
			return true;
		}

		private bool CanExecuteUnprotectCommand()
		{
			// Only intervals can be deleted.
			// Only None state is allowed to Delete.
			return GetSelectedItems().Any(x => x.IsInterval && x.State == ProtectedIntervalItemState.None);
		}

		#endregion
	}
}
