/*
 * Checks the counter report view model, which turns Counter lists and a ReportConfiguration into
 * chart series, a summary table, a description and grid-step choices. It also checks the library's
 * filtered and composite binding collections, the multi-source tree, command-line parsing,
 * file-dialog filters and the dispatcher invoker. V, C and Config build the inputs. Invariant
 * wraps every report construction so its culture-dependent text and numbers are produced under the
 * invariant culture, which lets exact strings be asserted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Threading;
using Clt.VcaCounters;
using CSM.Common;
using ManagedReports.Charts;
using ManagedReports.Counters;
using Xunit;

namespace Garvanex.Tests
{
	/// <summary>
	/// The parts of 010 (counter reports), 011 (common library) and 017 (administration tool)
	/// whose code runs without WPF.
	/// </summary>
	public class WpfPartsTests
	{
		/// <summary>
		/// Midnight of a fixed day; every sample time in these tests is an offset from it.
		/// </summary>
		static readonly DateTime Day = new DateTime(2024, 3, 4);

		/// <summary>
		/// Interval is the sample's index; MaxTime is its time.
		/// </summary>
		static Value V(int interval, DateTime time, int start, int end, double average, int min, int max)
		{
			return new Value { Interval = interval, MaxTime = time, StartValue = start, EndValue = end, AverageValue = average, MinValue = min, MaxValue = max };
		}

		static Value V(int interval, DateTime time, int end)
		{
			// Sets start, end, average, minimum and maximum all to one number, so every value
			// meaning reads the same figure.
			return V(interval, time, end, end, end, end, end);
		}

		static Counter C(string name, params Value[] values)
		{
			return new Counter { Name = name, Values = values.ToList() };
		}

		static ReportConfiguration Config(ReportType type, MeasureUnit unit, ValueMeaning meaning = ValueMeaning.Absolute)
		{
			return new ReportConfiguration { ReportType = type, MeasureUnit = unit, ValueMeaning = meaning };
		}

		/// <summary>
		/// The previous culture is restored in finally, even if the constructor throws.
		/// </summary>
		static T Invariant<T>(Func<T> action)
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				return action();
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void CounterReportGivesOneValuePerIntervalForEachValueMeaning()
		{
			// The intervals come out of order and are sorted.
			var counter = C("Entrance",
				V(1, Day.AddHours(10), 100, 120, 110.4, 95, 125),
				V(0, Day.AddHours(9), 90, 100, 96.6, 90, 101));
			// Traced from the two samples sorted by time (9:00 first). Absolute takes EndValue:
			// 100, 120. Relative takes end minus start: 100−90=10, 120−100=20. Average rounds 96.6
			// to 97 and 110.4 to 110. Minimum and Maximum take MinValue and MaxValue.
			var expected = new Dictionary<ValueMeaning, int[]>
			{
				{ ValueMeaning.Absolute, new[] { 100, 120 } },
				{ ValueMeaning.Relative, new[] { 10, 20 } },
				{ ValueMeaning.Average, new[] { 97, 110 } },
				{ ValueMeaning.Minimum, new[] { 90, 95 } },
				{ ValueMeaning.Maximum, new[] { 101, 125 } },
			};

			foreach(var pair in expected)
			{
				var report = Invariant(() => new ReportViewModel(new List<Counter> { counter }, Config(ReportType.Lines, MeasureUnit.Hour, pair.Key), Day, Day));

				var series = Assert.Single(report.SeriesCollection);
				Assert.Equal("Entrance", series.Title);
				Assert.Equal(pair.Value, series.Values.Select(v => v.Value).ToArray());
				// The points come out in time order even though the 10:00 sample was given first.
				Assert.Equal(new[] { Day.AddHours(9), Day.AddHours(10) }, series.Values.Select(v => v.Time).ToArray());
			}
		}

		[Fact]
		public void CounterReportDescribesWeekdayAndOvernightTimeFilters()
		{
			var config = Config(ReportType.Bars, MeasureUnit.Week);
			config.Days = new HashSet<DayOfWeek> { DayOfWeek.Friday, DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday };
			config.TimeInterval = Tuple.Create(TimeSpan.FromHours(22), TimeSpan.FromHours(6));

			var report = Invariant(() => new ReportViewModel(new List<Counter> { C("Entrance", V(0, Day, 5)) }, config, Day, Day.AddDays(13)));

			// Days are listed Monday first whatever order the set held. The overnight range
			// 22:00–06:00 is split at midnight into two ranges, listed earliest first.
			Assert.Equal("Days: Monday, Tuesday, Wednesday, Thursday, Friday\nTime: 00:00 - 06:00, 22:00 - 00:00", report.Description);
			// Weekly bars show whole days of the whole week; the caller's configuration is untouched.
			Assert.Null(report.Configuration.TimeInterval);
			Assert.Equal(7, report.Configuration.Days.Count);
			Assert.Equal(5, config.Days.Count);
			// A range that wraps midnight counts across it: 22:00 to 06:00 is 8 hours.
			Assert.Equal(TimeSpan.FromHours(8), IntervalHelper.GetDayLength(config.TimeInterval));
			// An end of zero is read as the following midnight, so 22:00 to 0:00 is 2 hours.
			Assert.Equal(TimeSpan.FromHours(2), IntervalHelper.GetDayLength(TimeSpan.FromHours(22), TimeSpan.Zero));
		}

		[Fact]
		public void PieReportGroupsByCounterOrByTime()
		{
			var counters = new List<Counter> { C("North", V(0, Day, 5)), C("East", V(0, Day, 7)) };
			var config = Config(ReportType.Pie, MeasureUnit.Day);
			config.GroupingMode = GroupingMode.ByCounters;
			var byCounters = Invariant(() => new ReportViewModel(counters, config, Day, Day));

			Assert.Equal(ChartType.Pie, byCounters.ChartType);
			Assert.Equal(new[] { "North", "East" }, byCounters.SeriesCollection.Select(s => s.Title).ToArray());
			// One slice per counter, in input order, with its value.
			Assert.Equal(new[] { 5, 7 }, byCounters.SeriesCollection.Select(s => s.Value).ToArray());

			counters = new List<Counter>
			{
				C("North", V(1, Day.AddDays(1).AddHours(9), 1), V(0, Day.AddHours(10), 3)),
				C("East", V(0, Day.AddHours(15), 4), V(1, Day.AddDays(1).AddHours(20), 2)),
			};
			config.GroupingMode = GroupingMode.ByTime;
			var byTime = Invariant(() => new ReportViewModel(counters, config, Day, Day.AddDays(1)));

			// Slices are per day, summed over counters. The first day gives North 3 + East 4 = 7,
			// and the next day gives North 1 + East 2 = 3.
			Assert.Equal(new[] { 7, 3 }, byTime.SeriesCollection.Select(s => s.Value).ToArray());
			Assert.Equal("Used counters: North, East", byTime.Description);
		}

		[Fact]
		public void LineReportAddsTotalLineThatCarriesMissingValuesForward()
		{
			var counters = new List<Counter>
			{
				C("North", V(0, Day.AddHours(9), 10), V(1, Day.AddHours(10), 20)),
				C("East", V(0, Day.AddHours(9), 5)),
			};
			var config = Config(ReportType.Lines, MeasureUnit.Hour);
			config.Sum = true;

			var report = Invariant(() => new ReportViewModel(counters, config, Day, Day));

			Assert.Equal(3, report.SeriesCollection.Count);
			var total = report.SeriesCollection.Last();
			Assert.Equal("Sum", total.Title);
			// At 9:00 the total is 10 + 5 = 15. At 10:00 East has no sample, so its last value 5
			// is carried forward: 20 + 5 = 25.
			Assert.Equal(new[] { 15, 25 }, total.Values.Select(v => v.Value).ToArray());

			// With one counter the total is dropped.
			var single = Invariant(() => new ReportViewModel(counters.Take(1).ToList(), config, Day, Day));
			Assert.Single(single.SeriesCollection);
		}

		[Fact]
		public void LineReportPicksFinestGridStepWithAtMostFiftyMarks()
		{
			var counters = new List<Counter> { C("North", V(0, Day, 1)) };

			// One day in minutes: 5 and 15 minute steps give too many marks.
			var oneDay = Invariant(() => new ReportViewModel(counters, Config(ReportType.Lines, MeasureUnit.Minute), Day, Day));
			// Traced for 1440 minutes: 5-minute steps give 288 marks and 15-minute steps give 96.
			// 30-minute steps give 48, the finest count within fifty.
			Assert.Equal(MeasureUnit.Minute, oneDay.GridMeasureUnit);
			Assert.Equal(30, oneDay.GridSpacing);
			// The end time is the end of the last day, not its start.
			Assert.Equal(Day.AddDays(1), oneDay.EndTime);

			// 15 days, 9 hours a day, 5 days of 7 is about 4 days of axis: 6-hour steps.
			var config = Config(ReportType.Lines, MeasureUnit.Hour);
			config.Days = new HashSet<DayOfWeek> { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday };
			config.TimeInterval = Tuple.Create(TimeSpan.FromHours(8), TimeSpan.FromHours(17));
			var weeks = Invariant(() => new ReportViewModel(counters, config, Day, Day.AddDays(14)));
			Assert.Equal(MeasureUnit.Hour, weeks.GridMeasureUnit);
			Assert.Equal(6, weeks.GridSpacing);
		}

		[Fact]
		public void ReportSummaryTablesMatchTheReportType()
		{
			var counters = new List<Counter> { C("North", V(0, Day.AddHours(9), 10), V(1, Day.AddHours(10), 20)), C("East", V(0, Day.AddHours(9), 5)) };

			var lines = Invariant(() => new ReportViewModel(counters, Config(ReportType.Lines, MeasureUnit.Hour), Day, Day));
			var generic = Assert.IsType<GenericSummaryViewModel>(lines.Summary);
			// One row per sample across all counters: two for North and one for East.
			Assert.Equal(3, generic.DataSource.Rows.Count);
			// Row 1 holds North's 10:00 sample as time, value, counter name.
			Assert.Equal(new object[] { Day.AddHours(10), 20, "North" }, generic.DataSource.Rows[1].ItemArray);

			var config = Config(ReportType.Pie, MeasureUnit.Day);
			config.GroupingMode = GroupingMode.ByTime;
			var byTime = Invariant(() => new ReportViewModel(counters, config, Day, Day));
			var time = Assert.IsType<TimeSummaryViewModel>(byTime.Summary);
			// Grouping by time over one day sums every sample: 10 + 20 + 5 = 35.
			Assert.Equal(new object[] { Day, 35 }, Assert.Single(time.DataSource.Rows.Cast<System.Data.DataRow>()).ItemArray);

			var single = new List<Counter> { C("North", V(0, Day, 4)), C("East", V(0, Day, 6)) };
			config.GroupingMode = GroupingMode.ByCounters;
			var byCounters = Invariant(() => new ReportViewModel(single, config, Day, Day));
			var table = Assert.IsType<CountersSummaryViewModel>(byCounters.Summary).DataSource;
			// Rows follow the counter order, so East is second.
			Assert.Equal(new object[] { "East", 6 }, table.Rows[1].ItemArray);
			Assert.Equal(MeasureUnit.Day, byCounters.Summary.MeasureUnit);
		}

		[Fact]
		public void FilteredAndCompositeCollectionsFollowTheirSources()
		{
			var numbers = new ObservableCollection<int> { 1, 2, 3, 4 };
			var even = new FilteredBindingCollection<int>(numbers, n => n % 2 == 0);
			Assert.Equal(new[] { 2, 4 }, even.ToArray());
			numbers.Add(6);
			numbers.Add(7);
			numbers.Remove(2);
			numbers[0] = 8;
			// Traced: after the adds and the removal the source holds 1, 3, 4, 6, 7; replacing 1
			// by 8 adds an even number. The replaced item appears after 4 and 6, not at its source
			// position.
			Assert.Equal(new[] { 4, 6, 8 }, even.ToArray());

			var first = new ObservableCollection<string> { "a" };
			var second = new ObservableCollection<string> { "b", "c" };
			var composite = new CompositeBindingCollection<string>();
			var actions = new List<NotifyCollectionChangedAction>();
			composite.CollectionChanged += (s, e) => actions.Add(e.Action);
			composite.AddSource(first);
			composite.AddSource(second);
			first.Add("d");
			Assert.Equal(new[] { "a", "d", "b", "c" }, composite.ToArray());
			// A source that is already attached cannot be added again.
			Assert.Throws<InvalidOperationException>(() => composite.AddSource(first));
			composite.RemoveSource(first);
			first.Add("e");
			Assert.Equal(new[] { "b", "c" }, composite.ToArray());
			// Each AddSource and RemoveSource raises Reset, and an add to an attached source
			// raises Add. Adding "e" after removal raises nothing, which is why there are four
			// events.
			Assert.Equal(new[] { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Reset }, actions.ToArray());
		}

		/// <summary>
		/// A tree item whose text and visibility never change, so its change events have empty
		/// accessors.
		/// </summary>
		class Item : IDataNodeItem
		{
			public Item(string name, params Item[] children)
			{
				Name = name;
				Children = new ObservableCollection<Item>(children);
			}

			public string Name { get; }
			public ObservableCollection<Item> Children { get; }
			public bool CanChangeNodeText => false;
			public string GetNodeText() => Name;
			public string GetNodeName() => Name;
			public event EventHandler NodeTextChanged { add { } remove { } }
			public bool CanChangeIsNodeVisual => false;
			public bool IsNodeVisual => true;
			public bool IsNodeExpanded { get; set; }
			public event EventHandler IsNodeVisualChanged { add { } remove { } }
		}

		/// <summary>
		/// Rank, then ordinal text; the library's default comparer sorts through a Windows call.
		/// </summary>
		class NodeComparer : IComparer<DataNode>
		{
			/// <summary>
			/// Never returns 0 for two distinct nodes: equal text gives 1, so same-named nodes
			/// still compare as different.
			/// </summary>
			public int Compare(DataNode x, DataNode y)
			{
				if(ReferenceEquals(x, y))
					return 0;
				if(x.NodeDefinition.Rank != y.NodeDefinition.Rank)
					return Math.Sign(x.NodeDefinition.Rank - y.NodeDefinition.Rank);
				var text = string.CompareOrdinal(x.Text, y.Text);
				return text != 0 ? text : 1;
			}
		}

		[Fact]
		public void MultiSourceTreeNestsNodesAndSearchListsMatchesFlat()
		{
			var gate = new Item("Gate server", new Item("Camera 2"), new Item("Camera 1"));
			var roots = new ObservableCollection<Item> { new Item("Office server", new Item("Door 1")), gate };
			var config = MultiSourceBindingSource.CreateConfiguration();
			// The first level comes from the roots collection and each next level from an item's
			// Children.
			config.AddCollection<Item>(_ => roots).AddCollection<Item>(item => item.Children);
			config.AutoRank();

			var source = new MultiSourceBindingSource(config, new NodeComparer());

			// Ordinal order puts "Gate server" before "Office server" regardless of insertion
			// order.
			Assert.Equal(new[] { "Gate server", "Office server" }, source.Collection.Select(n => n.Text).ToArray());
			Assert.Equal(new[] { "Camera 1", "Camera 2" }, source.Collection[0].VisualNodes.Select(n => n.Text).ToArray());
			// Two servers plus three children give five nodes.
			Assert.Equal(5, source.Data.CountAllNodes());

			// The filter ignores case and lists matches flat, without their parents.
			source.SetFilter("camera 2");
			Assert.Equal(new[] { "Camera 2" }, source.Collection.Select(n => n.Text).ToArray());
			gate.Children.Add(new Item("Camera 12"));
			gate.Children.Add(new Item("Camera 3"));
			// Items added later are filtered too. "Camera 12" comes before "Camera 2" because '1'
			// sorts before '2' in ordinal comparison.
			Assert.Equal(new[] { "Camera 12", "Camera 2" }, source.Collection.Select(n => n.Text).ToArray());

			// A whitespace-only filter brings back the nested tree, with the new children sorted
			// in among the old ones.
			source.SetFilter(" ");
			Assert.Equal(2, source.Collection.Count);
			Assert.Equal(new[] { "Camera 1", "Camera 12", "Camera 2", "Camera 3" }, source.Collection[0].VisualNodes.Select(n => n.Text).ToArray());
		}

		[Fact]
		public void CommandLineArgumentsGroupValuesUnderLowerCaseKeys()
		{
			// Traced: "stray" comes before any key and is dropped. "-Mode" and "/mode" are the
			// same lower-case key, and the later one replaces the values a and b with its own. A
			// lone "-" and the empty string add nothing, so the values end as c, d. "/Quiet" has
			// none.
			var args = new CommandLineArguments(new[] { "stray", "-Mode", "a", "b", "/mode", "c", "-", "d", "", "/Quiet" });

			Assert.Equal(new[] { "mode", "quiet" }, args.GetKeys().OrderBy(k => k).ToArray());
			Assert.True(args.HasKey("MODE"));
			Assert.Equal(new[] { "c", "d" }, args.GetValues("Mode").ToArray());
			Assert.Equal("d", args.GetLastValue("mode"));
			// A key given without values reports an empty string as its last value.
			Assert.Equal(string.Empty, args.GetLastValue("quiet"));
			Assert.Empty(args.GetValues("stray"));
		}

		[Fact]
		public void DialogFilterJoinsDescriptionsAndMasks()
		{
			// Masks are shown comma-separated in the description and semicolon-separated in the
			// pattern, and each pair is joined with '|'.
			Assert.Equal("JPEG images (*.jpe,*.jpeg)|*.jpe;*.jpeg|Bitmaps (*.bmp)|*.bmp",
				DialogFileFilterHelper.CreateFilter("JPEG images", "*.jpe;*.jpeg", "Bitmaps", "*.bmp"));
			// An odd argument count, a bare "*" mask and comma-separated masks are each rejected.
			Assert.Throws<ArgumentOutOfRangeException>(() => DialogFileFilterHelper.CreateFilter("Bitmaps"));
			Assert.Throws<ArgumentOutOfRangeException>(() => DialogFileFilterHelper.CreateFilter("All", "*"));
			Assert.Throws<ArgumentOutOfRangeException>(() => DialogFileFilterHelper.CreateFilter("Two", "*.a,*.b"));
		}

		[Fact]
		public void InvokeOnceAskedAgainByTheRunningActionRunsItAgain()
		{
			var runs = 0;
			// The invoker needs a dispatcher running on its own thread. The action asks InvokeOnce
			// again during its first run and stops asking after that.
			var thread = new Thread(() =>
			{
				var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
				DispatcherInvoker invoker = null;
				invoker = new DispatcherInvoker(() => { if(++runs == 1) invoker.InvokeOnce(); });
				invoker.InvokeOnce();
				// Shutdown is queued at Background priority. Dispatcher.Run pumps until that item
				// runs and ends the loop.
				dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(dispatcher.InvokeShutdown));
				System.Windows.Threading.Dispatcher.Run();
			});
			thread.Start();
			// The join is bounded, so a loop that never ends fails the test rather than hanging
			// it.
			Assert.True(thread.Join(TimeSpan.FromSeconds(10)));
			// The request made while running is not swallowed: the action runs a second time, and
			// only that once.
			Assert.Equal(2, runs);
		}
	}
}
