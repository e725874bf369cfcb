using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.D2D;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.Common;

using CentralServer.Audit;
using Garvanex.Shell.Properties;
using Resources = Garvanex.Shell.Properties.Resources;

namespace Garvanex.Shell.Views.TableViews.Audit.AuditJournalServers
{
    /// <summary>
    /// Manages the table logic for the audit journal of servers in the system.
    /// </summary>
    public class AuditJournalServersTableViewModel : TableViewModel<AuditJournalTableItem>
    {
        #region Fields

        /// <summary>
        /// Journal filter, which will be utilized to query the server.
        /// </summary>
        private readonly AuditJournalFilter _filter = new AuditJournalFilter
        {
            Classes =
            {
                EventClass.Warning,
                EventClass.Interaction,
                EventClass.Info
            },
            Limit = 10000
        };

        /// <summary>
        /// The time of the earliest record in the journal.
        /// It is initiated lazily, after the connection was established.
        /// </summary>
        private DateTime? _firstDateTime;

        /// <summary>
        /// It is true if the query has hit its limit and there is more data then pulled from the server.
        /// </summary>
        private bool _isLimitExceeded;

        #endregion

        /// <summary>
        /// Instantiates a new <see cref="AuditJournalServersTableViewModel"/>.
        /// </summary>
        public AuditJournalServersTableViewModel()
        {
            // Filters are set up before the actions are added. The journal filter itself is only
            // queried once data is fetched.
            UpdateFilters();

            Actions.Add(new UserAction(() => ExecuteDefineFilterCommand())
            {
                Text = Resources.AuditJournalTableViewModel_Action_DefineFilter,
                ActionType = UserActionType.Other
            });
            // The View action is enabled only while a row is selected.
            Actions.Add(new UserAction(() => ExecuteShowDetailsCommand(), () => CanExecuteShowDetailsCommand())
            {
                Text = Resources.AuditJournalTableViewModel_Action_View,
                ActionType = UserActionType.Other,
                Tag = "View"
            });

            Actions.Add(CreateExportToCsvAction());
        }

        /// <summary>
        /// Gets a value indicating whether the details of the current entry can be shown.
        /// </summary>
        private bool CanExecuteShowDetailsCommand()
        {
            return Current != null;
        }

        private void ExecuteShowDetailsCommand()
        {
            var detail = new AuditEntryDetailViewModel
            {
                AuditJournalTableItem = Current
            };
            var result = new AuditEntryDetailDialogViewModel(detail);
            DialogUtils.ShowDialogView(new AuditEntryDetailView
            {
                ViewModel = result
            });
        }

        /// <summary>
        /// Executes the editing of the filtering properties of this view.
        /// </summary>
        private async void ExecuteDefineFilterCommand()
        {
            // The earliest record time is looked up once per view model and then reused. A null
            // result from an empty journal is retried on the next call.
            if (!_firstDateTime.HasValue)
            {
                _firstDateTime = GetFirstRecordTime();
            }

            // If the journal is empty, the current local time stands in as the lower bound offered
            // by the filter editor.
            var result = (bool)Garvanex.Shell.Views.Common.Utils.EditAuditFilter(_filter, _firstDateTime ?? System.DateTime.Now);
            if (result)
            {
                // Refresh data.
                await RefreshDataAsync();
            }
        }

        #region Data Initialization

        /// <summary>
        /// Fills a list of <see cref="AuditJournalTableItem"/> based on the journal filter.
        /// </summary>
        protected override IList<AuditJournalTableItem> GetData()
        {
            // This also records whether the 10000-record limit was hit. That flag is overwritten
            // on every fetch.
            var records = Globals.CurrentSession.DataManager.GetAuditRecords(_filter, out _isLimitExceeded);
            var items = new List<AuditJournalTableItem>();
            // Rows are shown newest first, by UI-converted time, whatever order the server returns
            // them in.
            items.AddRange(records.Select(x => new AuditJournalTableItem(x))
                .OrderByDescending(x => x.DateTime));

            return items;
        }

        #endregion

        #region First Record time

        /// <summary>
        /// Gets the time of the oldest entry in the journal.
        /// </summary>
        private DateTime? GetFirstRecordTime()
        {
            // No classes are set here, unlike the main filter. The first of the returned records
            // is taken as the earliest.
            var filter = new AuditJournalFilter
            {
                Limit = 1
            };
            bool isLimitExceeded;
            var records = Globals.CurrentSession.DataManager.GetAuditRecords(filter, out isLimitExceeded);
            var earliestRecord = records.FirstOrDefault();
            if (earliestRecord != null)
            {
                // This returns server time without conversion, unlike the table rows.
                return earliestRecord.Time;
            }

            return null;
        }

        #endregion
    }
}
