/*
 * Hosts the audit filter dialog: it registers three pages (period, events, resources) and fans one
 * AuditJournalFilter out to them. Load hands the filter to every page view model that already
 * exists and then resets change tracking. ApplyChanges asks each existing page to save into that
 * same filter object, so edits land in the instance passed to Load. The reset command empties the
 * filter and reloads it into the pages.
 */
using System;
using CentralServer.Audit;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews;
namespace Garvanex.Shell.Views.TableViews.Audit.Filter
{
	/// <summary>
	/// Filter page.
	/// </summary>
	public class FilterViewModel : BaseObjectViewModel, ILoadable
	{		
		public FilterViewModel()
		{            
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.FilterSetPeriod));
			PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.FilterSelectEvents));
			PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.FilterSelectResources));

			ResetQueryCommand = new HardCommand(ExecuteResetQueryCommand, () => true);
            RegisterCommand(ResetQueryCommand);

            // The registered change check returns true unconditionally, whatever the pages hold.
            RegisterGetIsChangedDelegate(() => true);
		}

        public ICommand ResetQueryCommand { get; private set; }

	    void ILoadable.Load(object @object)
	    {
            Load((AuditJournalFilter)@object);
	    }

	    public override void ReloadObject()
		{
		}

        public override void CreateObject()
        {
            
        }

	    private void ExecuteResetQueryCommand()
		{
			_filter.Events.Clear();
			// With both ends at ZeroTime, the period page's Load shows the range as open from the
			// first event until now.
			_filter.Till  = _filter.Since = ConversionHelpers.ZeroTime;
			_filter.Resources.Clear();
			Load(_filter);
		}

		public override string GetDisplayName()
		{
			return Resources.FilterViewModel_DisplayName;
		}

		public override void LoadObject(object resource)
		{
            Load((AuditJournalFilter)resource);
		}

		protected override bool ApplyChanges()
		{
			foreach (var pair in PageViewModelInfos)
			{
				// Pages whose view model is still null are skipped. Each created page must
				// implement ISaveable, or the cast throws.
				if (pair.Value.ViewModel != null) ((ISaveable)pair.Value.ViewModel).Save(_filter);
			}

			return true;
		}

		protected override bool CanExecuteOkCommand()
		{
			return true;
		}

        private void Load(AuditJournalFilter filter)
        {
            _filter = filter;

            foreach (var pair in PageViewModelInfos)
            {
                if (pair.Value.ViewModel != null) ((ILoadable)pair.Value.ViewModel).Load(_filter);
            }

            ResetChanges();
        }

        /// <summary>
        /// Read by the period page as the displayed start whenever the filter's start is open.
        /// </summary>
        public DateTime FirstEventDateTime { get; set; }

        private AuditJournalFilter _filter;
    }
}
