/*
 * Edits a counter-report configuration: Load copies a ReportConfig and its decoded counter
 * parameters into bindable properties and a list of counters, and Save writes them back and
 * encodes the parameters into the resource. Counters saved in the config are kept in
 * _originalCounters as the baseline for the CounterFilter page's change check. Each state change
 * rebuilds the aggregation choices for the current chart type. Counter equality, by channel and
 * device counter only, drives matching saved counters against the server's counter list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.DetailViews.Report
{
	public class ReportViewModel:ResourceViewModel<CentralServer.ReportConfig>, ITitleProvider
	{
		private readonly BindingList<AggregationKind> _aggregationKinds;
		private readonly BindingList<Counter> _counters;
		private readonly BindingList<CentralServer.ReportDateRanges> _dateRanges;
		/// <summary>
		/// Counters stored in the loaded config, each marked selected and sorted by DeviceCounterId
		/// then ChannelId; refilled on every Load.
		/// </summary>
		private readonly List<Counter> _originalCounters;
		private readonly BindingList<CentralServer.ReportValueTypes> _valueTypes;
		private AggregationKind _aggregationKind;
		private CentralServer.ReportChartTypes _chartType;
		private CentralServer.ReportDateRanges _dateRange;
		private bool _isAutomatic;
		private CentralServer.ReportConfig _resource;
		private string _sendTo;
		private bool _sumCounters;
		private TimeSpan _timeFrom;
		private TimeSpan _timeTo;
		private string _title;
		private CentralServer.ReportValueTypes _valueType;
		private WeekDays _weekDays;

		public ReportViewModel()
		{
			_aggregationKinds = new BindingList<AggregationKind>();
			_counters = new BindingList<Counter>();
			// Both choice lists hold every value of their enum, in declaration order, and never
			// change afterwards.
			_dateRanges = new BindingList<CentralServer.ReportDateRanges>(Enum.GetValues(typeof(CentralServer.ReportDateRanges)).Cast<CentralServer.ReportDateRanges>().ToList());
			_originalCounters = new List<Counter>();
			_valueTypes = new BindingList<CentralServer.ReportValueTypes>(Enum.GetValues(typeof(CentralServer.ReportValueTypes)).Cast<CentralServer.ReportValueTypes>().ToList());

			// The two page types match the "Details" category used by the tracked properties and
			// the "CounterFilter" key of the change delegate below.
			PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
			PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.CounterFilter));

			// Bindings
			AssignSubmodel(this, x => x.MailServerId, new ResourceIdImageTextProperty());

			// Commands
			var command = new HardCommand(ExecuteSelectServerIdCommand, CanExecuteSelectServerIdCommand);
			ICommand baseCommand = command;
			SelectServerIdCommand = command;
			RegisterCommand(baseCommand);

			// Validation
			AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title), (x) => string.Format(Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
			// An address is required only for automatic reports; with IsAutomatic off any SendTo
			// text passes.
			AddValidationRule(() => SendTo, () => this, x => !x.IsAutomatic || ValidationHelpers.IsValidEmail(x.SendTo), (x) => string.Format(Resources.GenericValidation_Field_NotValidEmail_ErrorFormat));
			// With IsAutomatic on, a missing server or an Id of 0 both fail, so 0 acts as "no
			// server".
			MailServerId.AddValidationRule(() => MailServerId.Text, () => this, x => !IsAutomatic || (MailServerId.HasValue && (int)MailServerId.Value != 0), x => string.Format(Resources.GenericValidation_FieldMustContainValue_ErrorFormat));

			// SequenceEqual compares in order using Counter.Equals, so the filter counts as
			// changed when the selected counters differ from the saved ones in membership or
			// order; Load sorts both lists the same way for this reason.
			RegisterGetIsChangedDelegate(() => !Counters.Where(x => x.IsSelected).SequenceEqual(_originalCounters), "CounterFilter");
			StateChanged += ReportViewModel_StateChanged;
		}

		[TrackChanges(Category = "Details")]
		public AggregationKind AggregationKind
		{
			get { return _aggregationKind; }
			set { SetProperty2(ref _aggregationKind, value, "AggregationKind"); }
		}

		public BindingList<AggregationKind> AggregationKinds
		{
			get { return _aggregationKinds; }
		}

		[TrackChanges(Category = "Details")]
		public CentralServer.ReportChartTypes ChartType
		{
			get { return _chartType; }
			set { SetProperty2(ref _chartType, value, "ChartType"); }
		}

		public BindingList<Counter> Counters
		{
			get { return _counters; }
		}

		[TrackChanges(Category = "Details")]
		public CentralServer.ReportDateRanges DateRange
		{
			get { return _dateRange; }
			set { SetProperty2(ref _dateRange, value, "DateRange"); }
		}

		[TrackChanges(Category = "Details")]
		public bool IsAutomatic
		{
			get { return _isAutomatic; }
			set { SetProperty2(ref _isAutomatic, value, "IsAutomatic"); }
		}

		[TrackChanges(TrackChangesDetectionOptions.DetectChangable, Category = "Details")]
		public ImageTextProperty MailServerId { get; private set; }

		public BindingList<CentralServer.ReportDateRanges> ReportDateRanges
		{
			get { return _dateRanges; }
		}

		public ICommand SelectServerIdCommand { get; private set; }

		[TrackChanges(Category = "Details")]
		public string SendTo
		{
			get { return _sendTo; }
			set { SetProperty2(ref _sendTo, value, "SendTo"); }
		}

		[TrackChanges(Category = "Details")]
		public bool SumCounters
		{
			get { return _sumCounters; }
			set { SetProperty2(ref _sumCounters, value, "SumCounters"); }
		}
		
		[TrackChanges(Category = "Details")]
		public TimeSpan TimeFrom
		{
			get { return _timeFrom; }
			set { SetProperty2(ref _timeFrom, value, "TimeFrom"); }
		}

		[TrackChanges(Category = "Details")]
		public TimeSpan TimeTo
		{
			get { return _timeTo; }
			set { SetProperty2(ref _timeTo, value, "TimeTo"); }
		}

		[TrackChanges(Category = "Details")]
		public CentralServer.ReportValueTypes ValueType
		{
			get { return _valueType; }
			set { SetProperty2(ref _valueType, value, "ValueType"); }
		}

		public BindingList<CentralServer.ReportValueTypes> ValueTypes
		{
			get { return _valueTypes; }
		}
				
		[TrackChanges(Category = "Details")]
		public WeekDays WeekDays
		{
			get { return _weekDays; }
			set { SetProperty2(ref _weekDays, value, "WeekDays"); }
		}

		[TrackChanges(Category = "Details")]
		public string Title
		{
			get { return _title; }
			[UsedImplicitly]
			set { SetProperty2(ref _title, value, "Title"); }
		}

		public bool CanExecuteSelectServerIdCommand()
		{
			return true;
		}
			
		public void ExecuteSelectServerIdCommand()
		{
			// The current server Id, or 0 when none is set, seeds the selection; the Id is written
			// back only when the call returns true.
			CentralServer.IResource resource = new CentralServer.Resource { Id = (int)(MailServerId.Value ?? 0) };
			if (Utils.SelectMailServer(ref resource, true))
			{
				MailServerId.Value = resource.Id;
			}
		}
		
		protected override CentralServer.ReportConfig GetNewItem()
		{
			// New reports get a fresh Id from the session's object factory and are always of the
			// counter report type.
			CentralServer.ReportConfig retval = new CentralServer.ReportConfig
			{
				Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
				ReportType = CentralServer.ReportTypes.Counter
			};
			return retval;
		}

		protected override void Load(CentralServer.ReportConfig resource, CentralServer.ObjectResult response)
		{
			_resource = resource;
			Title = _resource.Title;
			DateRange = _resource.DateRange;
			// The server Id and the other scalar fields come straight from the resource, while
			// chart, time and counter settings come from the decoded parameter block.
			MailServerId.Value = _resource.MailServerId;
			SendTo = _resource.Email;
			IsAutomatic = _resource.Auto;
			var parameter = CentralServer.ParameterHelper.DecodeAsCounterReportConfig(_resource);
			ChartType = parameter.ChartType;
			ValueType = parameter.ValueType;
			TimeFrom = parameter.FilterFromTime;
			TimeTo = parameter.FilterToTime;
			WeekDays = WeekDayEditor.ToWeekDays(parameter.FilterWeekDays);
			// The aggregation kind is rebuilt from two stored values, the grouping interval and
			// the pie group type; see GetAggregationKind.
			AggregationKind = GetAggregationKind(parameter.GroupingInterval, parameter.PieGroupType);
			SumCounters = parameter.SumCounters;

			// Ids run on across both loops: with 2 saved and 5 server counters, the saved ones get
			// 0 and 1 and the server ones 2 to 6.
			int id = 0;
			_originalCounters.Clear();
			foreach (var counter in parameter.Counters.OrderBy(x => x.DeviceCounterId).ThenBy(x => x.ChannelId))
			{
				_originalCounters.Add(new Counter { ChannelId = counter.ChannelId, DeviceCounterId = counter.DeviceCounterId, Name = counter.Name, IsSelected = true, Id = id++ });
			}

			var countersResult = Globals.CurrentSession.DataManager.AdminSession.GetCounters();
			// List change events are suspended while the list is refilled, so bound controls are
			// not notified on each Clear and Add.
			using (_counters.SuspendListChangedEvents(true))
			{
				_counters.Clear();
				foreach (var counter in countersResult.Counters.OrderBy(x => x.DeviceCounterId).ThenBy(x => x.ChannelId))
				{
					var newCounter = new Counter
					{
						Id = id++,
						ChannelId = counter.ChannelId, 
						DeviceCounterId = counter.DeviceCounterId, 
						Name = counter.Name
					};
					// Contains matches on ChannelId and DeviceCounterId only, so a server counter
					// is ticked when the config holds the same pair, even under another name.
					newCounter.IsSelected = _originalCounters.Contains(newCounter);
					_counters.Add(newCounter);
				}
				// Saved counters the server no longer reports are appended at the end, keeping
				// their low Ids and their selection, so saving again keeps them.
				var existingCounters = _originalCounters.Except(_counters).ToList();
				foreach (var counter in existingCounters)
				{
					_counters.Add(counter);
				}
			}

			// Called only after every field and the counter list are set, so the values just
			// loaded form the baseline for later change checks.
			ResetChanges();
			UpdateState();
		}

		protected override void Save(CentralServer.ReportConfig resource, CentralServer.UpdateRequest request)
		{
			var r = resource;
			r.Title = Title;
			// With no server chosen, Id 0 is stored, which counts as unset. Validation only
			// requires a server while IsAutomatic is set.
			r.MailServerId = (int)(MailServerId.Value ?? 0);
			r.DateRange = DateRange;
			r.Auto = true;
			r.ExecutionInterval = DateRange;
			// A non-automatic report keeps its address only if it is a valid email; otherwise an
			// empty string is stored.
			r.Email = IsAutomatic || ValidationHelpers.IsValidEmail(SendTo) ? SendTo : string.Empty;
			r.Auto = IsAutomatic;

			var parameter = new CentralServer.CounterReportConfig
			{
				ChartType = ChartType,
				ValueType = ValueType,
				GroupingInterval = GetReportGroupingInterval(AggregationKind),
				PieGroupType = AggregationKind == AggregationKind.Counters ? CentralServer.ReportPieGroupTypes.Hour : CentralServer.ReportPieGroupTypes.Day,
				FilterToTime = TimeTo,
				FilterFromTime = TimeFrom,
				FilterWeekDays = new HashSet<DayOfWeek>(WeekDayEditor.ToDaysOfWeek(WeekDays)),
				SumCounters = SumCounters
			};

			// Only ticked counters are written, in list order, including saved counters the server
			// no longer lists.
			foreach (var counter in Counters.Where(x => x.IsSelected))
			{
				parameter.Counters.Add(new CentralServer.CounterReportConfig.Counter
				{
					ChannelId = counter.ChannelId,
					DeviceCounterId = counter.DeviceCounterId,
					Name = counter.Name
				});
			}

			// The encoded parameters are written into the same resource whose scalar fields were
			// set above.
			CentralServer.ParameterHelper.Encode(parameter, r);
		}

		/// <summary>
		/// The six known grouping intervals map one to one; any other value falls back to the pie
		/// group type, so Hour gives Counters and anything else gives Day.
		/// </summary>
		private AggregationKind GetAggregationKind(CentralServer.ReportGroupingIntervals groupingInterval, CentralServer.ReportPieGroupTypes pieGroupType)
		{
			switch (groupingInterval)
			{
				case CentralServer.ReportGroupingIntervals.Counters:
					return AggregationKind.Counters;
				case CentralServer.ReportGroupingIntervals.Minute:
					return AggregationKind.Minute;
				case CentralServer.ReportGroupingIntervals.Hour:
					return AggregationKind.Hour;
				case CentralServer.ReportGroupingIntervals.Day:
					return AggregationKind.Day;
				case CentralServer.ReportGroupingIntervals.Week:
					return AggregationKind.Week;
				case CentralServer.ReportGroupingIntervals.Month:
					return AggregationKind.Month;
			}
			return pieGroupType == CentralServer.ReportPieGroupTypes.Hour ? AggregationKind.Counters : AggregationKind.Day;
		}

		/// <summary>
		/// Counters is offered only for pie charts; every chart type also gets Minute through
		/// Month, in that order.
		/// </summary>
		private IEnumerable<AggregationKind> GetAggregationKinds(CentralServer.ReportChartTypes chartType)
		{
			if (chartType == CentralServer.ReportChartTypes.Pie)
			{
				yield return AggregationKind.Counters;
			}
			yield return AggregationKind.Minute;
			yield return AggregationKind.Hour;
			yield return AggregationKind.Day;
			yield return AggregationKind.Week;
			yield return AggregationKind.Month;
		}

		/// <summary>
		/// Inverse of the first part of GetAggregationKind; a value outside the six listed kinds
		/// throws instead of being saved.
		/// </summary>
		private CentralServer.ReportGroupingIntervals GetReportGroupingInterval(AggregationKind aggregationKind)
		{
			switch (aggregationKind)
			{
				case AggregationKind.Counters:
					return CentralServer.ReportGroupingIntervals.Counters;
				case AggregationKind.Minute:
					return CentralServer.ReportGroupingIntervals.Minute;
				case AggregationKind.Hour:
					return CentralServer.ReportGroupingIntervals.Hour;
				case AggregationKind.Day:
					return CentralServer.ReportGroupingIntervals.Day;
				case AggregationKind.Week:
					return CentralServer.ReportGroupingIntervals.Week;
				case AggregationKind.Month:
					return CentralServer.ReportGroupingIntervals.Month;
				default:
					throw new ArgumentOutOfRangeException("aggregationKind", aggregationKind, null);
			}
		}

		private void ReportViewModel_StateChanged(object sender, EventArgs e)
		{
			// Runs on every StateChanged event, so the aggregation choices follow ChartType after
			// it changes.
			UpdateAggregationKinds();
		}

		private void UpdateAggregationKinds()
		{
			using(_aggregationKinds.SuspendListChangedEvents(true))
			{
				_aggregationKinds.Clear();
				foreach (var kind in GetAggregationKinds(ChartType))
				{
					_aggregationKinds.Add(kind);
				}
				// If the kept kind is no longer offered, e.g. Counters after switching away from a
				// pie chart, the first entry, Minute, is selected.
				if (!_aggregationKinds.Contains(_aggregationKind))
				{
					AggregationKind = _aggregationKinds.FirstOrDefault();
				}
			}
		}
	}

	/// <summary>
	/// Two counters are equal when ChannelId and DeviceCounterId match; Id, Name and IsSelected are
	/// ignored, which is what Load's Contains, Except and the change check rely on.
	/// </summary>
	public class Counter : IEquatable<Counter>
	{
		public int ChannelId { get; set; }
		public int DeviceCounterId { get; set; }
		public int Id { get; set; }
		public bool IsSelected { get; set; }
		public string Name { get; set; }

		public bool Equals(Counter other)
		{
			if (other == null) return false;
			return ChannelId == other.ChannelId && DeviceCounterId == other.DeviceCounterId;
		}

		public override bool Equals(object value)
		{
			if (!(value is Counter)) return false;
			return Equals((Counter)value);
		}

		public override int GetHashCode()
		{
			// The hash uses the same two fields as Equals, so equal counters hash alike for
			// Except's set-based comparison.
			return HashHelper.GetHashCode(DeviceCounterId, ChannelId);
		}
	}
}
