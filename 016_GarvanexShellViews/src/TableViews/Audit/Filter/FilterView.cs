/*
 * Builds the audit filter dialog as three pages registered in ViewInfos under their page types:
 * period, events and resources. Each page gets a caption borrowed from a column of the audit
 * journal table and the same 16-pixel filter icon. Its activator creates the page view with a
 * fresh view model each time it is called, so this class holds no page state of its own.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.Shared.Audit;

namespace Garvanex.Shell.Views.TableViews.Audit.Filter
{
    /// <summary>
    /// The dialog that defines the audit journal filter: the period, the kinds of events and the
    /// resources the records are about, one page each.
    /// </summary>
    public class FilterView : BaseObjectView
    {
        public FilterView()
        {
            Name = "FilterView";

            ViewInfos.Add(PageViewType.FilterSetPeriod, new ViewInfo
            {
                Text = Properties.Resources.AuditJournalTableView_TimeColumn_Caption,
                Image = ImageHelper.GetImage16(ImageType.Filter),
                Activator = () => new FilterPeriodPageView { ViewModel = new FilterPeriodPageViewModel() }
            });
            ViewInfos.Add(PageViewType.FilterSelectEvents, new ViewInfo
            {
                Text = Properties.Resources.AuditJournalTableView_EventColumn_Caption,
                Image = ImageHelper.GetImage16(ImageType.Filter),
                Activator = () => new AuditEventsFilterView { ViewModel = new FilterEventsPageViewModel() }
            });
            // The resources page takes its caption from the journal's server id column.
            ViewInfos.Add(PageViewType.FilterSelectResources, new ViewInfo
            {
                Text = Properties.Resources.AuditJournalTableView_ServerIdColumn_Caption,
                Image = ImageHelper.GetImage16(ImageType.Filter),
                Activator = () => new ResourceSelectorView { ViewModel = new FilterResourcesPageViewModel() }
            });
        }

        /// <summary>
        /// Casts the shared ViewModel, so it throws if a view model of another type was assigned.
        /// </summary>
        public FilterViewModel FilterViewModel
        {
            get { return (FilterViewModel)ViewModel; }
        }
    }
}
