/*
 * Lists the states of a report run, with None as the zero default.
 */
namespace Garvanex.Shell.Views.DetailViews.Report
{
	public enum ReportState
	{
		None,
		Running,
		Cancelled,
		Completed,
		Disconnected
	}
}
