/*
 * Shows audit journal entries for servers in a read-only grid and runs the view model's "View"
 * action when a row is double-clicked. The constructor declares every column through the fluent
 * GridViewBinder chain, locks and captions the grid, and then subscribes the double-click handler.
 * The handler does nothing until a view model is bound, and nothing if that view model has no
 * action tagged "View".
 */
namespace Garvanex.Shell.Views.TableViews.Audit.AuditJournalServers
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using Garvanex.Controls.Grids.Heplers;
    using static Garvanex.Controls.UiGlobals;
    using DevExpress.Utils;
    using DevExpress.Data;

    /// <summary>
    /// Represents a view for audit journal.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Class has constructor only")]
    public class AuditJournalServersTableView : TableView<AuditJournalTableItem, AuditJournalServersTableViewModel>
    {
        #region Constructor

        public AuditJournalServersTableView()
        {
            // Columns appear in the order they are added: image, Id, time, server, event, result,
            // details. The first is an unbound, string-typed image column 30 wide that is excluded
            // from printing. The Id column's visibility is read from the ShowIds setting once,
            // here. Time, server, event and result export their underlying values, and the three
            // text columns sort with the shared default string comparer.
            GridViewBinder
              .AddColumn(c => c.NewColumn(GridColumnType.Image, Garvanex.Shell.Properties.Resources.AuditJournalTableView_UnboundStringColumn_Caption, 30, UnboundColumnType.String)
                              .Do(x => x.GridColumn.OptionsColumn.Printable = DefaultBoolean.False))
              .AddColumn(c => c.NewColumn(Garvanex.Shell.Properties.Resources.AuditJournalTableView_IdColumn_Caption, 75, x => x.Id).FormatWith(Globals.Formatters.IdFormatter, null).Do(x => x.GridColumn.Visible = Garvanex.Shell.Properties.Settings.Default.ShowIds))
              .AddColumn(c => c.NewTextColumn(Garvanex.Shell.Properties.Resources.AuditJournalTableView_TimeColumn_Caption, 200, x => x.DateTime).FormatWith(Globals.Formatters.GeneralDateTimeFormatter, null).Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.Value))
              .AddColumn(c => c.NewTextColumn(Garvanex.Shell.Properties.Resources.AuditJournalTableView_ServerIdColumn_Caption, 100, x => x.Server).CompareWith(Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.Default).Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.Value))
              .AddColumn(c => c.NewTextColumn(Garvanex.Shell.Properties.Resources.AuditJournalTableView_EventColumn_Caption, 200, x => x.Event).CompareWith(Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.Default).Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.Value))
              .AddColumn(c => c.NewTextColumn(Garvanex.Shell.Properties.Resources.AuditJournalServersTableView_AuditJournalServersTableView_Information, 100, x => x.Result).CompareWith(Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.Default).Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.Value))
              .AddColumn(c => c.NewColumn(Garvanex.Shell.Properties.Resources.AuditJournalTableView_AuditJournalTableView_AddInfo, 200, x => x.Details));
            // This runs after the chain above, so caption capitalization covers every column
            // declared there.
            _gridView.Readonly().CapitalizeColumnCaptions();

            _gridView.RowDoubleClicked += _gridView_RowDoubleClicked;
        }
        /// <summary>
        /// The cast throws InvalidCastException if ViewModel holds a different type.
        /// </summary>
        private AuditJournalServersTableViewModel AuditJournalServersTableViewModel => (AuditJournalServersTableViewModel)ViewModel;

        /// <summary>
        /// Occurs when a row in the grid is double clicked.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RowDoubleClickedEventArgs"/> instance containing the event data.</param>
        private void _gridView_RowDoubleClicked(object sender, RowDoubleClickedEventArgs e)
        {
            // Double-clicks that happen before a view model is bound are ignored.
            if (this.IsBound)
            {
                // Takes the first action whose Tag equals the string "View"; the static
                // Equals(object, object) also handles a null Tag.
                UserAction viewAction = this.TableViewModel.Actions.FirstOrDefault(x => Equals(x.Tag, "View"));
                if (viewAction != null)
                {
                    // The action runs with a null parameter, and the clicked row is not passed to
                    // it.
                    viewAction.Execute(null);
                }
            }
        }
        #endregion
    }
}
