/*
 * Lists audit filter periods: AllTime at zero, then the last day, week and month.
 */
namespace Garvanex.Shell.Views.TableViews.Audit.Filter
{
	public enum Period
	{
		AllTime = 0,
		LastDay,
		LastWeek,
		LastMonth,
	}
}
