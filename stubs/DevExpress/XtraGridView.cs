// Stand-in for the DevExpress WinForms suite: the table view of a grid (DevExpress.XtraGrid.Views.Grid), its hit info, view info, handler and painter.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GroupDrawMode { Default, Standard, Office2003, Office }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }

    /// <summary>A table view: rows, columns, focus and selection shown in the grid control's table.</summary>
    public class GridView : ColumnView
    {
        private int fixedLineWidth = 2;
        private int _rowHeight = -1;

        public GridView()
        {
        }

        public GridView(GridControl grid)
            : this()
        {
            if (grid != null) GridControl = grid;
        }

        public event EventHandler<RowCellStyleEventArgs> RowCellStyle;
        public event EventHandler<RowStyleEventArgs> RowStyle;
        public event EventHandler<PopupMenuShowingEventArgs> PopupMenuShowing;
        public event EventHandler<RowObjectCustomDrawEventArgs> CustomDrawGroupRow;
        public event EventHandler<ColumnHeaderCustomDrawEventArgs> CustomDrawColumnHeader;

        protected override string ViewName { get { return "GridView"; } }

        public virtual int FixedLineWidth
        {
            get { return fixedLineWidth; }
            set
            {
                fixedLineWidth = Math.Max(0, value);
                OnPropertiesChanged();
            }
        }

        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public Padding UserCellPadding { get; set; }

        public int RowHeight
        {
            get { return _rowHeight; }
            set
            {
                _rowHeight = value;
                LayoutChanged();
            }
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo { HitPoint = point, View = this };
            if (!IsShownInTable) return info;
            DataGridView.HitTestInfo hit = GridControl.Table.HitTest(point.X, point.Y);
            GridColumn column = hit.ColumnIndex >= 0 && hit.ColumnIndex < GridControl.Table.Columns.Count ? GridControl.Table.Columns[hit.ColumnIndex].Tag as GridColumn : null;
            switch (hit.Type)
            {
                case DataGridViewHitTestType.Cell:
                    info.HitTest = GridHitTest.RowCell;
                    info.RowHandle = hit.RowIndex;
                    info.Column = column;
                    break;
                case DataGridViewHitTestType.ColumnHeader:
                    info.HitTest = GridHitTest.Column;
                    info.Column = column;
                    break;
                case DataGridViewHitTestType.RowHeader:
                    info.HitTest = GridHitTest.RowIndicator;
                    info.RowHandle = hit.RowIndex;
                    break;
                case DataGridViewHitTestType.TopLeftHeader:
                    info.HitTest = GridHitTest.ColumnPanel;
                    break;
                case DataGridViewHitTestType.VerticalScrollBar:
                    info.HitTest = GridHitTest.VScrollBar;
                    break;
                case DataGridViewHitTestType.HorizontalScrollBar:
                    info.HitTest = GridHitTest.HScrollBar;
                    break;
                default:
                    info.HitTest = GridControl.Table.ClientRectangle.Contains(point) ? GridHitTest.EmptyRow : GridHitTest.None;
                    break;
            }
            return info;
        }

        public GridHitInfo CalcHitInfo(int x, int y)
        {
            return CalcHitInfo(new Point(x, y));
        }

        /// <summary>
        /// Any negative handle other than InvalidRowHandle counts as a group row in this stub,
        /// while DevExpress also answers false for the negative handles of the new-item row and the
        /// auto-filter row.
        /// </summary>
        public bool IsGroupRow(int rowHandle)
        {
            return rowHandle < 0 && rowHandle != GridControl.InvalidRowHandle;
        }

        /// <summary>
        /// Always false in this stub; in DevExpress a row that has detail views gives true.
        /// </summary>
        public bool IsMasterRow(int rowHandle)
        {
            return false;
        }

        /// <summary>
        /// Always InvalidRowHandle in this stub; DevExpress gives the handle of the group row that
        /// holds the row.
        /// </summary>
        public int GetParentRowHandle(int rowHandle)
        {
            return GridControl.InvalidRowHandle;
        }

        /// <summary>
        /// Always 0 in this stub; DevExpress counts the child rows of a group row.
        /// </summary>
        public int GetChildRowCount(int rowHandle)
        {
            return 0;
        }

        /// <summary>
        /// Always InvalidRowHandle in this stub; DevExpress gives the handle of the child row at
        /// that index within a group.
        /// </summary>
        public int GetChildRowHandle(int rowHandle, int childIndex)
        {
            return GridControl.InvalidRowHandle;
        }

        /// <summary>
        /// A group row maps to InvalidRowHandle in this stub, whereas DevExpress gives a data row
        /// handle within that group, so GetGroupRowValue then reads from an invalid handle.
        /// </summary>
        public int GetDataRowHandleByGroupRowHandle(int rowHandle)
        {
            return IsGroupRow(rowHandle) ? GridControl.InvalidRowHandle : rowHandle;
        }

        public object GetGroupRowValue(int rowHandle, GridColumn column)
        {
            return GetRowCellValue(GetDataRowHandleByGroupRowHandle(rowHandle), column);
        }

        /// <summary>The columns selected in a row: all visible columns of a selected row.</summary>
        public GridColumn[] GetSelectedCells(int rowHandle)
        {
            // DevExpress, in cell selection mode, returns only the columns of cells actually
            // selected in the row; this stub ignores the selection mode.
            return IsRowSelected(rowHandle) ? VisibleColumns.ToArray() : new GridColumn[0];
        }

        internal bool RaiseCustomDrawColumnHeader(DataGridViewCellPaintingEventArgs paintArgs, GridColumn column)
        {
            if (CustomDrawColumnHeader == null) return false;
            var cache = new GraphicsCache(paintArgs.Graphics);
            var appearance = new AppearanceObject();
            appearance.Assign(PaintAppearance.HeaderPanel);
            var info = new GridColumnInfoArgs(cache, paintArgs.CellBounds, column);
            info.InnerElements.Add(column.GetCaption());
            var args = new ColumnHeaderCustomDrawEventArgs(cache, paintArgs.CellBounds, appearance, info, new GridHeaderPainter(paintArgs), column);
            CustomDrawColumnHeader(this, args);
            return args.Handled;
        }

        protected virtual void OnVertScroll(object sender, ScrollEventArgs e)
        {
        }

        internal override void RaiseVertScroll(ScrollEventArgs e)
        {
            OnVertScroll(GridControl, e);
        }

        /// <summary>
        /// The cells flag and the columns of both cells are ignored in this stub: whole rows
        /// between the two handles are selected, while DevExpress selects just the cell block when
        /// cells is true.
        /// </summary>
        protected virtual void VisualSelectRowsCore(GridCell start, GridCell end, bool controlPressed, bool cells)
        {
            if (!controlPressed) ClearSelection();
            SelectRows(start.RowHandle, end.RowHandle);
        }

        internal override DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo CreateDefaultViewInfo()
        {
            return new GridViewInfo(this);
        }

        internal override AppearanceObject GetCellAppearance(int rowHandle, GridColumn column)
        {
            AppearanceObject appearance = base.GetCellAppearance(rowHandle, column);
            if (RowStyle != null)
            {
                var rowArgs = new RowStyleEventArgs(rowHandle, appearance);
                RowStyle(this, rowArgs);
            }
            if (RowCellStyle != null)
            {
                var cellArgs = new RowCellStyleEventArgs(rowHandle, column, GetRowCellValue(rowHandle, column), appearance);
                RowCellStyle(this, cellArgs);
            }
            return appearance;
        }

        /// <summary>Shows the column menu of a header: sorting items, trimmed by PopupMenuShowing handlers.</summary>
        internal void ShowColumnMenu(GridColumn column, Point point)
        {
            if (!OptionsMenu.EnableColumnMenu) return;
            var menu = new DXPopupMenu();
            // DevExpress's column menu has more items than these three sort commands, with
            // captions taken from its localizer; this stub hard-codes English captions and keeps
            // the string ids only as tags.
            menu.Items.Add(new DXMenuItem("Sort Ascending", (s, e) => SortBy(column, DevExpress.Data.ColumnSortOrder.Ascending)) { Tag = GridStringId.MenuColumnSortAscending });
            menu.Items.Add(new DXMenuItem("Sort Descending", (s, e) => SortBy(column, DevExpress.Data.ColumnSortOrder.Descending)) { Tag = GridStringId.MenuColumnSortDescending });
            menu.Items.Add(new DXMenuItem("Clear Sorting", (s, e) => ClearSorting()) { Tag = GridStringId.MenuColumnClearSorting });
            var hitInfo = CalcHitInfo(point);
            var args = new PopupMenuShowingEventArgs(GridMenuType.Column, menu, hitInfo, point);
            PopupMenuShowing?.Invoke(this, args);
            if (args.Allow && args.Menu != null) args.Menu.Show(GridControl, point);
        }

        internal void ShowRowMenu(Point point)
        {
            if (PopupMenuShowing == null) return;
            var hitInfo = CalcHitInfo(point);
            var args = new PopupMenuShowingEventArgs(GridMenuType.Row, null, hitInfo, point);
            PopupMenuShowing(this, args);
            if (args.Allow && args.Menu != null) args.Menu.Show(GridControl, point);
        }

        private void SortBy(GridColumn column, DevExpress.Data.ColumnSortOrder order)
        {
            BeginDataUpdate();
            foreach (GridColumn other in Columns)
            {
                if (other != column) other.SortOrder = DevExpress.Data.ColumnSortOrder.None;
            }
            column.SortOrder = order;
            EndDataUpdate();
        }
    }

    public class ColumnHeaderCustomDrawEventArgs : CustomDrawObjectEventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, GridColumnInfoArgs info, ObjectPainter painter, GridColumn column)
            : base(cache, bounds, appearance, info, painter)
        {
            Column = column;
        }

        public GridColumn Column { get; private set; }

        public new GridColumnInfoArgs Info { get { return (GridColumnInfoArgs)base.Info; } }
    }

    /// <summary>A column header's parts: the caption and the glyphs drawn inside it.</summary>
    public class GridColumnInfoArgs : ObjectInfoArgs
    {
        public GridColumnInfoArgs(GraphicsCache cache, Rectangle bounds, GridColumn column)
            : base(cache, bounds, ObjectState.Normal)
        {
            Column = column;
            InnerElements = new List<object>();
        }

        public GridColumn Column { get; private set; }

        public List<object> InnerElements { get; private set; }
    }

    /// <summary>Draws a header cell as the table would: background, border and, while it has inner elements, the caption.</summary>
    internal class GridHeaderPainter : ObjectPainter
    {
        private readonly DataGridViewCellPaintingEventArgs _paintArgs;

        public GridHeaderPainter(DataGridViewCellPaintingEventArgs paintArgs)
        {
            _paintArgs = paintArgs;
        }

        public override void DrawObject(ObjectInfoArgs e)
        {
            var info = e as GridColumnInfoArgs;
            DataGridViewPaintParts parts = DataGridViewPaintParts.Background | DataGridViewPaintParts.Border;
            if (info == null || info.InnerElements.Count > 0) parts |= DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ContentBackground;
            _paintArgs.Paint(_paintArgs.ClipBounds, parts);
        }
    }

    public struct GridCell
    {
        public GridCell(int rowHandle, GridColumn column)
            : this()
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
    }

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, object cellValue, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            Appearance = appearance;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Appearance = appearance;
        }

        public int RowHandle { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        /// <summary>
        /// DevExpress uses this flag to let the row appearance override cell appearances;
        /// GetCellAppearance in this stub never reads it.
        /// </summary>
        public bool HighPriority { get; set; }
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, DXPopupMenu menu, GridHitInfo hitInfo, Point point)
        {
            MenuType = menuType;
            Menu = menu;
            HitInfo = hitInfo;
            Point = point;
            Allow = true;
        }

        public GridMenuType MenuType { get; private set; }
        public DXPopupMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; private set; }
        public Point Point { get; private set; }
        public bool Allow { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, ColumnEdge, ColumnFilterButton, ColumnPanel, RowCell, RowIndicator, RowGroupButton, Row, RowPreview, GroupPanel, GroupPanelColumn, Footer, CellButton, EmptyRow, VScrollBar, HScrollBar, FixedLeftDiv, FixedRightDiv, MasterTabPageHeader, Separator, ViewCaption, FilterPanel, CustomizationForm }

    /// <summary>What lies under a point of a table view.</summary>
    public class GridHitInfo
    {
        public GridHitInfo()
        {
            RowHandle = GridControl.InvalidRowHandle;
        }

        public GridHitTest HitTest { get; set; }
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public Point HitPoint { get; set; }
        public GridView View { get; set; }

        public bool InRow { get { return HitTest == GridHitTest.Row || InRowCell || HitTest == GridHitTest.RowIndicator; } }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
        public bool InGroupRow { get { return InRow && View != null && View.IsGroupRow(RowHandle); } }
        public bool InColumn { get { return HitTest == GridHitTest.Column; } }
        public bool IsValid { get { return HitTest != GridHitTest.None; } }
    }

    /// <summary>A data cell of a table view and the editor view info that draws it.</summary>
    public class GridCellInfo
    {
        public GridCellInfo(GridColumn column, int rowHandle, Rectangle bounds, DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo viewInfo)
        {
            Column = column;
            RowHandle = rowHandle;
            Bounds = bounds;
            ViewInfo = viewInfo;
        }

        public GridColumn Column { get; private set; }
        public int RowHandle { get; private set; }
        public Rectangle Bounds { get; private set; }
        public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo ViewInfo { get; private set; }
    }

    /// <summary>A group row's parts.</summary>
    public class GridGroupRowInfo : DevExpress.Utils.Drawing.ObjectInfoArgs
    {
        public GridGroupRowInfo()
        {
            Paint = new DevExpress.Utils.Drawing.XPaint();
        }

        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public string GroupText { get; set; }
        public Rectangle ButtonBounds { get; set; }
        public DevExpress.Utils.Drawing.XPaint Paint { get; private set; }
    }

    public class GridViewRects
    {
        private readonly GridViewInfo _info;

        public GridViewRects(GridViewInfo info)
        {
            _info = info;
        }

        public int ColumnPanelWidth
        {
            get
            {
                var table = _info.View.GridControl != null ? _info.View.GridControl.Table : null;
                if (table == null) return 0;
                int width = table.DisplayRectangle.Width;
                if (table.RowHeadersVisible) width -= table.RowHeadersWidth;
                return Math.Max(0, width);
            }
        }

        public Rectangle Bounds { get { return _info.Bounds; } }

        /// <summary>The area of the data rows, below the column headers.</summary>
        public Rectangle Rows
        {
            get
            {
                var table = _info.View.GridControl != null ? _info.View.GridControl.Table : null;
                if (table == null) return Rectangle.Empty;
                Rectangle area = table.DisplayRectangle;
                int top = table.ColumnHeadersVisible ? table.ColumnHeadersHeight : 0;
                return new Rectangle(area.X, area.Y + top, area.Width, Math.Max(0, area.Height - top));
            }
        }
    }

    /// <summary>The computed layout of a table view.</summary>
    public class GridViewInfo : DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo
    {
        public GridViewInfo(GridView gridView)
            : base(gridView)
        {
            ViewRects = new GridViewRects(this);
        }

        public new GridView View { get { return (GridView)base.View; } }

        public GridViewRects ViewRects { get; private set; }

        public virtual int MinRowHeight { get { return 16; } }

        public virtual int CalcColumnBestWidth(GridColumn column)
        {
            return View.CalcBestWidth(column);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    /// <summary>Handles a table view's input.</summary>
    public class GridHandler : DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler
    {
        private GridRowNavigator _groupRowNavigator;

        public GridHandler(GridView gridView)
            : base(gridView)
        {
        }

        public new GridView View { get { return (GridView)base.View; } }

        protected virtual GridRowNavigator CreateGroupRowNavigator()
        {
            return new GridGroupRowNavigator(this);
        }
    }

    /// <summary>Handles clicks and keys on one kind of row.</summary>
    public class GridRowNavigator
    {
        public GridRowNavigator(GridHandler handler)
        {
            Handler = handler;
        }

        public GridHandler Handler { get; private set; }

        public GridView View { get { return Handler.View; } }

        public virtual bool OnMouseDown(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            return false;
        }

        public virtual bool OnMouseUp(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            return false;
        }

        protected bool IsValidRowIndex(int rowHandle)
        {
            return View.IsValidRowHandle(rowHandle);
        }
    }

    /// <summary>
    /// Adds nothing to its base in this stub, so a click on a group row is not handled; DevExpress
    /// expands or collapses the group.
    /// </summary>
    public class GridGroupRowNavigator : GridRowNavigator
    {
        public GridGroupRowNavigator(GridHandler handler)
            : base(handler)
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    /// <summary>Draws a table view; the table draws itself, so this holds only the view.</summary>
    public class GridPainter : BaseViewPainter
    {
        public GridPainter(GridView view)
            : base(view)
        {
        }

        public new GridView View { get { return (GridView)base.View; } }
    }
}
