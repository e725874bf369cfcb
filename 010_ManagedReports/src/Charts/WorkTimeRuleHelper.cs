/*
 * Attached properties that turn plain working-day and working-hour settings into DevExpress
 * ManualDateTimeScaleOptions settings. Each change callback casts its target to
 * ManualDateTimeScaleOptions and rewrites the workday options or the work-time rules from the new
 * value. The two properties are handled independently, and the work-time rule is always applied to
 * the whole week, whatever the working days are.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.Charts;

namespace ManagedReports.Charts
{
    public class WorkTimeRuleHelper
    {
        public static readonly DependencyProperty WorkingDaysProperty =
            DependencyProperty.RegisterAttached("WorkingDays", typeof (IEnumerable<DayOfWeek>), typeof (WorkTimeRuleHelper),
                new UIPropertyMetadata(null, OnWorkingDaysChanged));

        public static readonly DependencyProperty WorkingTimeProperty =
            DependencyProperty.RegisterAttached("WorkingTime", typeof (Tuple<TimeSpan, TimeSpan>),
                typeof (WorkTimeRuleHelper),
                new UIPropertyMetadata(null, OnWorkingTimeChanged));

        /// <summary>
        /// All seven flags combined; this is the weekday set of the work-time rule and GetWeekdays'
        /// result for null.
        /// </summary>
        private static readonly Weekday WholeWeek = Weekday.Monday | Weekday.Tuesday | Weekday.Wednesday |
                                                            Weekday.Thursday | Weekday.Friday | Weekday.Saturday |
                                                            Weekday.Sunday;

        /// <summary>
        /// DayOfWeek values are sequential numbers, not bit flags, so each one is looked up here to
        /// get its Weekday flag before OR-ing.
        /// </summary>
        private static readonly Dictionary<DayOfWeek, Weekday> WeekdaysDictionary = new Dictionary<DayOfWeek, Weekday>
        {
            {DayOfWeek.Monday, Weekday.Monday},
            {DayOfWeek.Tuesday, Weekday.Tuesday},
            {DayOfWeek.Wednesday, Weekday.Wednesday},
            {DayOfWeek.Thursday, Weekday.Thursday},
            {DayOfWeek.Friday, Weekday.Friday},
            {DayOfWeek.Saturday, Weekday.Saturday},
            {DayOfWeek.Sunday, Weekday.Sunday}
        };

        public static IEnumerable<DayOfWeek> GetWorkingDays(DependencyObject d)
        {
            return (IEnumerable<DayOfWeek>)d.GetValue(WorkingDaysProperty);
        }

        public static void SetWorkingDays(DependencyObject d, IEnumerable<DayOfWeek> value)
        {
            d.SetValue(WorkingDaysProperty, value);
        }

        public static Tuple<TimeSpan, TimeSpan> GetWorkingTime(DependencyObject d)
        {
            return (Tuple<TimeSpan, TimeSpan>)d.GetValue(WorkingTimeProperty);
        }

        public static void SetWorkingTime(DependencyObject d, Tuple<TimeSpan, TimeSpan> value)
        {
            d.SetValue(WorkingTimeProperty, value);
        }

        private static void OnWorkingDaysChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback casts its target, so attaching this property to anything other than
            // ManualDateTimeScaleOptions throws InvalidCastException.
            var scaleOptions = (ManualDateTimeScaleOptions)d;

            // Any non-null list turns workdays on, even an empty one, which yields a Weekday of 0.
            // Null turns workdays off and clears WorkdaysOptions.
            scaleOptions.WorkdaysOnly = e.NewValue != null;
            scaleOptions.WorkdaysOptions = scaleOptions.WorkdaysOnly
                ? new WorkdaysOptions
                {
                    Workdays = GetWeekdays(e.NewValue)
                }
                : null;
        }

        private static void OnWorkingTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Zero for both bounds encodes no limit: since then equals till, so WorkTimeOnly below
            // becomes false.
            TimeSpan since = TimeSpan.Zero;
            TimeSpan till = TimeSpan.Zero;

            if (e.NewValue != null)
            {
                var interval = (Tuple<TimeSpan, TimeSpan>)e.NewValue;

                since = interval.Item1;
                till = interval.Item2;

                // An end of 00:00 means end of day and becomes 23:59:59, so (09:00, 00:00) gives
                // one interval from 09:00 to 23:59:59. The pair (00:00, 00:00) becomes a whole-day
                // interval with WorkTimeOnly on, unlike null.
                if (till == TimeSpan.Zero)
                {
                    till = TimeSpan.FromDays(1) - TimeSpan.FromSeconds(1);
                }
            }

            var scaleOptions = (ManualDateTimeScaleOptions)d;

            // Equal non-zero bounds, such as (08:00, 08:00), turn work time off.
            scaleOptions.WorkTimeOnly = since != till;
            // The rules are cleared before the early return, so a previous rule does not survive a
            // reset to null.
            scaleOptions.WorkTimeRules.Clear();
            
            if (!scaleOptions.WorkTimeOnly)
            {
                return;
            }

            var workTimeRule = new WorkTimeRule
            {
                Weekdays = WholeWeek
            };

            // When since is greater than till, the shift crosses midnight. For example, (22:00,
            // 06:00) becomes 00:00–06:00 plus 22:00–23:59:59.
            if (since < till)
            {
                workTimeRule.WorkIntervals.Add(CreateTimeInterval(since, till));
            }
            else
            {
                workTimeRule.WorkIntervals.Add(CreateTimeInterval(TimeSpan.Zero, till));
                workTimeRule.WorkIntervals.Add(CreateTimeInterval(since, TimeSpan.FromDays(1) - TimeSpan.FromSeconds(1)));
            }

            scaleOptions.WorkTimeRules.Add(workTimeRule);
        }

        /// <summary>
        /// Copies only the hour, minute and second components, so fractions of a second are
        /// dropped. A start at or after the end throws ArgumentException, which a midnight-crossing
        /// shift hits if its start is 23:59:59 or later.
        /// </summary>
        private static TimeInterval CreateTimeInterval(TimeSpan since, TimeSpan till)
        {
            if (since >= till)
            {
                throw new ArgumentException();
            }

            return new TimeInterval
            {
                StartSecond = since.Seconds,
                StartMinute = since.Minutes,
                StartHour = since.Hours,
                EndSecond = till.Seconds,
                EndMinute = till.Minutes,
                EndHour = till.Hours
            };
        }

        /// <summary>
        /// OR-ing makes duplicate days harmless, and an empty list gives 0.
        /// </summary>
        private static Weekday GetWeekdays(object value)
        {
            var weekdays = (Weekday) 0;
            
            if (value == null)
            {
                weekdays = WholeWeek;
            }
            else
            {
                var workingDays = (IEnumerable<DayOfWeek>)value;

                foreach (DayOfWeek workingDay in workingDays)
                {
                    weekdays |= WeekdaysDictionary[workingDay];
                }
            }

            return weekdays;
        }
    }
}
