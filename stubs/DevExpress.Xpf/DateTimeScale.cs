// Stand-in for the DevExpress WPF charts (DevExpress.Xpf.Charts): the date-time axis units, the axis range and the
// manual scale options with their work-day and work-time rules. Range and scale options are freezables, so that
// bindings on them resolve through the axis that holds them; they hold their values and compute nothing.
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

	/// <summary>
	/// This stub has only five units; the DevExpress enum also includes Millisecond, Second,
	/// Quarter and Year.
	/// </summary>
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

	public abstract class ChartDependencyObject : Freezable
	{
		protected override Freezable CreateInstanceCore()
		{
			return (Freezable)Activator.CreateInstance(GetType());
		}
	}

	public class Range : ChartDependencyObject
	{
		public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(object), typeof(Range));
		public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(object), typeof(Range));

		public object MinValue { get { return GetValue(MinValueProperty); } set { SetValue(MinValueProperty, value); } }
		public object MaxValue { get { return GetValue(MaxValueProperty); } set { SetValue(MaxValueProperty, value); } }
	}

	public class ManualDateTimeScaleOptions : ChartDependencyObject
	{
		public static readonly DependencyProperty MeasureUnitProperty = DependencyProperty.Register("MeasureUnit",
			typeof(DateTimeMeasureUnit), typeof(ManualDateTimeScaleOptions), new PropertyMetadata(DateTimeMeasureUnit.Day));
		public static readonly DependencyProperty GridAlignmentProperty = DependencyProperty.Register("GridAlignment",
			typeof(DateTimeGridAlignment), typeof(ManualDateTimeScaleOptions), new PropertyMetadata(DateTimeGridAlignment.Day));
		public static readonly DependencyProperty GridSpacingProperty = DependencyProperty.Register("GridSpacing",
			typeof(double), typeof(ManualDateTimeScaleOptions), new PropertyMetadata(1.0));
		public static readonly DependencyProperty AutoGridProperty = DependencyProperty.Register("AutoGrid",
			typeof(bool), typeof(ManualDateTimeScaleOptions), new PropertyMetadata(true));

		public DateTimeMeasureUnit MeasureUnit { get { return (DateTimeMeasureUnit)GetValue(MeasureUnitProperty); } set { SetValue(MeasureUnitProperty, value); } }
		public DateTimeGridAlignment GridAlignment { get { return (DateTimeGridAlignment)GetValue(GridAlignmentProperty); } set { SetValue(GridAlignmentProperty, value); } }
		public double GridSpacing { get { return (double)GetValue(GridSpacingProperty); } set { SetValue(GridSpacingProperty, value); } }
		public bool AutoGrid { get { return (bool)GetValue(AutoGridProperty); } set { SetValue(AutoGridProperty, value); } }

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
