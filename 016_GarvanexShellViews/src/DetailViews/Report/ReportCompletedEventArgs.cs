/*
 * Carries a report result, which is null after a disconnect or failure, together with whether the
 * run was a test.
 */
using System;

using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Report
{
	public class ReportCompletedEventArgs : EventArgs
	{
		public ReportCompletedEventArgs(CentralServer.ReportResult reportResult, bool test)
		{
			ReportResult = reportResult;
			Test = test;
		}

		public CentralServer.ReportResult ReportResult { get; private set; }
		public bool Test { get; private set; }
	}
}
