// Stand-in for the DevExpress WinForms suite: grid columns (DevExpress.XtraGrid.Columns).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }

    /// <summary>A column of a column view: which field it shows and how.</summary>
    public class GridColumn : Component
    {
        private string _fieldName = string.Empty;
        private string _caption = string.Empty;
        private bool _visible;
        private int _visibleIndex = -1;
        private int _width = 75;
        private int minWidth = 20;
        private int _maxWidth;
        private RepositoryItem _columnEdit;
        private DevExpress.Data.ColumnSortOrder _sortOrder;
        private int _sortIndex = -1;
        private DevExpress.Data.UnboundColumnType _unboundType;
        private FixedStyle _fixed;
        private int _updateCount;

        public GridColumn()
        {
            DisplayFormat = new FormatInfo();
            AppearanceCell = new AppearanceObject();
            AppearanceHeader = new AppearanceObject();
            OptionsColumn = new OptionsColumn(this);
            OptionsFilter = new OptionsColumnFilter();
        }

        [Browsable(false)]
        public ColumnView View { get; internal set; }

        public string Name { get; set; }

        public object Tag { get; set; }

        public string ToolTip { get; set; }

        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                _fieldName = value ?? string.Empty;
                OnChanged();
            }
        }

        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value ?? string.Empty;
                OnChanged();
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                if (value && _visibleIndex < 0) _visibleIndex = View != null ? View.Columns.Cast<GridColumn>().Count(c => c != this && c.Visible) : 0;
                if (!value) _visibleIndex = -1;
                OnChanged();
            }
        }

        public int VisibleIndex
        {
            get { return _visibleIndex; }
            set
            {
                _visibleIndex = value;
                _visible = value >= 0;
                OnChanged();
            }
        }

        public int Width
        {
            get { return _width; }
            set
            {
                value = Math.Max(value, minWidth);
                if (_maxWidth > 0) value = Math.Min(value, _maxWidth);
                if (_width == value) return;
                _width = value;
                OnChanged();
            }
        }

        public virtual int MinWidth
        {
            get { return minWidth; }
            set
            {
                minWidth = Math.Max(value, 10);
                OnChanged();
            }
        }

        public RepositoryItem ColumnEdit
        {
            get { return _columnEdit; }
            set
            {
                _columnEdit = value;
                OnChanged();
            }
        }

        public FormatInfo DisplayFormat { get; private set; }

        public AppearanceObject AppearanceCell { get; private set; }

        public AppearanceObject AppearanceHeader { get; private set; }

        public OptionsColumn OptionsColumn { get; private set; }

        public OptionsColumnFilter OptionsFilter { get; private set; }

        public DevExpress.Data.ColumnSortOrder SortOrder
        {
            get { return _sortOrder; }
            set
            {
                if (_sortOrder == value) return;
                _sortOrder = value;
                if (value == DevExpress.Data.ColumnSortOrder.None) _sortIndex = -1;
                else if (_sortIndex < 0) _sortIndex = View != null ? View.Columns.Cast<GridColumn>().Count(c => c != this && c.SortOrder != DevExpress.Data.ColumnSortOrder.None) : 0;
                if (View != null) View.OnColumnSortChanged(this);
            }
        }

        public int SortIndex
        {
            get { return _sortIndex; }
            set
            {
                _sortIndex = value;
                if (value < 0) _sortOrder = DevExpress.Data.ColumnSortOrder.None;
                else if (_sortOrder == DevExpress.Data.ColumnSortOrder.None) _sortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                if (View != null) View.OnColumnSortChanged(this);
            }
        }

        public ColumnSortMode SortMode { get; set; }

        /// <summary>A field whose values order the rows first when this column sorts them.</summary>
        public string FieldNameSortGroup { get; set; }

        /// <summary>
        /// Unlike DevExpress, where assigning a GroupIndex regroups the view at once, this stub
        /// only stores the value and sends no change notice to the view.
        /// </summary>
        public int GroupIndex { get; set; } = -1;

        public DevExpress.Data.UnboundColumnType UnboundType
        {
            get { return _unboundType; }
            set
            {
                _unboundType = value;
                OnChanged();
            }
        }

        public FixedStyle Fixed
        {
            get { return _fixed; }
            set
            {
                _fixed = value;
                OnChanged();
            }
        }

        /// <summary>The type of the column's values: the bound property's type or the unbound type.</summary>
        public Type ColumnType
        {
            get
            {
                switch (_unboundType)
                {
                    case DevExpress.Data.UnboundColumnType.Integer: return typeof(int);
                    case DevExpress.Data.UnboundColumnType.Decimal: return typeof(decimal);
                    case DevExpress.Data.UnboundColumnType.DateTime: return typeof(DateTime);
                    case DevExpress.Data.UnboundColumnType.String: return typeof(string);
                    case DevExpress.Data.UnboundColumnType.Boolean: return typeof(bool);
                    case DevExpress.Data.UnboundColumnType.Object: return typeof(object);
                }
                var info = View != null ? View.DataController.Columns[_fieldName] : null;
                return info != null ? info.Type : typeof(object);
            }
        }

        protected bool IsLoading { get { return _updateCount > 0 || (View != null && View.IsLoading); } }

        public string GetCaption()
        {
            if (!string.IsNullOrEmpty(_caption)) return _caption;
            return _fieldName;
        }

        public void BestFit()
        {
            if (View == null) return;
            Width = View.CalcBestWidth(this);
        }

        internal void SetWidthFromTable(int width)
        {
            if (_width == width) return;
            _width = width;
        }

        protected virtual void OnChanged()
        {
            if (View != null && _updateCount == 0) View.OnColumnChanged(this);
        }

        protected void OnAppearanceChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && View != null) View.Columns.Remove(this);
            base.Dispose(disposing);
        }
    }

    public class OptionsColumn
    {
        private readonly GridColumn _column;
        private bool _allowEdit = true;
        private bool _readOnly;

        public OptionsColumn(GridColumn column)
        {
            _column = column;
        }

        public bool AllowEdit
        {
            get { return _allowEdit; }
            set
            {
                _allowEdit = value;
                if (_column.View != null) _column.View.OnColumnChanged(_column);
            }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                if (_column.View != null) _column.View.OnColumnChanged(_column);
            }
        }

        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public bool AllowSize { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; }
        public DefaultBoolean AllowMerge { get; set; }
        public bool AllowShowHide { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool FixedWidth { get; set; }
        public DefaultBoolean Printable { get; set; }
        public bool TabStop { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public DefaultBoolean AllowFilterModeChanging { get; set; }
    }

    /// <summary>The columns of a column view.</summary>
    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        private readonly ColumnView _view;

        public GridColumnCollection(ColumnView view)
        {
            _view = view;
        }

        public event CollectionChangeEventHandler CollectionChanged;

        public ColumnView View { get { return _view; } }

        public GridColumn this[int index] { get { return (GridColumn)List[index]; } }

        IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator()
        {
            foreach (GridColumn column in List) yield return column;
        }

        public GridColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName); }
        }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn column in List)
            {
                if (column.FieldName == fieldName) return column;
            }
            return null;
        }

        protected virtual GridColumn CreateColumn()
        {
            return new GridColumn();
        }

        public GridColumn Add()
        {
            GridColumn column = CreateColumn();
            Add(column);
            return column;
        }

        public void Add(GridColumn column)
        {
            if (List.Contains(column)) return;
            List.Add(column);
        }

        public GridColumn AddField(string fieldName)
        {
            GridColumn column = CreateColumn();
            column.FieldName = fieldName;
            Add(column);
            return column;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns) Add(column);
        }

        public void Insert(int index, GridColumn column)
        {
            List.Insert(index, column);
        }

        public void Remove(GridColumn column)
        {
            if (List.Contains(column)) List.Remove(column);
        }

        public bool Contains(GridColumn column)
        {
            return List.Contains(column);
        }

        public int IndexOf(GridColumn column)
        {
            return List.IndexOf(column);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((GridColumn)value).View = _view;
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ((GridColumn)value).View = null;
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
        }

        protected override void OnClearComplete()
        {
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
        }

        protected override void OnClear()
        {
            foreach (GridColumn column in List) column.View = null;
        }
    }
}
