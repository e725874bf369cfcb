/*
 * Extends the DevExpress GridView with several features: the row under the mouse is hot-tracked,
 * cell backgrounds are chosen per state, selection can be limited to the focused row, a focused
 * group row passes focus to its first data row, columns can have their own sort comparers, unbound
 * columns read and write through delegates, an auto-fill column takes the leftover width, and a
 * fluent API sets up the view. The constructor wires the view's own mouse, draw, data, menu and
 * dispose handlers. Mouse handlers set HotTrackRowHandle, which repaints the old and new rows, and
 * RowCellStyle and the group-row draw handler read it back to pick colours. CheckCustomColumnSort
 * attaches or detaches the sort handler whenever columns change, and CalculateLayout runs a second
 * pass when UpdateColumnWidth changes the auto-fill column. CustomGridViewInfo applies the view's
 * MinRowHeight and caps best-fit widths per column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Garvanex.Controls.Grids.CustomGrid {
    public partial class GarvanexGridView : GridView {
        /// <summary>
        /// Key for the RowDoubleClicked handlers in the component's Events list; the key object is
        /// shared by all views, but each view keeps its own handler list.
        /// </summary>
        private static readonly object rowDoubleClicked = new object();

        /// <summary>
        /// True while GarvanexGridView_CustomColumnSort is attached to CustomColumnSort; Subscribe
        /// and Unsubscribe check it so the handler is attached at most once and detached only when
        /// attached.
        /// </summary>
        private bool _customUnboundColumnDataHandled;
        private Color _hotTrackBackColor;
        /// <summary>
        /// Re-entrancy guard for UpdateColumnWidth: while it is true, a nested call returns false
        /// at once, so a width change that triggers layout again cannot recurse.
        /// </summary>
        private bool _isAdjustingLayout;
        /// <summary>
        /// Handle of the hot-tracked row; int.MinValue is the value the mouse handlers use for "no
        /// row".
        /// </summary>
        private int _hotTrackRow = int.MinValue;

        /// <summary>
        /// Number of open DataUpdateLock objects; BeginDataUpdate runs when it goes from 0 to 1 and
        /// EndDataUpdate when it falls back to 0.
        /// </summary>
        private int _sortLock;

        public GarvanexGridView()
            : this(null) {
        }

        private bool _isGroupHotTrackEnabled = true;

        /// <summary>Устанавливает/Возвращает флаг поддержки подсветки групп при курсоре над ними.</summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [UsedImplicitly]
        public bool IsGroupHotTrackEnabled {
            get { return _isGroupHotTrackEnabled; }
            set { _isGroupHotTrackEnabled = value; }
        }

        /// <summary>
        /// Gates the HotTrackRowHandle setter, the repaint in the HotTrackBackColor setter and
        /// IsDataRowHotTracked; while it is false, new hot-track handles are ignored.
        /// </summary>
        private bool _isHotTrackEnabled = true;

        /// <summary>Устанавливает/Возвращает флаг поддержки высвечивания строки с курсором.</summary>
        [DefaultValue(false)]
        [UsedImplicitly]
        [Category("Behavior")]
        public bool IsHotTrackEnabled {
            get { return _isHotTrackEnabled; }
            set { _isHotTrackEnabled = value; }
        }

        public bool AllowGroupSelectionWhenNoChildrenSelected { get; set; }

        /// <summary>
        /// Every instance subscribes its own handlers here, so hot-tracking, cell colouring,
        /// unbound data, double-click, column-menu trimming and refresh handling apply without
        /// further setup; the Disposed handler disposes the Events list.
        /// </summary>
        public GarvanexGridView(GridControl grid)
            : base(grid) {
            MouseLeave += GridView_MouseLeave;
            MouseMove += GridView_MouseMove;
            MouseWheel += GridView_MouseWheel;
            RowCellStyle += GridView_RowCellStyle;
            CustomDrawGroupRow += CustomGridView_CustomDrawGroupRow;
            CustomUnboundColumnData += CustomGridView_CustomUnboundColumnData;
            DoubleClick += GridView_DoubleClick;
            PopupMenuShowing += GarvanexGridView_PopupMenuShowing;
            DataController.Refreshed += DataController_Refreshed;
            Disposed += GarvanexGridView_Disposed;
        }

        public override int FixedLineWidth {
            get { return base.FixedLineWidth; }
            // The value is clamped to 0..12, so 20 becomes 12 and -3 becomes 0. A changed value is
            // written straight into GridView's non-public fixedLineWidth field by reflection, so
            // that field must exist under that name in the referenced GridView.
            // OnPropertiesChanged then makes the view take up the new width.
            set {
                if (value < 0)
                    value = 0;
                if (value > 12)
                    value = 12;


                // An unchanged value returns here, so there is no reflection write and no
                // property-change notification.
                if (FixedLineWidth == value)
                    return;
                FieldInfo info = typeof (GridView).GetField("fixedLineWidth", BindingFlags.Instance | BindingFlags.NonPublic);

                info.SetValue(this, value);
                OnPropertiesChanged();
            }
        }

        public GridViewInfo GridViewInfo {
            get { return (GridViewInfo)GetViewInfo(); }
        }

        [Category("Appearance")]
        [UsedImplicitly]
        public Color HotTrackBackColor
        {
            get { return _hotTrackBackColor; }
            // Only the currently hot-tracked row is repainted with the new colour, and only when
            // hot-tracking is on; other rows pick the colour up on their next paint.
            set
            {
                _hotTrackBackColor = value;
                if (_isHotTrackEnabled) {
                    RefreshRow(_hotTrackRow);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HotTrackRowHandle {
            get { return _hotTrackRow; }
            // Nothing happens when hot-tracking is off or the handle is unchanged. Otherwise both
            // the previous and the new row are repainted through RefreshRowGently so the highlight
            // moves, and the cursor becomes a hand over a row, or the default cursor when the
            // handle is int.MinValue.
            set {
                if (_isHotTrackEnabled && _hotTrackRow != value) {
                    int oldRow = _hotTrackRow;
                    _hotTrackRow = value;
                    RefreshRowGently(oldRow);
                    RefreshRowGently(_hotTrackRow);
                    GridControl.Cursor = _hotTrackRow != Int32.MinValue ? Cursors.Hand : Cursors.Default;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsAllGroupSelectedOnGroupClick { get; set; }

        /// <summary>
        /// When true, SelectAll, InvertRowSelection, range selection and SelectRow on any row but
        /// the focused one do nothing, so only the focused row can end up selected.
        /// </summary>
        [DefaultValue(false)]
        [UsedImplicitly]
        [Category("Behavior")]
        public bool IsSelectionRestrictedToFocused { get; set; }

        /// <summary>
        /// Read by CustomGridViewInfo.MinRowHeight; zero or less falls back to the base minimum,
        /// and RowAutoHeight resets it to 0.
        /// </summary>
        public int MinRowHeight { get; set; }

        protected override string ViewName
        {
            get { return "GarvanexGridView"; }
        }

        /// <summary>
        /// Returns a lock to dispose, for instance in a using block. Nested locks share _sortLock,
        /// so only the outermost lock calls BeginDataUpdate and EndDataUpdate.
        /// </summary>
        public IDisposable BegindDataUpdate() {
            return new DataUpdateLock(this);
        }

        /// <summary>
        /// Upper-cases each column caption in place with the current culture; calling it again
        /// leaves the captions as they are.
        /// </summary>
        public void Capitalize() {
            foreach (GridColumn column in Columns) {
                column.Caption = column.Caption.ToUpper();
            }
        }

        /// <summary>
        /// Each call adds GridView_KeyDown to KeyDown once more, so the handler runs once per call
        /// made for every key press.
        /// </summary>
        public void ExcelLikeEnterKey() {
            KeyDown += GridView_KeyDown;
        }

        /// <summary>Сфокусировать записи (строки/ячейки) с ошибками.</summary>
        /// <param name="minLevel">Уровень ошибок.</param>
        public void FocusOnFirstError(ErrorType minLevel = ErrorType.Critical) {
            // Rows are scanned by handle from 0 to DataRowCount - 1, and within each row the
            // visible columns from left to right. Each row object is cast to IDXDataErrorInfo, so
            // the rows must implement it. Each cell gets a fresh ErrorInfo set to None and empty
            // text, so a property that reports nothing stays blank.
            for (int i = 0; i < DataRowCount; i++) {
                IDXDataErrorInfo row = (IDXDataErrorInfo)GetRow(i);
                for (int j = 0; j < VisibleColumns.Count; j++) {
                    GridColumn column = VisibleColumns[j];
                    ErrorInfo errorInfo = new ErrorInfo();
                    errorInfo.ErrorType = ErrorType.None;
                    errorInfo.ErrorText = string.Empty;
                    row.GetPropertyError(column.FieldName, errorInfo);
                    // A cell counts only with non-blank error text and an ErrorType value at least
                    // minLevel. The first match clears the selection, selects and focuses that row
                    // and column, opens its editor and ends the search. When nothing matches,
                    // focus and selection stay unchanged.
                    if (!String.IsNullOrWhiteSpace(errorInfo.ErrorText) && errorInfo.ErrorType >= minLevel) {
                        ClearSelection();
                        SelectRow(i);
                        FocusedRowHandle = i;
                        FocusedColumn = VisibleColumns[j];
                        ShowEditor();
                        return;
                    }
                }
            }
        }

        public override void InvertRowSelection(int rowHandle) {
            if (IsSelectionRestrictedToFocused) {
                return;
            }
            base.InvertRowSelection(rowHandle);
        }

        /// <summary>
        /// Read by GridView_RowCellStyle to choose the hot-track colour; IsGroupRowHotTracked below
        /// does the same for CustomGridView_CustomDrawGroupRow.
        /// </summary>
        public bool IsDataRowHotTracked(int rowHandle) {
            return IsHotTrackEnabled && HotTrackRowHandle == rowHandle;
        }

        public bool IsGroupRowHotTracked(int rowHandle) {
            return IsGroupHotTrackEnabled && HotTrackRowHandle == rowHandle;
        }

        /// <summary>
        /// When the row is focused and an editor is open, every visible column except the focused
        /// one is repainted cell by cell, so the editor's cell is left alone. In every other case
        /// the whole row is repainted.
        /// </summary>
        public void RefreshRowGently(int rowHandle) {
            if (rowHandle == FocusedRowHandle && ActiveEditor != null) {
                foreach (GridColumn column in VisibleColumns.Where(column => !Equals(FocusedColumn, column))) {
                    RefreshRowCell(rowHandle, column);
                }
            }
            else {
                RefreshRow(rowHandle);
            }
        }

        /// <summary>
        /// Raised by GridView_DoubleClick with the row object and its handle. Handlers are kept in
        /// Events under rowDoubleClicked and dropped when the view is disposed.
        /// </summary>
        public event EventHandler<RowDoubleClickedEventArgs> RowDoubleClicked
        {
            add { Events.AddHandler(rowDoubleClicked, value); }
            remove { Events.RemoveHandler(rowDoubleClicked, value); }
        }

        public override void SelectAll() {
            if (!IsSelectionRestrictedToFocused) {
                base.SelectAll();
            }
        }

        /// <summary>
        /// With the restriction on, a request for any row other than the focused one returns
        /// without selecting it.
        /// </summary>
        public override void SelectRow(int rowHandle) {
            if (IsSelectionRestrictedToFocused && rowHandle != FocusedRowHandle) {
                return;
            }
            base.SelectRow(rowHandle);
        }

        /// <summary>
        /// After the first layout pass, UpdateColumnWidth stretches the auto-fill column when
        /// ColumnAutoWidth is off, or hides it when ColumnAutoWidth is on. Only when that changed a
        /// width or visibility does the layout run a second time, so the column panel reflects the
        /// new widths.
        /// </summary>
        protected override bool CalculateLayout() {
            bool result = base.CalculateLayout();
            if (UpdateColumnWidth(!OptionsView.ColumnAutoWidth)) {
                result = base.CalculateLayout();
            }
            return result;
        }

        protected override GridColumnCollection CreateColumnCollection() {
            return new CustomGridColumnCollection(this);
        }

        /// <summary>
        /// After the base change of focus, a focused group row passes focus on to its first data
        /// row. The parent group rows of both the old and the new handle are then repainted so they
        /// follow the focus change.
        /// </summary>
        protected override void DoChangeFocusedRow(int currentRowHandle, int newRowHandle, bool raiseUpdateCurrentRow) {
            base.DoChangeFocusedRow(currentRowHandle, newRowHandle, raiseUpdateCurrentRow);
            SelectFirstDataRow();
            RefreshParentRows(currentRowHandle);
            RefreshParentRows(newRowHandle);
        }

        protected bool IsRowFocused(int rowHandle) {
            return FocusedRowHandle == rowHandle;
        }

        /// <summary>
        /// Column edits and changes to the collection both recheck whether any GarvanexGridColumn
        /// has a CustomComparer, so the sort handler is attached exactly while one exists.
        /// </summary>
        protected override void OnColumnChanged(GridColumn column) {
            base.OnColumnChanged(column);
            CheckCustomColumnSort();
        }

        protected override void OnColumnsCollectionChanged(object sender, CollectionChangeEventArgs e) {
            base.OnColumnsCollectionChanged(sender, e);
            CheckCustomColumnSort();
        }

        /// <summary>
        /// While a scroll is in progress, the hand cursor from hot-tracking is reset to the
        /// default; the final EndScroll event leaves the cursor as it is.
        /// </summary>
        protected override void OnVertScroll(object sender, ScrollEventArgs e) {
            if (e.Type != ScrollEventType.EndScroll) {
                GridControl.Cursor = Cursors.Default;
            }
            base.OnVertScroll(sender, e);
        }

        /// <summary>
        /// When the view becomes visible and its grid control is shown, the layout is recalculated.
        /// </summary>
        protected override void OnVisibleChanged() {
            base.OnVisibleChanged();
            if (GridControl != null && GridControl.Visible) {
                LayoutChanged();
            }
        }

        /// <summary>
        /// Walks up through each ancestor until GetParentRowHandle returns InvalidRowHandle,
        /// repainting each parent but not the starting row. For example, a data row in a group
        /// nested inside another group repaints the inner group row and then the outer one.
        /// </summary>
        protected void RefreshParentRows(int rowHandle) {
            while ((rowHandle = GetParentRowHandle(rowHandle)) != DevExpress.XtraGrid.GridControl.InvalidRowHandle) {
                RefreshRowGently(rowHandle);
            }
        }

        /// <summary>
        /// With the restriction on, range selection by mouse or keyboard is replaced by selecting
        /// only the focused row.
        /// </summary>
        protected override void VisualSelectRowsCore(GridCell start, GridCell end, bool controlPressed, bool cells) {
            if (IsSelectionRestrictedToFocused) {
                SelectFocusedRowCore();
                return;
            }
            base.VisualSelectRowsCore(start, end, controlPressed, cells);
        }

        private void CheckCustomColumnSort() {
            if (Columns.OfType<GarvanexGridColumn>().Any(x => x.CustomComparer != null)) {
                SubscribeCustomColumnSort();
            }
            else {
                UnsubscribeCustomColumnSort();
            }
        }

        /// <summary>
        /// Only GarvanexGridColumn instances with a CustomComparer are handled; other columns
        /// return with Handled false and keep the grid's own sorting. With CustomSortMode
        /// DisplayText the comparer gets the formatted display texts, otherwise the raw values.
        /// Setting Handled makes the grid use e.Result.
        /// </summary>
        private void GarvanexGridView_CustomColumnSort(object sender, CustomColumnSortEventArgs e) {
            var column = e.Column as GarvanexGridColumn;
            if (column == null || column.CustomComparer == null) {
                return;
            }
            if (column.CustomSortMode == ColumnSortMode.DisplayText)
            {
                e.Result = column.CustomComparer.Compare(GetDisplayTextByColumnValue(e.Column, e.Value1), GetDisplayTextByColumnValue(e.Column, e.Value2));
            }
            else
            {
                e.Result = column.CustomComparer.Compare(e.Value1, e.Value2);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Disposes the view's Events list together with the view, which drops all RowDoubleClicked
        /// subscribers.
        /// </summary>
        private void GarvanexGridView_Disposed(object sender, EventArgs e) {
            Events.Dispose();
        }

        /// <summary>
        /// In the column header menu, only the sort ascending, sort descending, auto-filter edit
        /// and clear sorting items stay visible. A separator (BeginGroup) on a hidden item moves to
        /// the next visible item. For example, with items A visible, B hidden with BeginGroup and C
        /// visible, C gets BeginGroup.
        /// </summary>
        private void GarvanexGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e) {
            if (e.MenuType == GridMenuType.Column) {
                bool beginGroup = false;
                foreach (DXMenuItem item in ((DXSubMenuItem)e.Menu).Items) {
                    bool visible = false;
                    if (Equals(item.Tag, GridStringId.MenuColumnSortAscending)) {
                        visible = true;
                    }
                    else if (Equals(item.Tag, GridStringId.MenuColumnSortDescending)) {
                        visible = true;
                    }
                    else if (Equals(item.Tag, GridStringId.MenuColumnAutoFilterEdit)) {
                        visible = true;
                    }
                    else if (Equals(item.Tag, GridStringId.MenuColumnClearSorting)) {
                        visible = true;
                    }
                    item.Visible = visible;
                    if (!item.Visible) {
                        beginGroup |= item.BeginGroup;
                    }
                    if (item.Visible) {
                        if (beginGroup) {
                            item.BeginGroup = true;
                            beginGroup = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only GarvanexUnboundGridColumn columns are served. Without a GetterDelegate, e.Value is
        /// left unchanged on reads, and without a SetterDelegate a written value is ignored.
        /// </summary>
        private void CustomGridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e) {
            var unboundColumn = e.Column as GarvanexUnboundGridColumn;
            if (unboundColumn != null) {
                // Reads use GetterDelegate; any other call goes to SetterDelegate when one is set.
                if (e.IsGetData) {
                    if (unboundColumn.GetterDelegate != null) {
                        e.Value = unboundColumn.GetterDelegate(e.Row);
                    }
                    return;
                }
                if (unboundColumn.SetterDelegate != null) {
                    unboundColumn.SetterDelegate(e.Row, e.Value);
                }
            }
        }

        /// <summary>
        /// After each data refresh, FocusedRowChanged is raised with int.MinValue as the previous
        /// handle, so subscribers re-read the focused row even when its handle is unchanged; the
        /// layout is then recalculated.
        /// </summary>
        private void DataController_Refreshed(object sender, EventArgs e) {
            RaiseFocusedRowChanged(Int32.MinValue, FocusedRowHandle);
            LayoutChanged();
        }

        /// <summary>
        /// Counts the selected data rows under a group, going down through nested groups. For
        /// example, a group with data rows 0 and 1 and a subgroup holding rows 2 and 3, with rows
        /// {1, 3} selected, gives 2.
        /// </summary>
        private int GetGroupSelectedCount(int rowHandle, IList<int> selectedRows) {
            int result = 0;
            int childRowsCount = GetChildRowCount(rowHandle);
            for (int i = 0; i < childRowsCount; i++) {
                int childRow = GetChildRowHandle(rowHandle, i);
                if (IsGroupRow(childRow)) {
                    result += GetGroupSelectedCount(childRow, selectedRows);
                }
                else {
                    if (selectedRows.Contains(childRow)) {
                        result++;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Hit-tests the current mouse position in grid coordinates; the event is raised only when
        /// GetRow returns a row object for the handle hit.
        /// </summary>
        private void GridView_DoubleClick(object sender, EventArgs e) {
            var view = (GridView)sender;
            Point pt = view.GridControl.PointToClient(Control.MousePosition);
            GridHitInfo info = view.CalcHitInfo(pt);

            object row = view.GetRow(info.RowHandle);
            if (row != null) {
                OnRowDoubleClicked(new RowDoubleClickedEventArgs(row, info.RowHandle));
            }
        }

        /// <summary>
        /// Enter while editing closes the editor, moves to the next row and reopens the editor in
        /// the same column. The moves run inside OptionsSelection BeginUpdate and EndUpdate, and
        /// Handled stops the grid's own Enter handling. Other keys, and Enter when not editing,
        /// fall through unchanged.
        /// </summary>
        private void GridView_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                var view = sender as ColumnView;
                if (view != null) {
                    if (view.IsEditing && view.FocusedRowHandle <= view.RowCount - 1) {
                        view.CloseEditor();
                        view.OptionsSelection.BeginUpdate();
                        view.MoveNext();
                        view.OptionsSelection.EndUpdate();
                        view.ShowEditor();
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Hot-tracking is cleared only if the mouse is not over a row cell or group row at that
        /// moment.
        /// </summary>
        private void GridView_MouseLeave(object sender, EventArgs e) {
            Point pt = GridControl.PointToClient(Control.MousePosition);
            var info = CalcHitInfo(new Point(pt.X, pt.Y));
            if (!info.InRowCell && !info.InGroupRow)
                HotTrackRowHandle = Int32.MinValue;
        }

        /// <summary>
        /// Any hit on the view takes the handle reported by the hit test; a hit test of None clears
        /// hot-tracking.
        /// </summary>
        private void GridView_MouseMove(object sender, MouseEventArgs e) {
            var view = (GridView)sender;
            GridHitInfo info = view.CalcHitInfo(new Point(e.X, e.Y));
            HotTrackRowHandle = info.HitTest != GridHitTest.None ? info.RowHandle : Int32.MinValue;
        }

        /// <summary>
        /// Scrolling with the wheel moves rows under a still cursor, so hot-tracking is cleared
        /// until the next mouse move.
        /// </summary>
        private void GridView_MouseWheel(object sender, MouseEventArgs e) {
            HotTrackRowHandle = Int32.MinValue;
        }

        /// <summary>
        /// The colour is chosen in two stages, selection and then focus or hot-track; only the
        /// second stage can see a colour already chosen. In that case the earlier colour and the
        /// new one are combined through Blend and ChangeColorBrightness. For example, a selected
        /// and focused row starts with SelectedRow and then blends in FocusedRow, while a plain row
        /// under the mouse gets HotTrackBackColor alone.
        /// </summary>
        private void GridView_RowCellStyle(object sender, RowCellStyleEventArgs e) {
            Color resultColor = Color.Empty;

            // In single-select mode with a group row focused, the data row returned by
            // GetDataRowHandleByGroupRowHandle for that group is painted in the selection colour.
            if (!IsMultiSelect && IsGroupRow(FocusedRowHandle) && GetDataRowHandleByGroupRowHandle(FocusedRowHandle) == e.RowHandle) {
                resultColor = resultColor.IsEmpty
                                  ? PaintAppearance.SelectedRow.BackColor
                                  : resultColor.Blend(PaintAppearance.SelectedRow.BackColor, 0.3f).ChangeColorBrightness(-0.05f);
            }
            else if (IsRowSelected(e.RowHandle)) {
                // Selected rows get the SelectedRow colour when the view has focus or
                // hide-selection appearance is off, and the HideSelectionRow colour otherwise.
                if (IsFocusedView || !OptionsSelection.EnableAppearanceHideSelection) {
                    resultColor = resultColor.IsEmpty
                                      ? PaintAppearance.SelectedRow.BackColor
                                      : resultColor.Blend(PaintAppearance.SelectedRow.BackColor, 0.3f).ChangeColorBrightness(-0.05f);
                }
                else if (OptionsSelection.EnableAppearanceHideSelection) {
                    resultColor = resultColor.IsEmpty
                                      ? PaintAppearance.HideSelectionRow.BackColor
                                      : resultColor.Blend(PaintAppearance.HideSelectionRow.BackColor, 0.3f).ChangeColorBrightness(-0.05f);
                }
            }
            // Focus takes precedence over hot-tracking. A focused row whose focused appearance is
            // off, as set by MultiSelect(true), can still receive the hot-track colour.
            if (IsRowFocused(e.RowHandle) && OptionsSelection.EnableAppearanceFocusedRow) {
                resultColor = resultColor.IsEmpty
                                  ? PaintAppearance.FocusedRow.BackColor
                                  : resultColor.Blend(PaintAppearance.FocusedRow.BackColor, 0.3f).ChangeColorBrightness(-0.05f);
            }
            else if (IsDataRowHotTracked(e.RowHandle)) {
                resultColor = resultColor.IsEmpty
                                  ? HotTrackBackColor
                                  : resultColor.Blend(HotTrackBackColor, 0.3f).ChangeColorBrightness(-0.05f);
            }

            // An empty colour means no rule matched, so the cell keeps its default appearance;
            // otherwise the colour is passed through RemoveAlpha before it is applied.
            if (!resultColor.IsEmpty) {
                resultColor = resultColor.RemoveAlpha();
                e.Appearance.BackColor = resultColor;
                e.Appearance.Options.UseBackColor = true;
            }
        }

        private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        private void OnRowDoubleClicked(RowDoubleClickedEventArgs e) {
            var handler = (EventHandler<RowDoubleClickedEventArgs>)Events[rowDoubleClicked];
            if (handler != null) {
                handler(this, e);
            }
        }

        private void SubscribeCustomColumnSort() {
            if (_customUnboundColumnDataHandled) {
                return;
            }
            CustomColumnSort += GarvanexGridView_CustomColumnSort;
            _customUnboundColumnDataHandled = true;
        }

        /// <summary>
        /// Each lock counts once, and a second Dispose is ignored. For example, opening A (0→1,
        /// BeginDataUpdate) and then B (1→2), then disposing B (2→1) and A (1→0, EndDataUpdate),
        /// begins and ends the update exactly once.
        /// </summary>
        private class DataUpdateLock : IDisposable {
            private readonly GarvanexGridView _gridView;
            private bool _isDisposed;

            public DataUpdateLock(GarvanexGridView gridView) {
                _gridView = gridView;
                if (_gridView._sortLock == 0) {
                    _gridView.BeginDataUpdate();
                }
                _gridView._sortLock++;
            }

            public void Dispose() {
                if (_isDisposed) {
                    return;
                }
                _isDisposed = true;

                _gridView._sortLock--;
                if (_gridView._sortLock == 0) {
                    _gridView.EndDataUpdate();
                }
            }
        }

        private void UnsubscribeCustomColumnSort() {
            if (!_customUnboundColumnDataHandled) {
                return;
            }
            CustomColumnSort -= GarvanexGridView_CustomColumnSort;
            _customUnboundColumnDataHandled = false;
        }

        /// <summary>
        /// Returns true only when the chosen auto-fill column's width or visibility changed; that
        /// result drives the second layout pass in CalculateLayout.
        /// </summary>
        private bool UpdateColumnWidth(bool show) {
            if (_isAdjustingLayout) {
                return false;
            }
            bool result = false;
            _isAdjustingLayout = true;
            try {
                // Only the auto-fill column with the highest VisibleIndex is stretched (a hidden one
                // is found too, so it can be shown again); other auto-fill columns keep their own
                // widths.
                GarvanexAutoFillGridColumn column = Columns.OfType<GarvanexAutoFillGridColumn>().Where(x => x.IsAutoFill).OrderBy(x => x.VisibleIndex).LastOrDefault();
                if (column != null) {
                    if (show) {
                        var viewInfo = (GridViewInfo)GetViewInfo();
                        int width = 0;
                        foreach (GridColumn item in Columns) {
                            if (item.Visible) {
                                var autoFillColumn = item as GarvanexAutoFillGridColumn;
                                if (autoFillColumn == null || !autoFillColumn.IsAutoFill) {
                                    width += item.Width;
                                }
                            }
                        }
                        // Leftover width is the column panel width minus the widths of the visible
                        // columns that are not auto-fill, raised to MinWidth if smaller. For
                        // example, a panel of 800 with other columns of 300 and 250 gives 250, and
                        // with MinWidth 300 the column gets 300.
                        int result1 = viewInfo.ViewRects.ColumnPanelWidth - width;
                        if (result1 < column.MinWidth) {
                            result1 = column.MinWidth;
                        }
                        // Writing only on a change keeps repeated layouts from always reporting a
                        // change and re-running the layout.
                        if (column.Width != result1 || !column.Visible) {
                            column.Width = result1;
                            column.Visible = true;
                            result = true;
                        }
                    }
                    else {
                        // When hidden, the column shrinks to MinWidth; it is written only if it is
                        // not already at MinWidth and hidden.
                        if (column.Width != column.MinWidth || column.Visible) {
                            column.Width = column.MinWidth;
                            column.Visible = false;
                            result = true;
                        }
                    }
                }
            }
            finally {
                _isAdjustingLayout = false;
            }
            return result;
        }

        #region Fluent API

        /// <summary>
        /// Each fluent method returns the view itself, so calls chain, for example
        /// view.DefaultUi().Readonly().MultiSelect().
        /// </summary>
        public GarvanexGridView AutoFit() {
            BestFitColumns();
            return this;
        }

        public GarvanexGridView CapitalizeColumnCaptions() {
            Capitalize();
            return this;
        }

        public GarvanexGridView ColumnAutoWidth(bool value = true) {
            OptionsView.ColumnAutoWidth = value;
            return this;
        }

        public GarvanexGridView DefaultGroupUi() {
            OptionsView.GroupDrawMode = GroupDrawMode.Default;
            OptionsBehavior.AllowFixedGroups = DefaultBoolean.True;
            OptionsBehavior.AutoExpandAllGroups = true;
            OptionsBehavior.KeepGroupExpandedOnSorting = true;
            OptionsView.ShowGroupExpandCollapseButtons = true;
            IsAllGroupSelectedOnGroupClick = true;
            return this;
        }

        /// <summary>
        /// Turns off user customisation, filtering, the find panel, grid lines, the indicator, the
        /// group panel, borders, cell padding and the fixed-line width; the last goes through the
        /// clamping FixedLineWidth setter. Only the column menu stays, and PopupMenuShowing trims
        /// it. Ui.ApplyUiStyle runs after all these options are set.
        /// </summary>
        public GarvanexGridView DefaultUi() {
            OptionsCustomization.AllowColumnMoving = false;
            OptionsCustomization.AllowFilter = false;
            OptionsCustomization.AllowGroup = false;
            OptionsCustomization.AllowQuickHideColumns = false;

            OptionsFilter.AllowFilterEditor = false;
            OptionsFind.AllowFindPanel = false;
            OptionsSelection.EnableAppearanceFocusedCell = false;
            OptionsSelection.EnableAppearanceHideSelection = false;
            OptionsView.ColumnAutoWidth = false;
            OptionsView.ShowGroupExpandCollapseButtons = false;
            OptionsView.ShowGroupPanel = false;
            OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            OptionsView.ShowIndicator = false;
            OptionsView.ShowVerticalLines = DefaultBoolean.False;

            OptionsMenu.EnableColumnMenu = true;
            OptionsMenu.EnableFooterMenu = false;
            OptionsMenu.EnableGroupPanelMenu = false;
            OptionsMenu.ShowSplitItem = false;

            OptionsNavigation.UseTabKey = false;

            OptionsDetail.EnableMasterViewMode = false;

            FocusRectStyle = DrawFocusRectStyle.None;

            BorderStyle = BorderStyles.NoBorder;


            UserCellPadding = new Padding(0, 0, 0, 0);
            FixedLineWidth = 0;

            Ui.ApplyUiStyle(this, Ui.ControlStyles.GridStyle);

            return this;
        }

        /// <summary>
        /// With restrictToFocused, only the focused row can be selected and focused-row appearance
        /// is off, so RowCellStyle paints that row in the selection colour rather than the focus
        /// colour.
        /// </summary>
        public GarvanexGridView MultiSelect(bool restrictToFocused = false) {
            OptionsSelection.MultiSelect = true;
            IsSelectionRestrictedToFocused = restrictToFocused;
            OptionsSelection.EnableAppearanceFocusedRow = !restrictToFocused;
            return this;
        }

        public GarvanexGridView Readonly() {
            OptionsBehavior.Editable = false;
            OptionsBehavior.ReadOnly = true;
            return this;
        }

        /// <summary>
        /// Clears any fixed row height, and MinRowHeight 0 makes CustomGridViewInfo fall back to
        /// the base minimum.
        /// </summary>
        public GarvanexGridView RowAutoHeight(bool value) {
            OptionsView.RowAutoHeight = value;
            RowHeight = -1;
            MinRowHeight = 0;
            return this;
        }

        public GarvanexGridView SetHtmlImages(ImageCollection htmlImages) {
            HtmlImages = htmlImages;
            OptionsView.AllowHtmlDrawGroups = true;
            return this;
        }

        public GarvanexGridView SingleSelect() {
            OptionsSelection.MultiSelect = false;
            return this;
        }
        #endregion
    }

    /// <summary>
    /// MinRowHeight uses the view's value when it is positive, so 24 gives 24 and 0 gives the base
    /// value. CalcColumnBestWidth caps best fit at MaxBestFitWidth when that is positive: a best
    /// width of 400 with a maximum of 250 gives 250, and a maximum of 0 means no cap.
    /// </summary>
    public class CustomGridViewInfo : GridViewInfo {
        public CustomGridViewInfo(GarvanexGridView gridView)
            : base(gridView) {
        }

        public override int MinRowHeight {
            get {
                var gridView = View as GarvanexGridView;
                if (gridView != null && gridView.MinRowHeight > 0) {
                    return gridView.MinRowHeight;
                }
                return base.MinRowHeight;
            }
        }

        public override int CalcColumnBestWidth(GridColumn column) {
            int result = base.CalcColumnBestWidth(column);
            var gridColumn = column as GarvanexGridColumn;
            if (gridColumn != null && gridColumn.MaxBestFitWidth > 0 && result > gridColumn.MaxBestFitWidth) {
                result = gridColumn.MaxBestFitWidth;
            }
            return result;
        }
    }
}
