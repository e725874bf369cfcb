namespace VMSManagedReports.Properties
{
    /// <summary>
    /// The report texts, held in code: this assembly carries WPF's ThemeInfo attribute, and a
    /// resource lookup reads every assembly attribute, which fails on runtimes without WPF.
    /// </summary>
    public class Resources
    {
        internal Resources()
        {
        }

        public static string STR_GroupingMode_ByTime
        {
            get { return "By time"; }
        }

        public static string STR_GroupingMode_ByCounters
        {
            get { return "By counters"; }
        }

        public static string STR_MeasureUnit_Minute
        {
            get { return "Minute"; }
        }

        public static string STR_MeasureUnit_Hour
        {
            get { return "Hour"; }
        }

        public static string STR_MeasureUnit_Day
        {
            get { return "Day"; }
        }

        public static string STR_MeasureUnit_Week
        {
            get { return "Week"; }
        }

        public static string STR_MeasureUnit_Month
        {
            get { return "Month"; }
        }

        public static string STR_ReportViewModel_DaysFilterFormat
        {
            get { return "Days: {0}"; }
        }

        public static string STR_ReportViewModel_Error
        {
            get { return "Error"; }
        }

        public static string STR_ReportViewModel_NoData
        {
            get { return "No data"; }
        }

        public static string STR_ReportViewModel_Sum
        {
            get { return "Sum"; }
        }

        public static string STR_ReportViewModel_TimeFilter
        {
            get { return "Time:"; }
        }

        public static string STR_ReportViewModel_UsedCountersFormat
        {
            get { return "Used counters: {0}"; }
        }

        public static string STR_ValueMeaning_Absolute
        {
            get { return "Absolute"; }
        }

        public static string STR_ValueMeaning_Average
        {
            get { return "Average"; }
        }

        public static string STR_ValueMeaning_Maximum
        {
            get { return "Maximum"; }
        }

        public static string STR_ValueMeaning_Minimum
        {
            get { return "Minimum"; }
        }

        public static string STR_ValueMeaning_Relative
        {
            get { return "Relative"; }
        }
    }
}
