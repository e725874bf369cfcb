/*
 * One point of a counter series: its time and integer value.
 */
using System;

namespace ManagedReports.Counters
{
    public class CounterValue
    {
        public CounterValue()
        {
        }

        public DateTime Time { get; set; }
        public int Value { get; set; }
    }
}
