using System;
using System.Collections.Generic;

namespace Clt.VcaCounters
{
	/// <summary>
	/// A video-analytics counter of a channel with the values read for a report period. Tag holds
	/// the exception when reading the values failed.
	/// </summary>
	public class Counter
	{
		public Counter()
		{
			Values = new List<Value>();
		}

		public string Name { get; set; }
		public int ChannelId { get; set; }
		public int DeviceCounterId { get; set; }
		public List<Value> Values { get; set; }
		public object Tag { get; set; }
	}

	/// <summary>
	/// The statistics of a counter over one interval of the report period; Interval numbers the
	/// intervals in time order and MaxTime is the time the interval's values are shown at.
	/// </summary>
	public class Value
	{
		public int Interval { get; set; }
		public DateTime MaxTime { get; set; }
		public int StartValue { get; set; }
		public int EndValue { get; set; }
		public double AverageValue { get; set; }
		public int MinValue { get; set; }
		public int MaxValue { get; set; }
	}
}
