/*
 * Runs one report through an admin-session report session and exposes progress text, busy state
 * and PDF bytes for binding. A lock guards the state, which moves from None to Running and then to
 * Completed, Cancelled or Disconnected. Execute starts StartReport on a background task. The
 * session calls OnReportCompleted back, and Stop is the only way out of Running: it cancels and
 * disposes the session and unhooks the connection handler. Completed fires for test runs, for
 * non-zero result codes, on task failure and on connection changes.
 */
using System;
using System.Threading.Tasks;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Properties;
using CentralServer;

using DevExpress.XtraPdfViewer;

namespace Garvanex.Shell.Views.DetailViews.Report
{
	public class ExecuteReportViewModel : ValidatableViewModel, IManagedReportHandler
	{
		public ExecuteReportViewModel(CentralServer.ReportConfig reportConfig, bool test)
		{
			_lock = new object();
			_reportConfig = reportConfig;
			_test = test;

			Caption = reportConfig.Title;

			UpdateState();
		}
		readonly object _lock;
		readonly CentralServer.ReportConfig _reportConfig;
		readonly bool _test;


		/// <summary>
		/// Created under the lock in StartReport and set to null under the lock in Stop.
		/// </summary>
		private CentralServer.ReportSession _reportSession;
		private ReportState _reportState;

		[NotifyPropertyChanged(false)]
		public string Caption { get; private set; }

		[NotifyPropertyChanged(false)]
		public bool IsBusy { get; private set; }

		[NotifyPropertyChanged(false)]
		public byte[] PdfData { get; private set; }

		[NotifyPropertyChanged(false)]
		public double Progress { get; private set; }

		[NotifyPropertyChanged(false)]
		public string ProgressText { get; private set; }

		[NotifyPropertyChanged(false)]
		public bool ShowProgress { get; private set; }

		public event EventHandler<ReportCompletedEventArgs> Completed;

		/// <summary>
		/// Progress reports are ignored. Progress is only set to 0 in Execute and to 100 on
		/// completion.
		/// </summary>
		public void OnReportProgress(double progress)
		{

		}

		public void OnReportCompleted(CentralServer.ReportResult result)
		{
			lock (_lock)
			{
				// Results that arrive after a cancel or a disconnect are dropped.
				if (_reportState != ReportState.Running)
				{
					return;
				}
			}
			Globals.SendOnUi(() =>
				{
					Progress = 100;
					ShowProgress = false;
					PdfData = result.PdfFileData;
					// Stop runs even on success, so the finished session is cancelled and disposed
					// here.
					Stop(ReportState.Completed);

					UpdateState();

					// For example, a non-test run with ResultCode 0 raises no Completed event, so
					// the dialog stays open and shows the PDF.
					if ((_test) || (result.ResultCode != 0))
					{
						OnCompleted(new ReportCompletedEventArgs(result, _test));
					}
				});

		}

		public void Cancel()
		{
			Stop(ReportState.Cancelled);
		}

		public void Execute()
		{
			lock (_lock)
			{
				// A call made once the report has left None throws.
				if (_reportState != ReportState.None)
				{
					throw new InvalidOperationException(string.Empty);
				}
			}
			PdfData = null;
			Progress = 0;
			ShowProgress = true;
			ProgressText = Resources.ExecuteReportViewModel_Generating_report;
			// Any connection state change is treated as a disconnect.
			Globals.CurrentSession.Connection.StateChanged += Connection_StateChanged;

			IsBusy = true;
			// The continuation runs only if StartReport faults. Handle marks the exceptions as
			// observed, and the run then ends as Disconnected on the UI thread.
			Task.Factory.StartNew(StartReport).ContinueWith(t =>
				{
					t.Exception.Handle(ex => true);
					Globals.SendOnUi(() =>
						{
							lock (_lock)
							{
								if (_reportState != ReportState.Running)
								{
									return;
								}
							}
							Stop(ReportState.Disconnected);
							UpdateState();
							OnCompleted(new ReportCompletedEventArgs(null, _test));
						});
				}, TaskContinuationOptions.OnlyOnFaulted);

			UpdateState();
		}

		protected virtual void OnCompleted(ReportCompletedEventArgs e)
		{
			EventHandler<ReportCompletedEventArgs> handler = Completed;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		private void Connection_StateChanged(object sender, EventArgs e)
		{
			Stop(ReportState.Disconnected);
			// Completed is raised with a null result whether or not Stop changed the state.
			OnCompleted(new ReportCompletedEventArgs(null, _test));
		}

		private void StartReport()
		{
			lock (_lock)
			{
				// State moves to Running inside the same lock that checks None, so only one
				// StartReport can create a session.
				if (_reportState != ReportState.None)
				{
					return;
				}
				_reportState = ReportState.Running;
				if (_test)
				{
					// A test run passes no config, only its Id. A normal run passes the config
					// object with 0.
					_reportSession = Globals.CurrentSession.DataManager.AdminSession.CreateReport(null, _reportConfig.Id, this);
				}
				else
				{
					_reportSession = Globals.CurrentSession.DataManager.AdminSession.CreateReport(_reportConfig, 0, this);
				}
				
			}
			_reportSession.StartReport();
		}

		private void Stop(ReportState state)
		{
			bool stop = false;
			lock (_lock)
			{
				// Only the first caller to find the state Running changes it. Later callers leave
				// the state and the session alone.
				if (_reportState == ReportState.Running)
				{
					stop = true;
					_reportState = state;
				}
			}
			if (stop)
			{
				// The session is cancelled and disposed outside the lock.
				if (_reportSession != null)
				{
					_reportSession.CancelReport();
					_reportSession.Dispose();
				}

				lock (_lock)
				{
					_reportSession = null;
				}
				IsBusy = false;
				Globals.CurrentSession.Connection.StateChanged -= Connection_StateChanged;
				ProgressText = string.Empty;
			}
		}
	}
}
