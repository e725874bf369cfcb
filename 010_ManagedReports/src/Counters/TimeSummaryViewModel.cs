using System.Collections.Generic;
using System.Data;

namespace ManagedReports.Counters
{
    public class TimeSummaryViewModel : SummaryViewModel
    {
        /// <summary>
        /// One row per time bucket of a by-time pie: the bucket's start and the total of all
        /// counters in it.
        /// </summary>
        public TimeSummaryViewModel(Charts.MeasureUnit measureUnit, List<CounterSeries> seriesCollection)
        {
            var table = new DataTable();
            table.Columns.Add("Time", typeof (System.DateTime));
            table.Columns.Add("Value", typeof (int));

            foreach (var counterSeries in seriesCollection)
            {
                table.Rows.Add(ReportViewModel.GetTimeFromSeriesTag(counterSeries.Tag), counterSeries.Value);
            }

            MeasureUnit = measureUnit;
            DataSource = table;
        }
    }
}
