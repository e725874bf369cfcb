/*
 * Builds a two-column table, Counter and Value, with one row per series taken from its Title and
 * Value. The abstract base exposes the measure unit and the table through setters that only
 * subclasses can call.
 */
using System.Collections.Generic;
using System.Data;
using CSM.Controls.MVVM;

namespace ManagedReports.Counters
{
    public abstract class SummaryViewModel: ViewModel
    {
        public Charts.MeasureUnit MeasureUnit { get; protected set; }

        public DataTable DataSource { get; protected set; }
    }

    public class CountersSummaryViewModel : SummaryViewModel
    {
        public CountersSummaryViewModel(Charts.MeasureUnit measureUnit, List<CounterSeries> seriesCollection)
        {
            var table = new DataTable();
            table.Columns.Add("Counter", typeof (string));
            table.Columns.Add("Value", typeof (int));

            foreach (var counterSeries in seriesCollection)
            {
                // Rows.Add takes its values in column order, so these arguments must follow the
                // Columns.Add order. A null collection throws in the foreach.
                table.Rows.Add(counterSeries.Title, counterSeries.Value);
            }

            MeasureUnit = measureUnit;
            DataSource = table;
        }
    }
}
