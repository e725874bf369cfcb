/*
 * Lists the states of a protected interval item; New, not None, is the zero default.
 */
namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
	public enum ProtectedIntervalItemState
	{
		New = 0,
		None,
		Reading,
		Deleting,
		Deleted
	}
}
