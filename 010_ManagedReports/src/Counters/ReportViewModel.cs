/*
 * Turns counters with their raw values, a report configuration and a date range into chart-ready
 * data: a title, a description with the active filters, a list of series, the time span and the
 * grid spacing. The constructor validates its input, formats the text and may move the end date
 * forward. It then hands off to Initialize1D for pie charts or to Initialize2D for lines and bars.
 * Both build their series through ConstructSeriesCollection, which reads each raw value via
 * GetCounterValue. A summary object is built lazily from the finished series.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Text;

using Clt.Localization;
using Clt.VcaCounters;

using CSM.Common;
using CSM.Common.Extensions;

using Ralsavel.Diagnostics;

using ManagedReports.Charts;

using VMSManagedReports.Properties;

namespace ManagedReports.Counters
{
  public class ReportViewModel : NotifyPropertyChanged
  {
    /// <summary>
    /// Throws ArgumentException when the start is after the end or no weekdays are selected. The
    /// filter text is taken before Initialize2D may clear the time filter or widen Days, so the
    /// description shows the filter as requested.
    /// </summary>
    public ReportViewModel(List<Counter> counters,
                           ReportConfiguration configuration,
                           DateTime startDate, DateTime endDate)
    {
      if (startDate > endDate)
        throw new ArgumentException();

      if (configuration.Days.Count == 0)
        throw new ArgumentException();

      // Later steps, including Initialize2D for bars, write TimeInterval and Days on this new
      // instance, not on the object the caller passed.
      Configuration = new ReportConfiguration(configuration);

      // With fewer than two counters summing is switched off, which also makes bars plain rather
      // than stacked and skips the sum series for lines.
      if (counters.Count < 2)
        Configuration.Sum = false;

      // The title uses the dates as passed, before the end date is moved forward below.
      Title = FormatTitle(startDate, endDate);

      Description = string.Empty;
      string filter = FormatFilter();

      // Line charts, and bar charts in minutes or hours, move the end one day later so EndTime
      // lies past the last requested day. Pie charts and coarser bars keep the end as given.
      switch (Configuration.ReportType)
      {
        case ReportType.Lines:
          endDate += TimeSpan.FromDays(1);
          break;

        case ReportType.Bars:
          switch (Configuration.MeasureUnit)
          {
            case MeasureUnit.Minute:
            case MeasureUnit.Hour:
              endDate += TimeSpan.FromDays(1);
              break;
          }
          break;
      }

      // These must be set before Initialize2D, which sizes the line grid from their difference.
      StartTime = startDate;
      EndTime = endDate;
      GridSpacing = 1;

      switch (Configuration.ReportType)
      {
        case ReportType.Lines:
        case ReportType.Bars:
          Initialize2D(counters);
          break;

        case ReportType.Pie:
          Initialize1D(counters);          
          break;

        default:
          throw new NotImplementedException();
      }

      // The filter goes on a new line after any text the initializers wrote, which for pie charts
      // by time is the list of counters used.
      if (!string.IsNullOrEmpty(filter))
      {
        if (!string.IsNullOrEmpty(Description))
          Description += "\n";
        Description += filter;
      }
    }

    public ReportConfiguration Configuration { get; private set; }
    public ChartType ChartType { get; private set; }
    public string Title { get; private set; }
    public string Description { get; private set; }
    public List<CounterSeries> SeriesCollection { get; private set; }
    public DateTime StartTime { get; private set; }
    public DateTime EndTime { get; private set; }
    public MeasureUnit GridMeasureUnit { get; private set; }
    public int GridSpacing { get; private set; }

    private SummaryViewModel _summaryViewModel;
    /// <summary>
    /// Built from SeriesCollection on first read and cached, so later reads return the same object.
    /// </summary>
    public SummaryViewModel Summary
    {
      get { return _summaryViewModel ?? (_summaryViewModel = ConstructSummaryViewModel()); }
    }

    /// <summary>
    /// Only by-time pie tags hold a DateTime key. A by-counters tag holds a series, so the cast
    /// throws InvalidCastException, as does any tag that is not a SeriesTag.
    /// </summary>
    internal static DateTime GetTimeFromSeriesTag(object tag)
    {
      var seriesTag = (SeriesTag)tag;
      return (DateTime)seriesTag.Key;
    }

    /// <summary>
    /// Wraps a non-null key, either a grouping time or a series, and gives it display text and an
    /// ordering so series can be sorted by Tag.
    /// </summary>
    private class SeriesTag : IComparable, IComparable<SeriesTag>
    {
      public SeriesTag(object key)
      {
        if (key == null)
          throw new ArgumentNullException();

        _key = key;
      }

      public object Key { get { return _key; } }

      public override string ToString()
      {
        // Passing a DateTimeFormatInfo gives the current culture's general date and time pattern.
        if (_key is DateTime)
          return ((DateTime)_key).ToString(CultureInfo.CurrentCulture.DateTimeFormat);

        return _key.ToString();
      }

      public int CompareTo(object obj)
      {
        if (obj == null)
          throw new ArgumentNullException();

        // Only the exact SeriesTag type is accepted; anything else throws ArgumentException.
        if (obj.GetType() != typeof(SeriesTag))
          throw new ArgumentException();

        return CompareTo((SeriesTag)obj);
      }

      public int CompareTo(SeriesTag other)
      {
        if (other == null)
          throw new ArgumentNullException();

        // DateTime keys compare chronologically. Other keys compare by text with ordinal,
        // case-sensitive rules, so a title starting with 'B' sorts before one starting with 'a'.
        if (_key is DateTime)
          return ((DateTime)_key).CompareTo(other._key);

        return string.Compare(_key.ToString(), other.ToString(), StringComparison.Ordinal);
      }

      private readonly object _key;
    }

    /// <summary>
    /// Shows one date when start and end fall on the same day, else a range. In parentheses follow
    /// the measure unit, or the grouping name for by-counters grouping, then the value meaning,
    /// joined by commas.
    /// </summary>
    private string FormatTitle(DateTime startDate, DateTime endDate)
    {
      var title = new StringBuilder();

      title.Append(startDate.ToShortDateString());
      if (startDate.Date != endDate.Date)
        title.AppendFormat(" - {0}", endDate.ToShortDateString());

      var values = new List<string>();
      if (Configuration.GroupingMode != GroupingMode.ByCounters)
        values.Add(Configuration.MeasureUnit.GetDisplayName());
      else
        values.Add(Configuration.GroupingMode.GetDisplayName());
      values.Add(Configuration.ValueMeaning.GetDisplayName());
      title.AppendFormat(" ({0})", values.ElementsToString(", "));

      return title.ToString();
    }

    /// <summary>
    /// Adds the span to a fixed midnight so the culture's short time pattern can format it. A span
    /// of one full day lands on the next midnight and prints as 00:00 in a 24-hour culture.
    /// </summary>
    private static string FormatTime(TimeSpan time)
    {
      return (new DateTime(2000, 1, 1) + time).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern);
    }

    private static string FormatInterval(TimeSpan since, TimeSpan till)
    {
      return string.Format("{0} - {1}", FormatTime(since), FormatTime(till));
    }

    /// <summary>
    /// Empty when all seven days are selected and no time window applies; otherwise one line for
    /// the days, in the order DateTimeUtils.GetWeek yields them, and one for the window.
    /// </summary>
    private string FormatFilter()
    {
      string filter = string.Empty;

      if (Configuration.Days.Count != 7)
      {
        string days = DateTimeUtils.GetWeek().Where(day => Configuration.Days.Contains(day)).Select(
          day => day.GetDayName()).ElementsToString(", ");
        filter += string.Format(Resources.STR_ReportViewModel_DaysFilterFormat, days);
      }

      // A missing window, or one whose start equals its end, is not shown.
      if (Configuration.TimeInterval != null && Configuration.TimeInterval.Item1 != Configuration.TimeInterval.Item2)
      {
        if (!string.IsNullOrEmpty(filter))
          filter += "\n";
        
        filter += string.Format("{0} ", Resources.STR_ReportViewModel_TimeFilter);
        
        // An end of zero means midnight at the close of the day, so 22:00 to zero prints as one
        // interval. An end before the start wraps past midnight and is split: 22:00 to 06:00
        // prints as 00:00 - 06:00, 22:00 - 00:00.
        if (Configuration.TimeInterval.Item1 < Configuration.TimeInterval.Item2 || Configuration.TimeInterval.Item2 == TimeSpan.Zero)
        {
          filter += FormatInterval(Configuration.TimeInterval.Item1, Configuration.TimeInterval.Item2);
        }
        else
        {
          filter += string.Format("{0}, {1}", FormatInterval(TimeSpan.Zero, Configuration.TimeInterval.Item2),
                                  FormatInterval(Configuration.TimeInterval.Item1, TimeSpan.FromDays(1)));
        }
      }

      return filter;
    }

    /// <summary>
    /// Picks which figure of a raw value to chart: the end reading, the change (end minus start, so
    /// 120 to 150 gives 30), the rounded average, the minimum or the maximum. Math.Round sends
    /// halves to the even neighbour, so 2.5 gives 2.
    /// </summary>
    private int GetCounterValue(Value value)
    {
      switch (Configuration.ValueMeaning)
      {
        case ValueMeaning.Absolute:
          return value.EndValue;

        case ValueMeaning.Relative:
          return value.EndValue - value.StartValue;

        case ValueMeaning.Average:
          return (int)Math.Round(value.AverageValue);

        case ValueMeaning.Minimum:
          return value.MinValue;

        case ValueMeaning.Maximum:
          return value.MaxValue;

        default:
          throw new NotImplementedException();
      }
    }

    private CounterValue ConstructCounterValue(Value value)
    {
      // Each charted point is stamped with the value's MaxTime.
      return new CounterValue { Time = value.MaxTime, Value = GetCounterValue(value) };
    }

    private static string FormatError(string error)
    {
      return string.Format(" ({0})", error);
    }

    /// <summary>
    /// Makes one series per counter, in the order given, titled with the counter's name. A counter
    /// whose Tag holds an Exception, or that has no values, still gets a series but with an error
    /// suffix and no points. Otherwise points are added in ascending Interval order, and
    /// processAction, when given, receives the series, the point and the raw value right after each
    /// point is added.
    /// </summary>
    private List<CounterSeries> ConstructSeriesCollection(IEnumerable<Counter> counters, Action<CounterSeries, CounterValue, Value> processAction = null)
    {
      var seriesCollection = new List<CounterSeries>();
      foreach (var counter in counters)
      {
        var series = new CounterSeries { Title = counter.Name };
        seriesCollection.Add(series);

        var exception = counter.Tag as Exception;
        if (exception != null)
        {
          series.Title += FormatError(string.Format("{0}: {1}", Resources.STR_ReportViewModel_Error, exception.Message));
          continue;
        }

        if (counter.Values.Count == 0)
        {
          series.Title += FormatError(Resources.STR_ReportViewModel_NoData);
          continue;
        }

        foreach (var cltValue in counter.Values.OrderBy(value => value.Interval))
        {
          var value = ConstructCounterValue(cltValue);
          if (value == null)
            continue;

          series.Values.Add(value);
          if (processAction != null)
            processAction(series, value, cltValue);
        }
      }

      return seriesCollection;
    }

    /// <summary>
    /// Truncates a time to the start of its bucket; weeks start on the culture's first day. With
    /// Monday first, a Sunday gives 0 - 1 = -1, raised to 6, so the key is the Monday six days
    /// earlier.
    /// </summary>
    private DateTime GetByTimeGroupingKey(DateTime time)
    {
      switch (Configuration.MeasureUnit)
      {
        case MeasureUnit.Minute:
          return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0);

        case MeasureUnit.Hour:
          return new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0);

        case MeasureUnit.Day:
          return new DateTime(time.Year, time.Month, time.Day);

        case MeasureUnit.Week:
          {
            time = new DateTime(time.Year, time.Month, time.Day);
            var diff = (int)time.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            if (diff < 0)
              diff += 7;
            return time.AddDays(-diff);
          }

        case MeasureUnit.Month:
          return new DateTime(time.Year, time.Month, 1);

        default:
          throw new InvalidOperationException();
      }
    }

    /// <summary>
    /// With by-counters grouping each counter becomes one slice; with by-time grouping each slice
    /// is a time bucket summed over all counters. A grouping of None throws ArgumentException.
    /// </summary>
    private void Initialize1D(List<Counter> counters)
    {
      ChartType = ChartType.Pie;
      switch (Configuration.GroupingMode)
      {
        case GroupingMode.ByCounters:
          {
            SeriesCollection = ConstructSeriesCollection(counters, null);
            foreach (var series in SeriesCollection)
            {
              series.Tag = new SeriesTag(series);
              if (series.Values.Count == 0)
                continue;

              // A counter in a by-counters pie must deliver exactly one value, which becomes the
              // slice value; counters with errors or no data leave Value unset here.
              Trace.Assert(series.Values.Count == 1);
              series.Value = series.Values[0].Value;
            }

            break;
          }

        case GroupingMode.ByTime:
          {
            var seriesDictionary = new Dictionary<object, CounterSeries>();
            // The per-counter series returned here are discarded; only the callback matters. It
            // adds every point to the bucket for its truncated time, so in Day units the values 5
            // and 7 from two counters on the same day make one slice of 12.
            ConstructSeriesCollection(counters, (s, v, pv) =>
            {
              var time = GetByTimeGroupingKey(v.Time);
              var series = seriesDictionary.TryGetOrNull(time);
              if (series == null)
              {
                seriesDictionary[time] = series = new CounterSeries { Tag = new SeriesTag(time) };
              }
              series.Value += v.Value;
            });
            // Slices sort chronologically by bucket start and have no Title; the description names
            // every counter passed, failed ones included.
            SeriesCollection = seriesDictionary.Values.OrderBy(s => s.Tag).ToList();
            Description = string.Format(Resources.STR_ReportViewModel_UsedCountersFormat,
                                        counters.Select(counter => counter.Name).ElementsToString(", "));
            break;
          }

        case GroupingMode.None:
          throw new ArgumentException();

        default:
          throw new NotImplementedException();
      }
    }

    /// <summary>
    /// Upper bound on grid marks along a line chart's time axis.
    /// </summary>
    private static readonly int MaximalGridMarks = 50;

    /// <summary>
    /// Grid steps from finest to coarsest, scanned in this order by Initialize2D.
    /// </summary>
    private static readonly List<Tuple<MeasureUnit, int>> GridOptions = new List<Tuple<MeasureUnit, int>>()
    {
      new Tuple<MeasureUnit, int>(MeasureUnit.Minute, 5),
      new Tuple<MeasureUnit, int>(MeasureUnit.Minute, 15),
      new Tuple<MeasureUnit, int>(MeasureUnit.Minute, 30),
      new Tuple<MeasureUnit, int>(MeasureUnit.Hour, 1),
      new Tuple<MeasureUnit, int>(MeasureUnit.Hour, 6),      
      new Tuple<MeasureUnit, int>(MeasureUnit.Hour, 12),
      new Tuple<MeasureUnit, int>(MeasureUnit.Day, 1),      
      new Tuple<MeasureUnit, int>(MeasureUnit.Week, 1),
      new Tuple<MeasureUnit, int>(MeasureUnit.Month, 1),
    };

    private void Initialize2D(List<Counter> counters)
    {
      // Only line charts get a sum series; summed bars are drawn as StackedBars instead.
      bool sum = Configuration.ReportType == ReportType.Lines && Configuration.Sum;
      SortedDictionary<int, Dictionary<CounterSeries, CounterValue>> sumValues = sum ? new SortedDictionary<int, Dictionary<CounterSeries, CounterValue>>() : null;
      // When summing, each point is also filed under its Interval, at most one per counter, as the
      // assertion checks. The SortedDictionary keeps the intervals in ascending order.
      var seriesCollection = ConstructSeriesCollection(counters, sumValues == null ? null : (series, value, cltValue) =>
      {
        Dictionary<CounterSeries, CounterValue> intervalValues;
        if (!sumValues.TryGetValue(cltValue.Interval, out intervalValues))
          sumValues[cltValue.Interval] = intervalValues = new Dictionary<CounterSeries, CounterValue>();
        Trace.Assert(!intervalValues.ContainsKey(series));
        intervalValues[series] = value;
      });

      if (sumValues != null)
      {
        var series = new CounterSeries { Title = Resources.STR_ReportViewModel_Sum };

        // Гарантируем, что для каждого интервала есть значения по всем счетчикам, что нужно для их суммирования
        Dictionary<CounterSeries, CounterValue> prevValues = null;
        // The filled-in dictionary becomes prevValues, so a counter that is missing for several
        // intervals keeps carrying its last value forward; the first interval has nothing to fill
        // from. For example, A=3 and B=4 sum to 7, and if the next interval has only A=5, B's 4 is
        // carried and the sum is 9.
        foreach (var values in sumValues.Values)
        {
          if (values.Count < seriesCollection.Count && prevValues != null)
          {
            foreach (var v in prevValues)
            {
              if (!values.ContainsKey(v.Key)) // Для тех счетчиков, которые в новом периоде не имеют данных, берем предыдущие
                values[v.Key] = v.Value;
            }
          }

          // The point's time is taken from the first entry the dictionary yields.
          var value = new CounterValue{ Time = values.Values.First().Time };
          foreach (var v in values.Values)
            value.Value += v.Value;

          series.Values.Add(value);
          prevValues = values;
        }

        // The sum series goes last, after all counter series.
        seriesCollection.Add(series);          
      }

      switch (Configuration.ReportType)
      {
        case ReportType.Lines:
          ChartType = ChartType.Lines;
          // Estimates the days of data shown: calendar days, times the day fraction from
          // GetDayLength, times the share of weekdays selected. If GetDayLength gives half a day,
          // 7 days with 5 weekdays give 7 × 0.5 × 5/7 = 2.5.
          var interval = EndTime - StartTime;
          var days = TimeSpan.FromDays(interval.TotalDays * IntervalHelper.GetDayLength(Configuration.TimeInterval).TotalDays);
          if (Configuration.Days.Count < 7)
            days = TimeSpan.FromDays(days.TotalDays * ((double)Configuration.Days.Count / 7));
          // Steps finer than the measure unit are skipped. The loop stops at the first step with
          // at most MaximalGridMarks marks, or at the last step regardless of count. Over 7 days
          // in Minute units with the usual unit lengths, this gives 2016, 672, 336 and 168 marks,
          // then 28 at six hours, which is chosen.
          for (int i = 0; i < GridOptions.Count; ++i)
          {
            var option = GridOptions[i];
            if (option.Item1 < Configuration.MeasureUnit)
              continue;
            GridMeasureUnit = option.Item1;
            GridSpacing = option.Item2;
           
            if (i + 1 >= GridOptions.Count || days.TotalDays / (GridMeasureUnit.GetLength().TotalDays * GridSpacing) <= MaximalGridMarks)
              break;
          }
                   
          break;

        // Bars use the measure unit as the grid with spacing 1. At day units or coarser the time
        // filter is dropped, and at week or month units all seven days are selected; the filter
        // text was taken before this.
        case ReportType.Bars:
          ChartType = Configuration.Sum ? ChartType.StackedBars : ChartType.Bars;
          GridMeasureUnit = Configuration.MeasureUnit;
          GridSpacing = 1;

          if (GridMeasureUnit > MeasureUnit.Hour)
            Configuration.TimeInterval = null;

          if (GridMeasureUnit > MeasureUnit.Day)
            Configuration.Days = new HashSet<DayOfWeek>(DateTimeUtils.GetWeek());

          break;

        default:
          throw new ArgumentException();
      }

      SeriesCollection = seriesCollection;
    }

    /// <summary>
    /// Calls are removed unless DEBUG is defined. Lists each counter with its ids and, for each raw
    /// value, its time, charted figure and interval.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
    private void Dump(IEnumerable<Counter> counters)
    {
      var dump = new StringBuilder();
      dump.AppendLine();

      foreach (var counter in counters)
      {
        dump.AppendFormat("{0} (ChannelId {1}, DeviceId {2})", counter.Name, counter.ChannelId, counter.DeviceCounterId);
        dump.AppendLine();

        foreach (var value in counter.Values)
        {
          dump.AppendFormat("\t{0}: {1} ({2})", value.MaxTime, GetCounterValue(value), value.Interval);
          dump.AppendLine();
        }
      }
    }

    /// <summary>
    /// Lines and bars share one summary type, while pie charts choose by grouping; any other
    /// combination throws NotImplementedException.
    /// </summary>
    private SummaryViewModel ConstructSummaryViewModel()
    {
      switch (Configuration.ReportType)
      {
        case ReportType.Lines:
        case ReportType.Bars:
          return new GenericSummaryViewModel(Configuration.MeasureUnit, SeriesCollection);

        case ReportType.Pie:
          switch (Configuration.GroupingMode)
          {
            case GroupingMode.ByCounters:
              return new CountersSummaryViewModel(Configuration.MeasureUnit, SeriesCollection);

            case GroupingMode.ByTime:
              return new TimeSummaryViewModel(Configuration.MeasureUnit, SeriesCollection);
          }
          break;
      }

      throw new NotImplementedException();
    }
  }
}
