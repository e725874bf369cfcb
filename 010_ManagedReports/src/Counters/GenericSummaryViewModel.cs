/*
 * Flattens every series into one long table with one row per point: Time, Value, and the series
 * Title as Counter. Several counters thus share the same columns and are told apart by the Counter
 * field. Series with no values add no rows.
 */
using System.Collections.Generic;
using System.Data;

namespace ManagedReports.Counters
{
    public class GenericSummaryViewModel : SummaryViewModel
    {
        public GenericSummaryViewModel(Charts.MeasureUnit measureUnit, List<CounterSeries> seriesCollection)
        {
            var table = new DataTable();
            table.Columns.Add("Time", typeof (System.DateTime));
            table.Columns.Add("Value", typeof (int));
            table.Columns.Add("Counter", typeof (string));

            foreach (var counterSeries in seriesCollection)
            {
                foreach (var value in counterSeries.Values)
                {
                    table.Rows.Add(value.Time, value.Value, counterSeries.Title);
                }
            }

            MeasureUnit = measureUnit;
            DataSource = table;
        }
    }
}
