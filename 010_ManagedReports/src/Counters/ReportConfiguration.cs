using System;
using System.Collections.Generic;
using CSM.Common;
using ManagedReports.Charts;

namespace ManagedReports.Counters
{
    /// <summary>
    /// What the user chose for a counter report. Days starts as the whole week; a null
    /// TimeInterval means the whole day.
    /// </summary>
    public class ReportConfiguration
    {
        public ReportConfiguration()
        {
            Days = new HashSet<DayOfWeek>(DateTimeUtils.GetWeek());
        }

        public ReportConfiguration(ReportConfiguration other)
        {
            ReportType = other.ReportType;
            MeasureUnit = other.MeasureUnit;
            ValueMeaning = other.ValueMeaning;
            GroupingMode = other.GroupingMode;
            Sum = other.Sum;
            Days = new HashSet<DayOfWeek>(other.Days);
            TimeInterval = other.TimeInterval;
        }

        public ReportType ReportType { get; set; }
        public MeasureUnit MeasureUnit { get; set; }
        public ValueMeaning ValueMeaning { get; set; }
        public GroupingMode GroupingMode { get; set; }
        public bool Sum { get; set; }
        public HashSet<DayOfWeek> Days { get; set; }
        public Tuple<TimeSpan, TimeSpan> TimeInterval { get; set; }
    }
}
