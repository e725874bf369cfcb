/*
 * Edits the time range of an audit journal filter, translating between the filter's server-time
 * Since/Till values and the UI-time From/To pickers plus the IsFromBeginning and IsTillNow flags.
 * OnParent must run before Load or the period command, because both read the parent
 * FilterViewModel's FirstEventDateTime. Load fills the properties from a filter. The apply-period
 * command replaces them with a preset range. Save writes them back into a filter and stores
 * ZeroTime for an open end.
 */
using System;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Bindings.Commands.Generic;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.DetailViews;
using CentralServer.Audit;

namespace Garvanex.Shell.Views.TableViews.Audit.Filter
{
	/// <summary>
	/// Period filter edit page.
	/// </summary>
	public class FilterPeriodPageViewModel : GarvanexPageViewModel, ILoadable, ISaveable
	{	
		public FilterPeriodPageViewModel()
		{
			ApplyPeriodCommand = new HardCommand<Period>(ExecuteAppplyPeriodCommand, x => true);
            RegisterCommand(ApplyPeriodCommand);            
		}

		protected override void OnParent(IGarvanexObjectViewModel viewModel)
		{
			_filterViewModel = (FilterViewModel)viewModel;
		}

		public void Load(object @object)
		{
			_filter = (AuditJournalFilter) @object;

		    // An unset start (ZeroTime or InvalidTime) is shown as the parent's first event time
		    // with IsFromBeginning set, so the picker holds a real date while the flag marks the
		    // start as open.
		    if (_filter.Since == ConversionHelpers.ZeroTime || _filter.Since == ConversionHelpers.InvalidTime)
		    {
		        From = ConversionHelpers.FromServerToUiTime(_filterViewModel.FirstEventDateTime);
		        IsFromBeginning = true;
		    }
		    else
		    {
		        From = ConversionHelpers.FromServerToUiTime(_filter.Since);
                IsFromBeginning = false;		        
		    }

		    if (_filter.Till == ConversionHelpers.ZeroTime || _filter.Till == ConversionHelpers.InvalidTime)
		    {
		        // An unset end is shown as the current local time and marked open with IsTillNow.
		        To = DateTime.Now;
                IsTillNow = true;		        
		    }
		    else
		    {
                To = ConversionHelpers.FromServerToUiTime(_filter.Till);
                IsTillNow = false;		        
		    }
		}

		public void Save(object @object)
		{
            var filter = (AuditJournalFilter)@object;
		    
			// Open ends are saved as ZeroTime, which Load reads back as open. A bounded start is
			// rounded down with Floor and a bounded end up with Ceil before conversion to server
			// time.
			filter.Since = IsFromBeginning ? ConversionHelpers.ZeroTime : ConversionHelpers.FromUiToServerTime(ConversionHelpers.Floor(From));
            filter.Till = IsTillNow ? ConversionHelpers.ZeroTime : ConversionHelpers.FromUiToServerTime(ConversionHelpers.Ceil(To));
		}

		#region Commands

		public ICommand ApplyPeriodCommand { get; private set; }

		/// <summary>
		/// Every preset ends now and sets IsTillNow. To is assigned first because From is computed
		/// from it: LastWeek run at 10:00 on the 15th gives From at 10:00 on the 8th. LastMonth
		/// subtracts a fixed 31 days rather than a calendar month.
		/// </summary>
		private void ExecuteAppplyPeriodCommand(Period period)
		{
			switch (period)
			{
                case Period.AllTime:
                    To = DateTime.Now;
		            From = _filterViewModel.FirstEventDateTime;
					IsFromBeginning = true;
                    IsTillNow = true;
				break;

				case Period.LastDay:
					To = DateTime.Now;
					From = To.Subtract(TimeSpan.FromDays(1));
					IsFromBeginning = false;
					IsTillNow = true;
				break;

				case Period.LastWeek:
					To = DateTime.Now;
					From = To.Subtract(TimeSpan.FromDays(7 ));
					IsFromBeginning = false;
					IsTillNow = true;
				break;

				case Period.LastMonth:
					To = DateTime.Now;
					From = To.Subtract(TimeSpan.FromDays(31));
					IsFromBeginning = false;
					IsTillNow = true;
				break;

				// Any Period value other than the four handled ones throws.
				default:
					throw new ArgumentOutOfRangeException("period");
			}
		}

		#endregion // Commands

        public DateTime From
		{
			get { return _from; }
			[UsedImplicitly]
			set { SetProperty2(ref _from, value, "From"); }
		}

        public DateTime To
		{
			get { return _to; }
			[UsedImplicitly]
			set { SetProperty2(ref _to, value, "To"); }
		}

        public bool IsFromBeginning
		{
			get { return _isFromBeginning; }
			[UsedImplicitly]
			set { SetProperty2(ref _isFromBeginning, value, "IsFromBeginning"); }
		}

        public bool IsTillNow
        {
            get { return _isTillNow; }
            [UsedImplicitly]
            set
            {
                // Unlike the other setters, this one goes through SetProperty and calls
                // UpdateState, and only when the value actually changed.
                if (SetProperty(ref _isTillNow, value, "IsTillNow"))
                    UpdateState();                
            }
        }

        private AuditJournalFilter _filter;

        private DateTime _from;

        private bool _isFromBeginning;

        private bool _isTillNow;

        private DateTime _to;

		/// <summary>
		/// Assigned in OnParent; Load and AllTime read its FirstEventDateTime.
		/// </summary>
		private FilterViewModel _filterViewModel;
	}
}
