/*
 * Lists report aggregation levels: Counters at zero, then time units in increasing size from
 * minute to month.
 */
namespace Garvanex.Shell.Views.DetailViews.Report
{
	public enum AggregationKind
	{
		Counters = 0,
		Minute,
		Hour,
		Day,
		Week,
		Month,
	}
}
