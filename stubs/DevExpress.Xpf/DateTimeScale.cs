// Stand-in for the DevExpress WPF charts (DevExpress.Xpf.Charts): the date-time axis units and the
// manual scale options with their work-day and work-time rules.
using System;
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Xpf.Charts
{
	[Flags]
	public enum Weekday
	{
		Sunday = 1,
		Monday = 2,
		Tuesday = 4,
		Wednesday = 8,
		Thursday = 16,
		Friday = 32,
		Saturday = 64
	}

	public enum DateTimeMeasureUnit
	{
		Minute,
		Hour,
		Day,
		Week,
		Month
	}

	public enum DateTimeGridAlignment
	{
		Minute,
		Hour,
		Day,
		Week,
		Month
	}

	public class TimeInterval
	{
		public int StartHour { get; set; }
		public int StartMinute { get; set; }
		public int StartSecond { get; set; }
		public int EndHour { get; set; }
		public int EndMinute { get; set; }
		public int EndSecond { get; set; }
	}

	public class WorkTimeRule
	{
		public WorkTimeRule()
		{
			WorkIntervals = new List<TimeInterval>();
		}

		public Weekday Weekdays { get; set; }

		public List<TimeInterval> WorkIntervals { get; private set; }
	}

	public class WorkdaysOptions
	{
		public Weekday Workdays { get; set; }
	}

	public class ManualDateTimeScaleOptions : DependencyObject
	{
		public ManualDateTimeScaleOptions()
		{
			WorkTimeRules = new List<WorkTimeRule>();
		}

		public bool WorkdaysOnly { get; set; }

		public WorkdaysOptions WorkdaysOptions { get; set; }

		public bool WorkTimeOnly { get; set; }

		public List<WorkTimeRule> WorkTimeRules { get; private set; }
	}
}
