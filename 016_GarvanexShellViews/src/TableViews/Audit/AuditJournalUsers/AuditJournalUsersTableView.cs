/*
 * Sets up a read-only grid of audit journal records, showing who connected, from where, by what
 * connection type, and the event, server, result and details. The base TableView constructor runs
 * first and creates the view model from the type argument, so the view model exists before any
 * columns are bound here. Columns are added once, in display order. A double-click on a row runs
 * the view model's action tagged "View", if one exists.
 */
using System.Linq;

using Garvanex.Controls;
using Garvanex.Shell.Properties;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using Garvanex.Controls.Grids.Heplers;

namespace Garvanex.Shell.Views.TableViews.Audit.AuditJournalUsers
{
    /// <summary>
    /// Таблица журнала аудита членов команды
    /// </summary>
    public class AuditJournalUsersTableView : TableView<AuditJournalTableItem, AuditJournalUsersTableViewModel>
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public AuditJournalUsersTableView()
        {
            GridViewBinder
                .AddColumn(c => c.NewColumn(GridColumnType.Number, Garvanex.Shell.Properties.Resources.AuditJournalTableView_UnboundStringColumn_Caption,
                        30, DevExpress.Data.UnboundColumnType.String).Do(x => x.GridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False))
                .AddColumn(c => c.NewColumn(x => x.Id, Garvanex.Shell.Properties.Resources.AuditJournalTableView_IdColumn_Caption, 75).FormatWith(Globals.Formatters.IdFormatter).Do(x => x.GridColumn.Visible = Properties.Settings.Default.ShowIds))
                .AddColumn(c => c.NewTextColumn(x => x.DateTime, Garvanex.Shell.Properties.Resources.AuditJournalTableView_TimeColumn_Caption, 200).FormatWith(Globals.Formatters.GeneralDateTimeFormatter).Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.Value))
                .AddColumn(c => c.NewColumn(x => x.AuditRecord.UserName, Garvanex.Shell.Properties.Resources.AuditJournalUsersTableView_AuditJournalUsersTableView_User_login_name, 200).CompareWith(Comparers.DefaultStringComparer))
                .AddColumn(c => c.NewColumn(x => x.AuditRecord.RemoteAddress, Garvanex.Shell.Properties.Resources.AuditJournalUsersTableView_AuditJournalUsersTableView_Connection_address, 200).CompareWith(Comparers.NaturalStringComparer))
                .AddColumn(c => c.NewTextColumn(x => x.ConnectionType, Garvanex.Shell.Properties.Resources.AuditJournalUsersTableView_AuditJournalUsersTableView_Connection_type, 100).CompareWith(Comparers.DefaultStringComparer).Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.Value))
                .AddColumn(c => c.NewTextColumn(x => x.Event, Garvanex.Shell.Properties.Resources.AuditJournalTableView_EventColumn_Caption, 200).CompareWith(Comparers.DefaultStringComparer).Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.Value))
                .AddColumn(c => c.NewTextColumn(x => x.Server, Garvanex.Shell.Properties.Resources.AuditJournalTableView_ServerIdColumn_Caption, 100).CompareWith(Comparers.DefaultStringComparer).Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.Value))
                .AddColumn(c => c.NewTextColumn(x => x.Result, Garvanex.Shell.Properties.Resources.AuditJournalUsersTableView_AuditJournalUsersTableView_Information, 200).CompareWith(Comparers.DefaultStringComparer).Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.Value))
                .AddColumn(c => c.NewColumn(x => x.Details, Garvanex.Shell.Properties.Resources.AuditJournalTableView_AuditJournalTableView_AddInfo, 200));

            _gridView.Readonly()
                .CapitalizeColumnCaptions();

                // Double-click is the only row interaction subscribed in this constructor.
                _gridView.RowDoubleClicked += _gridView_RowDoubleClicked;
        }

        
        /// <summary>
        /// Вью модель
        /// </summary>
        private AuditJournalUsersTableViewModel AuditJournalUsersTableViewModel => (AuditJournalUsersTableViewModel)ViewModel;

        
        /// <summary>
        /// Обработчик события - "Двойное нажатие на запись табоицы"
        /// </summary>
        private void _gridView_RowDoubleClicked(object sender, RowDoubleClickedEventArgs e)
        {
            // Without a bound view model the handler does nothing.
            if (IsBound)
            {
                // The Tag may be null or a non-string; object.Equals handles both without
                // throwing. If several actions carry the "View" tag, only the first is used.
                var c = TableViewModel.Actions.FirstOrDefault(x => object.Equals(x.Tag, "View"));

                // Without such an action the double-click is ignored. The action is run with a
                // null parameter.
                if (c != null) c.Execute(null);
            }
        }
    }
}
