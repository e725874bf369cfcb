/*
 * One named counter series: a list of timed values that starts empty, a single Value that the
 * counters summary shows per series, and a free Tag. ToString returns Title, so lists display the
 * title.
 */
using System.Collections.Generic;
using Common = CentralServerMonitor.Common;

namespace ManagedReports.Counters
{
    public class CounterSeries
    {
        public CounterSeries()
        {
            Values = new List<CounterValue>();
        }

        public string Title { get; set; }
        public List<CounterValue> Values { get; set; }
        public int Value { get; set; }
        public object Tag { get; set;}

        public override string ToString()
        {
            return Title;
        }
    }
}
