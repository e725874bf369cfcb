/*
 * Loads user-class audit records into a table and offers three actions: defining a filter, viewing
 * an entry's details, and exporting to CSV. The filter object is shared state. The define-filter
 * action edits it in place and then refreshes, so the next call to GetData fetches with the edited
 * criteria. In organization mode, rows are kept only for records whose object is a known user.
 * Rows are always shown newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using CentralServer.Audit;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Audit.AuditJournalUsers
{
	public class AuditJournalUsersTableViewModel : TableViewModel<AuditJournalTableItem>
	{
        /// <summary>
        /// The filter is changed in place by Utils.EditAuditFilter and reused by every GetData
        /// call. The 10000 limit is applied by the server before any local filtering.
        /// </summary>
        private readonly AuditJournalFilter _filter = new AuditJournalFilter
	    {
	        Classes = {EventClass.User},
            Limit = 10000 // Предел для "Журнала аудита".
	    };

	    /// <summary>
	    /// This is set lazily by the first filter edit. If no record exists it stays null, so the
	    /// lookup is retried on the next edit.
	    /// </summary>
	    private DateTime? _firstDateTime;
	    private bool _isLimitExceeded;

	    public AuditJournalUsersTableViewModel()
	    {
	        UpdateFilters();

            Actions.Add(new UserAction(ExecuteDefineFilterCommand)
            {
                Text = Resources.AuditJournalTableViewModel_Action_DefineFilter,
                ActionType = UserActionType.Other
            });

            // The View action is enabled only while a row is current, because the details dialog
            // is built from Current.
            Actions.Add(new UserAction(ExecuteShowDetailsCommand, CanExecuteShowDetailsCommand)
            {
                Text = Resources.AuditJournalTableViewModel_Action_View,
                ActionType = UserActionType.Other,
                Tag = "View"
            });

            Actions.Add(CreateExportToCsvAction());
        }

        protected override IList<AuditJournalTableItem> GetData()
        {
            var items = new List<AuditJournalTableItem>();

            // Each load overwrites _isLimitExceeded with the flag for this fetch.
            var records = Globals.CurrentSession.DataManager.GetAuditRecords(_filter, out _isLimitExceeded);

            // Обновление кэшированных объектов (Для получения актуального отображения названий редактируемых объектов).
            Globals.CurrentSession.DataReader.Refresh<Resource>();

            // The filtering happens after the server limit, so this branch can show fewer than
            // 10000 rows. For example, if 10000 records come back and 300 of them name objects
            // missing from the user dictionary, 9700 rows remain.
            if (Globals.CurrentSession.IsOrganizationMode)
            {
                var users = Globals.CurrentSession.DataReader.GetData<User>();
                items.AddRange(
                    records
                        .Where(x => users.ContainsKey(x.ObjectId))
                        .Select(x => new AuditJournalTableItem(x))
                        .OrderByDescending(x => x.DateTime));
            }
            else
            {
                items.AddRange(
                    records
                        .Select(x => new AuditJournalTableItem(x))
                        .OrderByDescending(x => x.DateTime));
            }

            return items;
        }
		
		private bool CanExecuteShowDetailsCommand()
		{
			return Current != null;
		}

        private async void ExecuteDefineFilterCommand()
        {
            if (_firstDateTime == null)
                _firstDateTime = GetFirstRecordTime();

		    // When no audit record exists at all, the current time is passed as the earliest date.
		    // A false result leaves the table untouched.
		    var definedDateTime = Utils.EditAuditFilter(_filter, _firstDateTime ?? DateTime.Now);
		    if (!(bool)definedDateTime) return;
		    
			await RefreshDataAsync();
        }

		private void ExecuteShowDetailsCommand()
		{
		    var auditEntryDetailViewModel = new AuditEntryDetailViewModel {AuditJournalTableItem = Current};
		    var auditEntryDetailDialogViewModel = new AuditEntryDetailDialogViewModel(auditEntryDetailViewModel);
		    var detailView = new AuditEntryDetailView
		    {
		        ViewModel = auditEntryDetailDialogViewModel
		    };

		    DialogUtils.ShowDialogView(detailView);
		}

        private DateTime? GetFirstRecordTime()
        {
            // Only Limit is set, so event class is not restricted. The earliest date comes from
            // whichever single record the server returns first.
            var firstRecordFilter = new AuditJournalFilter {Limit = 1 };
		    bool isLimitExceeded;
            var records = Globals.CurrentSession.DataManager.GetAuditRecords(firstRecordFilter, out isLimitExceeded);
            var record = records.FirstOrDefault();
            return record == null
                       ? default(DateTime?)
                       : record.Time;
        }
	}
}
