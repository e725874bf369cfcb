// Stand-in for the DevExpress WinForms suite: grid views (DevExpress.XtraGrid.Views.Base and .Grid), their rows, focus, selection and events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view of a grid control: a component that the control shows.</summary>
    public class BaseView : Component, ISupportInitialize
    {
        private GridControl _gridControl;
        private BaseViewInfo _viewInfo;
        private int _initCount;
        private BorderStyles _borderStyle = BorderStyles.Default;

        public BaseView()
        {
            Appearance = new ViewAppearances();
            PaintAppearance = Appearance;
        }

        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseWheel;
        public event EventHandler MouseLeave;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event EventHandler Layout;

        [Browsable(false)]
        public GridControl GridControl
        {
            get { return _gridControl; }
            set { SetGridControl(value); }
        }

        protected virtual string ViewName { get { return "BaseView"; } }

        public string Name { get; set; }

        public object Tag { get; set; }

        public BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                if (_gridControl != null && _gridControl.MainView == this)
                {
                    _gridControl.Table.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
                }
            }
        }

        public ViewAppearances Appearance { get; private set; }

        public ViewAppearances PaintAppearance { get; private set; }

        public ImageCollection HtmlImages { get; set; }

        public bool IsLoading { get { return _initCount > 0; } }

        public bool IsDisposing { get; private set; }

        public bool IsFocusedView { get { return _gridControl != null && _gridControl.ContainsFocus; } }

        /// <summary>
        /// Always true in this stub, even while a cell is being edited; in DevExpress this is false
        /// whenever the view is in a non-default state, such as while an editor is open.
        /// </summary>
        public virtual bool IsDefaultState { get { return true; } }

        public bool IsVisible { get { return _gridControl != null && _gridControl.Visible; } }

        internal void SetGridControl(GridControl grid)
        {
            if (_gridControl == grid) return;
            _gridControl = grid;
            if (grid != null && !grid.ViewCollection.Contains(this)) grid.ViewCollection.Add(this);
        }

        internal virtual void OnGridLoaded()
        {
        }

        public virtual void BeginInit()
        {
            _initCount++;
        }

        public virtual void EndInit()
        {
            if (_initCount > 0) _initCount--;
            if (_initCount == 0) LayoutChanged();
        }

        public BaseViewInfo GetViewInfo()
        {
            if (_viewInfo == null)
            {
                if (_gridControl != null)
                {
                    var registrator = _gridControl.AvailableViews[ViewName];
                    if (registrator != null) _viewInfo = registrator.CreateViewInfo(this);
                }
                if (_viewInfo == null) _viewInfo = CreateDefaultViewInfo();
            }
            _viewInfo.Calculate();
            return _viewInfo;
        }

        internal virtual BaseViewInfo CreateDefaultViewInfo()
        {
            return new BaseViewInfo(this);
        }

        public virtual void LayoutChanged()
        {
            if (_initCount > 0) return;
            CalculateLayout();
            if (_gridControl != null && _gridControl.MainView == this) _gridControl.Table.Rebuild();
            Layout?.Invoke(this, EventArgs.Empty);
        }

        protected virtual bool CalculateLayout()
        {
            return true;
        }

        protected virtual void OnPropertiesChanged()
        {
            LayoutChanged();
        }

        protected virtual void OnVisibleChanged()
        {
        }

        public virtual void Invalidate()
        {
            if (_gridControl != null) _gridControl.Table.Invalidate();
        }

        public virtual void Focus()
        {
            if (_gridControl != null) _gridControl.Table.Focus();
        }

        public virtual void BeginUpdate()
        {
            _initCount++;
        }

        public virtual void EndUpdate()
        {
            if (_initCount > 0) _initCount--;
            if (_initCount == 0) LayoutChanged();
        }

        internal void RaiseMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); }
        internal void RaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); }
        internal void RaiseMouseMove(MouseEventArgs e) { MouseMove?.Invoke(this, e); }
        internal void RaiseMouseWheel(MouseEventArgs e) { MouseWheel?.Invoke(this, e); }
        internal void RaiseMouseLeave(EventArgs e) { MouseLeave?.Invoke(this, e); }
        internal void RaiseClick(EventArgs e) { Click?.Invoke(this, e); }
        internal void RaiseDoubleClick(EventArgs e) { DoubleClick?.Invoke(this, e); }
        internal void RaiseKeyDown(KeyEventArgs e) { KeyDown?.Invoke(this, e); }

        protected override void Dispose(bool disposing)
        {
            IsDisposing = true;
            if (disposing && _gridControl != null)
            {
                _gridControl.ViewCollection.Remove(this);
                if (_gridControl.MainView == this) _gridControl.Table.Attach(null);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>Appearances of a view's parts.</summary>
    public class ViewAppearances
    {
        public ViewAppearances()
        {
            Row = new AppearanceObject();
            FocusedRow = new AppearanceObject();
            FocusedRow.BackColor = SystemColors.Highlight;
            FocusedRow.ForeColor = SystemColors.HighlightText;
            SelectedRow = new AppearanceObject();
            SelectedRow.BackColor = SystemColors.Highlight;
            SelectedRow.ForeColor = SystemColors.HighlightText;
            HideSelectionRow = new AppearanceObject();
            HideSelectionRow.BackColor = SystemColors.InactiveCaption;
            HeaderPanel = new AppearanceObject();
        }

        public AppearanceObject Row { get; private set; }
        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject SelectedRow { get; private set; }
        public AppearanceObject HideSelectionRow { get; private set; }
        public AppearanceObject HeaderPanel { get; private set; }
    }

    /// <summary>A view of rows and columns taken from the grid control's data source.</summary>
    public class ColumnView : BaseView
    {
        private readonly GridColumnCollection _columns;
        private readonly GridDataController _dataController;
        private readonly List<int> _rows = new List<int>();
        private readonly HashSet<int> _selected = new HashSet<int>();
        private int _focusedRowHandle = GridControl.InvalidRowHandle;
        private GridColumn _focusedColumn;
        private int _dataUpdateCount;
        private bool _editing;

        public ColumnView()
        {
            _columns = CreateColumnCollection();
            _columns.CollectionChanged += OnColumnsCollectionChanged;
            _dataController = new GridDataController(this);
            OptionsBehavior = new ColumnViewOptionsBehavior(this);
            OptionsSelection = new ColumnViewOptionsSelection(this);
            OptionsView = new ColumnViewOptionsView(this);
            OptionsFilter = new ColumnViewOptionsFilter();
            OptionsFind = new ColumnViewOptionsFind();
            OptionsCustomization = new ColumnViewOptionsCustomization();
            OptionsMenu = new ColumnViewOptionsMenu();
            OptionsNavigation = new ColumnViewOptionsNavigation();
            OptionsDetail = new ColumnViewOptionsDetail();
            OptionsPrint = new ColumnViewOptionsPrint();
        }

        public ColumnView(GridControl grid)
            : this()
        {
            if (grid != null) SetGridControl(grid);
        }

        public event EventHandler<FocusedRowChangedEventArgs> FocusedRowChanged;
        public event EventHandler<DevExpress.Data.SelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<CustomColumnDataEventArgs> CustomUnboundColumnData;
        public event EventHandler<CustomColumnSortEventArgs> CustomColumnSort;
        public event EventHandler<RowFilterEventArgs> CustomRowFilter;
        public event EventHandler<CellValueChangedEventArgs> CellValueChanged;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler<BaseContainerValidateEditorEventArgs> ValidatingEditor;
        public event EventHandler<RowCellCustomDrawEventArgs> CustomDrawCell;
        public event EventHandler RowCountChanged;
        public event EventHandler EndSorting;

        public GridColumnCollection Columns { get { return _columns; } }

        [Browsable(false)]
        public IList<GridColumn> VisibleColumns
        {
            get { return _columns.Cast<GridColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList(); }
        }

        [Browsable(false)]
        internal IList<GridColumn> SortedColumns
        {
            get
            {
                // Grouped columns here only order the rows ahead of the sorted ones; no group rows
                // are built, unlike DevExpress, where grouping adds group rows with negative
                // handles.
                List<GridColumn> columns = _columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList();
                columns.AddRange(_columns.Cast<GridColumn>().Where(c => c.GroupIndex < 0 && c.SortOrder != DevExpress.Data.ColumnSortOrder.None).OrderBy(c => c.SortIndex));
                return columns;
            }
        }

        [Browsable(false)]
        public GridDataController DataController { get { return _dataController; } }

        [Browsable(false)]
        public object DataSource { get { return _dataController.DataSource; } }

        public ColumnViewOptionsBehavior OptionsBehavior { get; private set; }
        public ColumnViewOptionsSelection OptionsSelection { get; private set; }
        public ColumnViewOptionsView OptionsView { get; private set; }
        public ColumnViewOptionsFilter OptionsFilter { get; private set; }
        public ColumnViewOptionsFind OptionsFind { get; private set; }
        public ColumnViewOptionsCustomization OptionsCustomization { get; private set; }
        public ColumnViewOptionsMenu OptionsMenu { get; private set; }
        public ColumnViewOptionsNavigation OptionsNavigation { get; private set; }
        public ColumnViewOptionsDetail OptionsDetail { get; private set; }
        public ColumnViewOptionsPrint OptionsPrint { get; private set; }

        public bool IsMultiSelect { get { return OptionsSelection.MultiSelect; } }

        public bool IsEditing { get { return _editing || (IsShownInTable && GridControl.Table.IsCurrentCellInEditMode); } }

        public Control ActiveEditor
        {
            get { return IsShownInTable ? GridControl.Table.EditingControl : null; }
        }

        /// <summary>
        /// Counts only the shown data rows, the same as DataRowCount, because this stub makes no
        /// group rows; in DevExpress, RowCount also counts group rows.
        /// </summary>
        public int RowCount { get { return _rows.Count; } }

        public int DataRowCount { get { return _rows.Count; } }

        public virtual int FocusedRowHandle
        {
            get { return _focusedRowHandle; }
            set
            {
                if (value != GridControl.InvalidRowHandle)
                {
                    if (_rows.Count == 0) value = GridControl.InvalidRowHandle;
                    else if (value >= _rows.Count) value = _rows.Count - 1;
                    else if (value < 0) value = 0;
                }
                if (value == _focusedRowHandle) return;
                DoChangeFocusedRow(_focusedRowHandle, value, true);
            }
        }

        public GridColumn FocusedColumn
        {
            get { return _focusedColumn; }
            set
            {
                if (_focusedColumn == value) return;
                _focusedColumn = value;
                ShowStateInTable();
            }
        }

        internal bool IsShownInTable
        {
            get { return GridControl != null && GridControl.Table.View == this; }
        }

        protected virtual GridColumnCollection CreateColumnCollection()
        {
            return new GridColumnCollection(this);
        }

        protected virtual void OnColumnsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Remove && e.Element == _focusedColumn) _focusedColumn = null;
            _dataController.UpdateColumns();
            LayoutChanged();
        }

        protected internal virtual void OnColumnChanged(GridColumn column)
        {
            LayoutChanged();
        }

        internal void OnColumnSortChanged(GridColumn column)
        {
            RefreshRows();
        }

        internal void SetDataSource(object dataSource, string dataMember)
        {
            _dataController.SetDataSource(dataSource, dataMember);
            if (_columns.Count == 0 && _dataController.Properties.Count > 0) PopulateColumns();
            _selected.Clear();
            RefreshRows();
        }

        private void PopulateColumns()
        {
            _columns.Clear();
            int index = 0;
            foreach (PropertyDescriptor property in _dataController.Properties)
            {
                if (!property.IsBrowsable) continue;
                var column = _columns.AddField(property.Name);
                column.Caption = property.DisplayName;
                column.VisibleIndex = index++;
            }
        }

        public void RefreshData()
        {
            _dataController.RefreshList();
            RefreshRows();
        }

        public void BeginDataUpdate()
        {
            _dataUpdateCount++;
        }

        public void EndDataUpdate()
        {
            if (_dataUpdateCount > 0) _dataUpdateCount--;
            if (_dataUpdateCount == 0) RefreshRows();
        }

        /// <summary>Builds the shown rows from the list: filtered by CustomRowFilter, ordered by the grouped columns, then by the sorted ones.</summary>
        internal void RefreshRows()
        {
            if (_dataUpdateCount > 0) return;
            object focusedRow = _focusedRowHandle >= 0 && _focusedRowHandle < _rows.Count ? (object)_rows[_focusedRowHandle] : null;
            int oldCount = _rows.Count;
            _rows.Clear();
            IList list = _dataController.List;
            for (int i = 0; i < list.Count; i++)
            {
                var filter = new RowFilterEventArgs(i, true);
                if (CustomRowFilter != null) CustomRowFilter(this, filter);
                if (filter.Visible) _rows.Add(i);
            }
            _selected.RemoveWhere(i => i >= list.Count);
            IList<GridColumn> sorted = SortedColumns;
            if (sorted.Count > 0)
            {
                var keys = _rows.ToArray();
                var order = keys.OrderBy(i => i, Comparer<int>.Create((a, b) => CompareRows(sorted, a, b))).ToList();
                _rows.Clear();
                _rows.AddRange(order);
            }
            int newFocused = GridControl.InvalidRowHandle;
            if (focusedRow != null) newFocused = _rows.IndexOf((int)focusedRow);
            if (newFocused < 0 && _rows.Count > 0)
            {
                newFocused = _focusedRowHandle >= 0 ? Math.Min(_focusedRowHandle, _rows.Count - 1) : 0;
            }
            if (newFocused < 0) newFocused = GridControl.InvalidRowHandle;
            if (IsShownInTable) GridControl.Table.Rebuild();
            if (newFocused != _focusedRowHandle)
            {
                DoChangeFocusedRow(_focusedRowHandle, newFocused, true);
            }
            else
            {
                ShowStateInTable();
            }
            if (oldCount != _rows.Count) RowCountChanged?.Invoke(this, EventArgs.Empty);
            if (sorted.Count > 0) EndSorting?.Invoke(this, EventArgs.Empty);
            _dataController.RaiseRefreshed();
        }

        private int CompareRows(IList<GridColumn> sorted, int a, int b)
        {
            foreach (GridColumn column in sorted)
            {
                if (!string.IsNullOrEmpty(column.FieldNameSortGroup))
                {
                    PropertyDescriptor group = _dataController.GetProperty(column.FieldNameSortGroup);
                    if (group != null)
                    {
                        int groupResult = CompareValues(group.GetValue(_dataController.List[a]), group.GetValue(_dataController.List[b]));
                        if (column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending) groupResult = -groupResult;
                        if (groupResult != 0) return groupResult;
                    }
                }
                object value1 = GetListSourceRowCellValue(a, column);
                object value2 = GetListSourceRowCellValue(b, column);
                int result;
                var args = new CustomColumnSortEventArgs(column, value1, value2, column.SortOrder);
                if (column.SortMode == ColumnSortMode.Custom || CustomColumnSort != null)
                {
                    if (CustomColumnSort != null) CustomColumnSort(this, args);
                }
                if (args.Handled)
                {
                    result = args.Result;
                }
                else if (column.SortMode == ColumnSortMode.DisplayText)
                {
                    result = string.Compare(GetDisplayTextByColumnValue(column, value1), GetDisplayTextByColumnValue(column, value2), StringComparison.CurrentCulture);
                }
                else
                {
                    result = CompareValues(value1, value2);
                }
                if (column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending) result = -result;
                if (result != 0) return result;
            }
            return a.CompareTo(b);
        }

        private static int CompareValues(object value1, object value2)
        {
            if (value1 == null || value1 is DBNull) return value2 == null || value2 is DBNull ? 0 : -1;
            if (value2 == null || value2 is DBNull) return 1;
            var comparable = value1 as IComparable;
            if (comparable != null && value1.GetType() == value2.GetType()) return comparable.CompareTo(value2);
            return string.Compare(value1.ToString(), value2.ToString(), StringComparison.CurrentCulture);
        }

        internal void ToggleSort(GridColumn column)
        {
            // Holding Ctrl here keeps the other columns' sort orders; in DevExpress, Shift+click
            // adds a column to the sort and Ctrl+click clears a column's sort.
            bool control = (Control.ModifierKeys & Keys.Control) != 0;
            DevExpress.Data.ColumnSortOrder next = column.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending
                ? DevExpress.Data.ColumnSortOrder.Descending
                : DevExpress.Data.ColumnSortOrder.Ascending;
            BeginDataUpdate();
            if (!control)
            {
                foreach (GridColumn other in _columns)
                {
                    if (other != column) other.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                }
            }
            column.SortOrder = next;
            EndDataUpdate();
        }

        public void ClearSorting()
        {
            BeginDataUpdate();
            foreach (GridColumn column in _columns) column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
            EndDataUpdate();
        }

        public bool IsValidRowHandle(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _rows.Count;
        }

        public bool IsDataRow(int rowHandle)
        {
            // Every valid handle is a data row in this stub, since it has no group rows; in
            // DevExpress, this returns false for group row handles.
            return IsValidRowHandle(rowHandle);
        }

        public int GetDataSourceRowIndex(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) ? _rows[rowHandle] : -1;
        }

        public int GetRowHandle(int dataSourceIndex)
        {
            int handle = _rows.IndexOf(dataSourceIndex);
            return handle < 0 ? GridControl.InvalidRowHandle : handle;
        }

        public int GetVisibleRowHandle(int visibleIndex)
        {
            return IsValidRowHandle(visibleIndex) ? visibleIndex : GridControl.InvalidRowHandle;
        }

        public virtual object GetRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return null;
            IList list = _dataController.List;
            int index = _rows[rowHandle];
            return index < list.Count ? list[index] : null;
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRowHandle);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (!IsValidRowHandle(rowHandle) || column == null) return null;
            return GetListSourceRowCellValue(_rows[rowHandle], column);
        }

        internal object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column)
        {
            IList list = _dataController.List;
            if (listSourceRowIndex < 0 || listSourceRowIndex >= list.Count) return null;
            object row = list[listSourceRowIndex];
            if (column.UnboundType != DevExpress.Data.UnboundColumnType.Bound || _dataController.GetProperty(column.FieldName) == null)
            {
                var args = new CustomColumnDataEventArgs(column, listSourceRowIndex, row, null, true);
                CustomUnboundColumnData?.Invoke(this, args);
                return args.Value;
            }
            var property = _dataController.GetProperty(column.FieldName);
            // Rows of another class than the first (a "none" entry before real resources) are read
            // through their own property.
            if (row != null && !property.ComponentType.IsInstanceOfType(row))
                property = TypeDescriptor.GetProperties(row)[column.FieldName] ?? property;
            return property.ComponentType.IsInstanceOfType(row) ? property.GetValue(row) : null;
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (!IsValidRowHandle(rowHandle) || column == null) return;
            int index = _rows[rowHandle];
            object row = _dataController.List[index];
            PropertyDescriptor property = _dataController.GetProperty(column.FieldName);
            if (column.UnboundType != DevExpress.Data.UnboundColumnType.Bound || property == null)
            {
                CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, index, row, value, false));
            }
            else if (!property.IsReadOnly)
            {
                Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (value != null && !target.IsInstanceOfType(value))
                {
                    try
                    {
                        value = Convert.ChangeType(value, target);
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
                property.SetValue(row, value);
            }
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            RefreshRow(rowHandle);
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            object value = GetRowCellValue(rowHandle, column);
            return GetDisplayText(column, value);
        }

        public string GetDisplayTextByColumnValue(GridColumn column, object value)
        {
            return GetDisplayText(column, value);
        }

        private string GetDisplayText(GridColumn column, object value)
        {
            string text;
            // A custom format provider with no format string formats the value itself, as string.Format(provider, "{0}", value) does.
            var custom = string.IsNullOrEmpty(column.DisplayFormat.FormatString) && column.DisplayFormat.Format != null ? column.DisplayFormat.Format.GetFormat(typeof(ICustomFormatter)) as ICustomFormatter : null;
            if (custom != null && value != null && !(value is DBNull))
            {
                text = custom.Format(null, value, column.DisplayFormat.Format);
                if (column.ColumnEdit != null) text = column.ColumnEdit.RaiseCustomDisplayText(value, text);
            }
            else if (column.ColumnEdit != null) text = column.ColumnEdit.GetDisplayText(!string.IsNullOrEmpty(column.DisplayFormat.FormatString) ? column.DisplayFormat : null, value);
            else text = column.DisplayFormat.GetDisplayText(value);
            return text ?? string.Empty;
        }

        protected virtual void DoChangeFocusedRow(int currentRowHandle, int newRowHandle, bool raiseUpdateCurrentRow)
        {
            _focusedRowHandle = newRowHandle;
            if (!IsMultiSelect)
            {
                bool changed = _selected.Count != (IsValidRowHandle(newRowHandle) ? 1 : 0) || (IsValidRowHandle(newRowHandle) && !_selected.Contains(_rows[newRowHandle]));
                _selected.Clear();
                if (IsValidRowHandle(newRowHandle)) _selected.Add(_rows[newRowHandle]);
                ShowStateInTable();
                RaiseFocusedRowChanged(currentRowHandle, newRowHandle);
                if (changed) RaiseSelectionChanged(CollectionChangeAction.Refresh, newRowHandle);
            }
            else
            {
                // With multiple selection the newly focused row is selected while no row is.
                bool select = _selected.Count == 0 && IsValidRowHandle(newRowHandle);
                if (select) _selected.Add(_rows[newRowHandle]);
                ShowStateInTable();
                RaiseFocusedRowChanged(currentRowHandle, newRowHandle);
                if (select) RaiseSelectionChanged(CollectionChangeAction.Add, newRowHandle);
            }
        }

        protected void RaiseFocusedRowChanged(int prevFocused, int focused)
        {
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prevFocused, focused));
        }

        protected void RaiseSelectionChanged(CollectionChangeAction action, int rowHandle)
        {
            if (OptionsSelection.IsUpdating)
            {
                OptionsSelection.SelectionChangedWhileUpdating = true;
                return;
            }
            SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs(action, rowHandle));
        }

        internal void RaiseSelectionChangedAfterUpdate()
        {
            RaiseSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        internal void ShowStateInTable()
        {
            if (IsShownInTable && !GridControl.Table.Syncing) GridControl.Table.ShowState();
        }

        internal void FocusFromTable(int rowIndex, GridColumn column)
        {
            _focusedColumn = column;
            if (rowIndex != _focusedRowHandle) DoChangeFocusedRow(_focusedRowHandle, rowIndex, true);
        }

        internal void SelectFromTable(List<int> rowHandles)
        {
            if (!IsMultiSelect) return;
            var selected = new HashSet<int>(rowHandles.Where(IsValidRowHandle).Select(h => _rows[h]));
            if (selected.SetEquals(_selected)) return;
            _selected.Clear();
            _selected.UnionWith(selected);
            RaiseSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        public void BeginSelection()
        {
            OptionsSelection.BeginUpdate();
        }

        public void EndSelection()
        {
            OptionsSelection.EndUpdate();
        }

        public void DeleteRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return;
            IList list = _dataController.List;
            int index = _rows[rowHandle];
            if (list.IsReadOnly || list.IsFixedSize) return;
            list.RemoveAt(index);
            if (!(list is IBindingList)) RefreshRows();
        }

        public int GetNextVisibleRow(int rowVisibleIndex)
        {
            return rowVisibleIndex + 1 < _rows.Count ? rowVisibleIndex + 1 : GridControl.InvalidRowHandle;
        }

        public int GetPrevVisibleRow(int rowVisibleIndex)
        {
            return rowVisibleIndex - 1 >= 0 && rowVisibleIndex - 1 < _rows.Count ? rowVisibleIndex - 1 : GridControl.InvalidRowHandle;
        }

        public void ExportToCsv(string filePath)
        {
            ExportToText(filePath, ",");
        }

        public int[] GetSelectedRows()
        {
            var result = new List<int>();
            for (int i = 0; i < _rows.Count; i++)
            {
                if (_selected.Contains(_rows[i])) result.Add(i);
            }
            return result.ToArray();
        }

        public bool IsRowSelected(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) && _selected.Contains(_rows[rowHandle]);
        }

        public virtual void SelectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle) || _selected.Contains(_rows[rowHandle])) return;
            if (!IsMultiSelect) _selected.Clear();
            _selected.Add(_rows[rowHandle]);
            ShowStateInTable();
            RaiseSelectionChanged(CollectionChangeAction.Add, rowHandle);
        }

        internal void SelectRows(int startRowHandle, int endRowHandle)
        {
            OptionsSelection.BeginUpdate();
            for (int i = Math.Min(startRowHandle, endRowHandle); i <= Math.Max(startRowHandle, endRowHandle); i++) SelectRow(i);
            OptionsSelection.EndUpdate();
        }

        internal void UnselectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle) || !_selected.Remove(_rows[rowHandle])) return;
            ShowStateInTable();
            RaiseSelectionChanged(CollectionChangeAction.Remove, rowHandle);
        }

        public virtual void InvertRowSelection(int rowHandle)
        {
            if (IsRowSelected(rowHandle)) UnselectRow(rowHandle);
            else SelectRow(rowHandle);
        }

        public virtual void SelectAll()
        {
            if (!IsMultiSelect) return;
            _selected.UnionWith(_rows);
            ShowStateInTable();
            RaiseSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        internal void ClearSelectionSilently()
        {
            _selected.Clear();
        }

        public void ClearSelection()
        {
            if (_selected.Count == 0) return;
            _selected.Clear();
            ShowStateInTable();
            RaiseSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        protected void SelectFocusedRowCore()
        {
            _selected.Clear();
            if (IsValidRowHandle(_focusedRowHandle)) _selected.Add(_rows[_focusedRowHandle]);
            ShowStateInTable();
            RaiseSelectionChanged(CollectionChangeAction.Refresh, _focusedRowHandle);
        }

        public void MoveNext()
        {
            if (_focusedRowHandle < _rows.Count - 1) FocusedRowHandle = _focusedRowHandle + 1;
        }

        public void MakeRowVisible(int rowHandle)
        {
            if (!IsShownInTable || !IsValidRowHandle(rowHandle)) return;
            var table = GridControl.Table;
            if (rowHandle < table.FirstDisplayedScrollingRowIndex || rowHandle >= table.FirstDisplayedScrollingRowIndex + table.DisplayedRowCount(false))
            {
                table.FirstDisplayedScrollingRowIndex = rowHandle;
            }
        }

        public virtual void ShowEditor()
        {
            if (!IsShownInTable || !OptionsBehavior.Editable) return;
            _editing = true;
            try
            {
                if (GridControl.Table.CurrentCell != null) GridControl.Table.BeginEdit(true);
            }
            finally
            {
                _editing = false;
            }
        }

        public virtual void CloseEditor()
        {
            if (IsShownInTable && GridControl.Table.IsCurrentCellInEditMode)
            {
                GridControl.Table.EndEdit();
            }
        }

        public bool PostEditor()
        {
            if (IsShownInTable && GridControl.Table.IsCurrentCellInEditMode) return GridControl.Table.CommitEdit(DataGridViewDataErrorContexts.Commit);
            return true;
        }

        internal bool RaiseShowingEditor()
        {
            var args = new CancelEventArgs();
            ShowingEditor?.Invoke(this, args);
            return !args.Cancel;
        }

        internal bool RaiseValidatingEditor(ref object value)
        {
            if (ValidatingEditor == null) return true;
            var args = new BaseContainerValidateEditorEventArgs(value);
            ValidatingEditor(this, args);
            if (!args.Valid) return false;
            value = args.Value;
            return true;
        }

        internal bool RaiseCustomDrawCell(Graphics graphics, Rectangle bounds, int rowHandle, GridColumn column, string displayText)
        {
            if (CustomDrawCell == null) return false;
            AppearanceObject appearance = GetCellAppearance(rowHandle, column) ?? new AppearanceObject();
            var args = new RowCellCustomDrawEventArgs(new GraphicsCache(graphics), bounds, appearance, rowHandle, column, GetRowCellValue(rowHandle, column), displayText);
            CustomDrawCell(this, args);
            return args.Handled;
        }

        internal virtual AppearanceObject GetCellAppearance(int rowHandle, GridColumn column)
        {
            var appearance = new AppearanceObject();
            appearance.Assign(PaintAppearance.Row);
            if (column.AppearanceCell.Options.UseBackColor) appearance.BackColor = column.AppearanceCell.BackColor;
            if (column.AppearanceCell.Options.UseForeColor) appearance.ForeColor = column.AppearanceCell.ForeColor;
            if (column.AppearanceCell.Options.UseFont) appearance.Font = column.AppearanceCell.Font;
            if (column.AppearanceCell.Options.UseTextOptions)
            {
                appearance.TextOptions.Assign(column.AppearanceCell.TextOptions);
                appearance.Options.UseTextOptions = true;
            }
            return appearance;
        }

        internal virtual void RaiseRowCellClick(int rowHandle, GridColumn column, MouseEventArgs e)
        {
        }

        internal virtual void RaiseVertScroll(ScrollEventArgs e)
        {
        }

        public void RefreshRow(int rowHandle)
        {
            if (IsShownInTable && IsValidRowHandle(rowHandle) && rowHandle < GridControl.Table.RowCount) GridControl.Table.InvalidateRow(rowHandle);
        }

        public void RefreshRowCell(int rowHandle, GridColumn column)
        {
            if (!IsShownInTable || !IsValidRowHandle(rowHandle) || rowHandle >= GridControl.Table.RowCount) return;
            foreach (DataGridViewColumn tableColumn in GridControl.Table.Columns)
            {
                if (tableColumn.Tag == column) GridControl.Table.InvalidateCell(tableColumn.Index, rowHandle);
            }
        }

        public virtual void BestFitColumns()
        {
            if (!IsShownInTable) return;
            GridControl.Table.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            foreach (DataGridViewColumn tableColumn in GridControl.Table.Columns)
            {
                var column = tableColumn.Tag as GridColumn;
                // A column that draws HTML markup is as wide as its drawn text and images, not as the markup.
                var texts = column != null && tableColumn is DataGridViewTextBoxColumn && column.ColumnEdit != null && column.ColumnEdit.AllowHtmlDraw == DefaultBoolean.True
                    ? Enumerable.Range(0, RowCount).Select(i => GetRowCellDisplayText(i, column)).ToList() : new List<string>();
                Font font = tableColumn.InheritedStyle.Font ?? GridControl.Table.Font;
                if (texts.Any(text => text.IndexOf('<') >= 0))
                    tableColumn.Width = texts.Select(text => GridTable.DrawHtml(null, column, text, font, Color.Empty, Rectangle.Empty))
                        .Concat(new[] { TextRenderer.MeasureText(tableColumn.HeaderText ?? string.Empty, font).Width + 8, tableColumn.MinimumWidth }).Max();
                if (column != null) column.SetWidthFromTable(tableColumn.Width);
            }
        }

        internal int CalcBestWidth(GridColumn column)
        {
            if (IsShownInTable)
            {
                foreach (DataGridViewColumn tableColumn in GridControl.Table.Columns)
                {
                    if (tableColumn.Tag == column) return tableColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true);
                }
            }
            return column.Width;
        }

        internal void ExportToText(string filePath, string separator)
        {
            var lines = new List<string>();
            // Columns marked not printable (the picture columns) are left out of exports.
            IList<GridColumn> columns = VisibleColumns.Where(c => c.OptionsColumn.Printable != DefaultBoolean.False).ToList();
            lines.Add(string.Join(separator, columns.Select(c => c.GetCaption())));
            for (int i = 0; i < RowCount; i++)
            {
                lines.Add(string.Join(separator, columns.Select(c => GetRowCellDisplayText(i, c))));
            }
            System.IO.File.WriteAllLines(filePath, lines);
        }

        internal void OnListChanged()
        {
            RefreshRows();
        }

        /// <summary>Moves the remembered list indices of selected and shown rows after an item was added or removed.</summary>
        internal void ShiftListIndices(int index, bool removed)
        {
            var selected = new List<int>();
            foreach (int i in _selected)
            {
                if (removed && i == index) continue;
                selected.Add(i >= index ? (removed ? i - 1 : i + 1) : i);
            }
            _selected.Clear();
            _selected.UnionWith(selected);
            for (int k = 0; k < _rows.Count; k++)
            {
                int i = _rows[k];
                if (removed && i == index) _rows[k] = -1;
                else if (i >= index) _rows[k] = removed ? i - 1 : i + 1;
            }
        }
    }

    /// <summary>The list behind a view and the properties of its rows.</summary>
    public class GridDataController
    {
        private readonly ColumnView _view;
        private IBindingList _bindingList;
        private IList _list = new object[0];
        private PropertyDescriptorCollection _properties = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
        private readonly GridDataColumnInfoCollection _columns = new GridDataColumnInfoCollection();

        internal GridDataController(ColumnView view)
        {
            _view = view;
        }

        public event EventHandler Refreshed;

        public object DataSource { get; private set; }

        internal IList List { get { return _list; } }

        internal PropertyDescriptorCollection Properties { get { return _properties; } }

        public GridDataColumnInfoCollection Columns { get { return _columns; } }

        internal PropertyDescriptor GetProperty(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) return null;
            var dot = fieldName.IndexOf('.');
            if (dot < 0) return _properties.Find(fieldName, false);
            // A path such as "Record.Name" reads the nested member of the row's member.
            var owner = _properties.Find(fieldName.Substring(0, dot), false);
            if (owner == null) return null;
            var nested = TypeDescriptor.GetProperties(owner.PropertyType).Find(fieldName.Substring(dot + 1), false);
            return nested == null ? null : new NestedPropertyDescriptor(fieldName, owner, nested);
        }

        /// <summary>A member of a member of the row, named by its path.</summary>
        private sealed class NestedPropertyDescriptor : PropertyDescriptor
        {
            private readonly PropertyDescriptor _owner;
            private readonly PropertyDescriptor _nested;

            public NestedPropertyDescriptor(string path, PropertyDescriptor owner, PropertyDescriptor nested) : base(path, null)
            {
                _owner = owner;
                _nested = nested;
            }

            public override Type ComponentType { get { return _owner.ComponentType; } }
            public override bool IsReadOnly { get { return _nested.IsReadOnly; } }
            public override Type PropertyType { get { return _nested.PropertyType; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }

            public override object GetValue(object component)
            {
                var value = component == null ? null : _owner.GetValue(component);
                return value == null ? null : _nested.GetValue(value);
            }

            public override void SetValue(object component, object value)
            {
                var target = _owner.GetValue(component);
                if (target != null) _nested.SetValue(target, value);
            }
        }

        internal void SetDataSource(object dataSource, string dataMember)
        {
            if (_bindingList != null) _bindingList.ListChanged -= OnListChanged;
            DataSource = dataSource;
            _list = dataSource == null ? new object[0] : (ListBindingHelper.GetList(dataSource, dataMember) as IList ?? new object[0]);
            _bindingList = _list as IBindingList;
            if (_bindingList != null) _bindingList.ListChanged += OnListChanged;
            UpdateProperties();
        }

        internal void RefreshList()
        {
            UpdateProperties();
        }

        private void UpdateProperties()
        {
            if (DataSource == null)
            {
                _properties = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
            }
            else
            {
                _properties = ListBindingHelper.GetListItemProperties(_list);
                if (_properties.Count == 0 && _list.Count > 0 && _list[0] != null) _properties = TypeDescriptor.GetProperties(_list[0]);
            }
            UpdateColumns();
        }

        internal void UpdateColumns()
        {
            _columns.Clear();
            foreach (PropertyDescriptor property in _properties)
            {
                _columns.Add(new GridDataColumnInfo(property));
            }
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
            {
                UpdateProperties();
            }
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                _view.Invalidate();
                return;
            }
            if (e.ListChangedType == ListChangedType.ItemAdded) _view.ShiftListIndices(e.NewIndex, false);
            if (e.ListChangedType == ListChangedType.ItemDeleted) _view.ShiftListIndices(e.NewIndex, true);
            if (e.ListChangedType == ListChangedType.Reset) _view.ClearSelectionSilently();
            _view.OnListChanged();
        }

        internal void RaiseRefreshed()
        {
            Refreshed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>One property of the rows behind a view.</summary>
    public class GridDataColumnInfo
    {
        public GridDataColumnInfo(PropertyDescriptor descriptor)
        {
            PropertyDescriptor = descriptor;
        }

        public PropertyDescriptor PropertyDescriptor { get; private set; }

        public string Name { get { return PropertyDescriptor.Name; } }

        public Type Type { get { return PropertyDescriptor.PropertyType; } }
    }

    public class GridDataColumnInfoCollection : System.Collections.ObjectModel.Collection<GridDataColumnInfo>
    {
        public GridDataColumnInfo this[string name]
        {
            get { return this.FirstOrDefault(c => c.Name == name); }
        }
    }

    public class ColumnViewOptionsBehavior
    {
        private readonly ColumnView _view;
        private bool _editable = true;
        private bool _readOnly;

        public ColumnViewOptionsBehavior(ColumnView view)
        {
            _view = view;
        }

        public bool Editable
        {
            get { return _editable; }
            set { _editable = value; _view.LayoutChanged(); }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; _view.LayoutChanged(); }
        }

        public bool AllowIncrementalSearch { get; set; }
        public DefaultBoolean AllowFixedGroups { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public bool KeepGroupExpandedOnSorting { get; set; }
    }

    public class ColumnViewOptionsSelection
    {
        private readonly ColumnView _view;
        private bool _multiSelect;
        private int _updateCount;

        public ColumnViewOptionsSelection(ColumnView view)
        {
            _view = view;
        }

        public bool MultiSelect
        {
            get { return _multiSelect; }
            set
            {
                // A single selection is the focused row alone; a multiple selection starts empty.
                if (value && !_multiSelect) _view.ClearSelection();
                _multiSelect = value;
                _view.LayoutChanged();
            }
        }

        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode MultiSelectMode { get; set; }

        internal bool IsUpdating { get { return _updateCount > 0; } }

        internal bool SelectionChangedWhileUpdating { get; set; }

        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            if (_updateCount > 0) _updateCount--;
            if (_updateCount == 0 && SelectionChangedWhileUpdating)
            {
                SelectionChangedWhileUpdating = false;
                _view.ShowStateInTable();
                _view.RaiseSelectionChangedAfterUpdate();
            }
        }
    }

    public class ColumnViewOptionsView
    {
        private readonly ColumnView _view;
        private bool _showIndicator = true;
        private bool _columnAutoWidth = true;
        private bool _showColumnHeaders = true;
        private bool _rowAutoHeight;

        public bool AllowGlyphSkinning { get; set; }

        public ColumnViewOptionsView(ColumnView view)
        {
            _view = view;
        }

        public bool ShowIndicator
        {
            get { return _showIndicator; }
            set { _showIndicator = value; _view.LayoutChanged(); }
        }

        public bool ColumnAutoWidth
        {
            get { return _columnAutoWidth; }
            set { _columnAutoWidth = value; _view.LayoutChanged(); }
        }

        public bool ShowColumnHeaders
        {
            get { return _showColumnHeaders; }
            set { _showColumnHeaders = value; _view.LayoutChanged(); }
        }

        public bool RowAutoHeight
        {
            get { return _rowAutoHeight; }
            set { _rowAutoHeight = value; _view.LayoutChanged(); }
        }

        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; }
        public DefaultBoolean ShowVerticalLines { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool AllowHtmlDrawGroups { get; set; }
        public bool AutoCalcPreviewLineCount { get; set; }
        public int BestFitMaxRowCount { get; set; } = -1;
        public bool AllowHtmlDrawHeaders { get; set; }
        public DevExpress.XtraGrid.Views.Grid.GroupDrawMode GroupDrawMode { get; set; }
    }

    public class ColumnViewOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
    }

    public class ColumnViewOptionsFind
    {
        public bool AllowFindPanel { get; set; } = true;
    }

    public class ColumnViewOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class ColumnViewOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowSplitItem { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
    }

    public class ColumnViewOptionsNavigation
    {
        public bool UseTabKey { get; set; } = true;
    }

    public class ColumnViewOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
    }

    public class ColumnViewOptionsPrint
    {
        public bool AutoWidth { get; set; } = true;
        public bool ShowPrintExportProgress { get; set; } = true;
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGetData)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Row = row;
            Value = value;
            IsGetData = isGetData;
        }

        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public object Row { get; private set; }
        public object Value { get; set; }
        public bool IsGetData { get; private set; }
    }

    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, object value1, object value2, DevExpress.Data.ColumnSortOrder sortOrder)
        {
            Column = column;
            Value1 = value1;
            Value2 = value2;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; private set; }
        public object Value1 { get; private set; }
        public object Value2 { get; private set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; private set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }

    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow, bool visible)
        {
            ListSourceRow = listSourceRow;
            Visible = visible;
        }

        public int ListSourceRow { get; private set; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance;
        }

        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }

    public class CustomDrawObjectEventArgs : CustomDrawEventArgs
    {
        public CustomDrawObjectEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, ObjectInfoArgs info, ObjectPainter painter)
            : base(cache, bounds, appearance)
        {
            Info = info;
            Painter = painter;
        }

        public ObjectInfoArgs Info { get; private set; }

        public ObjectPainter Painter { get; private set; }
    }

    public class RowObjectCustomDrawEventArgs : CustomDrawObjectEventArgs
    {
        public RowObjectCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, ObjectInfoArgs info, ObjectPainter painter, int rowHandle)
            : base(cache, bounds, appearance, info, painter)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; private set; }
    }

    public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText)
            : base(cache, bounds, appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            DisplayText = displayText;
            var viewInfo = column.ColumnEdit != null ? column.ColumnEdit.CreateViewInfo() : null;
            if (viewInfo != null)
            {
                viewInfo.Bounds = bounds;
                viewInfo.EditValue = cellValue;
            }
            Cell = new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo(column, rowHandle, bounds, viewInfo);
        }

        public object Cell { get; private set; }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string DisplayText { get; set; }
    }

    /// <summary>Draws a view; the table draws itself, so this holds only the view.</summary>
    public class BaseViewPainter
    {
        public BaseViewPainter(BaseView view)
        {
            View = view;
        }

        public BaseView View { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    /// <summary>The computed layout of a view.</summary>
    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView view)
        {
            View = view;
        }

        public BaseView View { get; private set; }

        public Rectangle Bounds
        {
            get { return View.GridControl != null ? View.GridControl.ClientRectangle : Rectangle.Empty; }
        }

        public virtual void Calculate()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base.Handler
{
    /// <summary>Handles a view's mouse and keyboard input.</summary>
    public class BaseViewHandler
    {
        public BaseViewHandler(BaseView view)
        {
            View = view;
        }

        public BaseView View { get; private set; }
    }
}
