/*
 * Holds a dialog's report result, cleared back to null when the result is reset.
 */
using Garvanex.Infrastructure.Bindings;

using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Report
{
	public class ReportDialorResult : ViewDialogResult
	{
		/// <summary>
		/// Passes false to the base dialog result.
		/// </summary>
		public ReportDialorResult()
			: base(false)
		{
		}

		public CentralServer.ReportResult ReportResult { get; set; }

		protected override void OnReset()
		{
			ReportResult = null;
		}
	}
}
