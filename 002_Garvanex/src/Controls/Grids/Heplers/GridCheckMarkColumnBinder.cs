/*
 * Adds a check-mark column to a DevExpress GridView and ties it to a boolean property of each row
 * object, which is read and written by reflection under the name held in FieldName. Setting View
 * removes the column, the repository check editor and the event handlers from the previous view,
 * then installs them on the new one. Clicks, the space key and the grid's unbound-data requests go
 * through InvertRowSelection, SelectRow, SelectGroup, SelectAll or ClearSelection; these write the
 * property and then refresh the view. Header and group rows are painted with a check box showing
 * whether all enabled rows, or all rows in the group, are selected. RowStateRequested lets callers
 * mark rows as disabled, which blocks writes to them and changes how their cells are drawn.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Properties;

namespace Garvanex.Controls.Grids.Heplers
{
	public sealed class GridCheckMarkColumnBinder
	{
		/// <summary>
		/// Padding in pixels on each side of the check box. The column width is the best-fit width
		/// plus twice this value, and the check box on a group row is shifted right by the same
		/// amount.
		/// </summary>
		private const int CheckboxIndent = 4;

		private RepositoryItemCheckEdit _edit;
		private string _fieldName;
		/// <summary>
		/// Property getters cached per row type. An entry is added only when the property exists,
		/// so row types that lack it are looked up again on every call. The cache is cleared
		/// whenever FieldName changes.
		/// </summary>
		private readonly IDictionary<Type, System.Reflection.MethodInfo> _getMethodCache =
			new Dictionary<Type, System.Reflection.MethodInfo>();

		/// <summary>
		/// Property setters cached per row type, filled and cleared in the same way as the getter
		/// cache. A read-only property caches a null setter, so writes to it are skipped.
		/// </summary>
		private readonly IDictionary<Type, System.Reflection.MethodInfo> _setMethodCache =
			new Dictionary<Type, System.Reflection.MethodInfo>();

		private GridView _view;

		public GridView View
		{
			get { return _view; }
			set
			{
				// Assigning the current view again does nothing. Otherwise the old view is
				// detached before the new one is attached, and assigning null only detaches.
				if (!ReferenceEquals(_view, value))
				{
					Detach();
					Attach(value);
				}
			}
		}

		[UsedImplicitly]
		public string FieldName
		{
			get { return _fieldName; }
			set
			{
				_fieldName = value;
				// The cached accessors belong to the previous property name, so they must be
				// dropped before the next lookup.
				_getMethodCache.Clear();
				_setMethodCache.Clear();
				// The column only exists while a view is attached.
				if (_view != null)
				{
					Column.FieldName = _fieldName;
					Invalidate();
				}
			}
		}

		public GridColumn Column { get; private set; }

		/// <summary>
		/// When select is true and every row under the group is already selected, this returns at
		/// once. Otherwise it walks child groups recursively and sets each data row, and every
		/// nested call also refreshes the view.
		/// </summary>
		public void SelectGroup(int rowHandle, bool select)
		{
			if (IsGroupRowSelected(rowHandle))
				if (select) return;

			for (int i = 0; i < _view.GetChildRowCount(rowHandle); i++)
			{
				int handle = _view.GetChildRowHandle(rowHandle, i);
				if (_view.IsGroupRow(handle))
					SelectGroup(handle, select);
				else SelectRowInternal(handle, select);
			}

			Invalidate();
		}

		public void SelectRow(int rowHandle, bool select)
		{
			SelectRowInternal(rowHandle, select);
			Invalidate();
		}

		/// <summary>
		/// A group is toggled as a whole. For example, in a group of 3 rows with 2 selected,
		/// IsGroupRowSelected is false, so all 3 rows become selected.
		/// </summary>
		public void InvertRowSelection(int rowHandle)
		{
			if (View.IsDataRow(rowHandle))
				SelectRow(rowHandle, !IsRowSelected(rowHandle));

			if (View.IsGroupRow(rowHandle))
				SelectGroup(rowHandle, !IsGroupRowSelected(rowHandle));
		}

		/// <summary>
		/// Returns true only when every descendant data row is selected, disabled rows included. A
		/// group with no children counts as selected.
		/// </summary>
		public bool IsGroupRowSelected(int rowHandle)
		{
			for (int i = 0; i < _view.GetChildRowCount(rowHandle); i++)
			{
				int handle = _view.GetChildRowHandle(rowHandle, i);
				if (_view.IsGroupRow(handle))
				{
					if (!IsGroupRowSelected(handle))
						return false;
				}
				else if (!IsRowSelected(handle))
					return false;
			}

			return true;
		}

		public bool IsRowSelected(int rowHandle)
		{
			if (_view.IsGroupRow(rowHandle))
				return IsGroupRowSelected(rowHandle);
			return GetIsSelected(_view.GetRow(rowHandle));
		}

		private void Attach(GridView view)
		{
			if (view == null)
				return;

			_view = view;

			// BeginUpdate and EndUpdate batch the column setup into a single layout pass.
			view.BeginUpdate();
			try
			{
				// The editor must be created before GetCheckBoxWidth runs, because that method
				// measures it.
				_edit = (RepositoryItemCheckEdit) view.GridControl.RepositoryItems.Add("CheckEdit");

				Column = view.Columns.Add();
				Column.OptionsColumn.AllowSort = DefaultBoolean.False;
				Column.Visible = true;
				Column.VisibleIndex = 0;
				Column.Caption = null;
				Column.OptionsColumn.ShowCaption = false;
				// Editing is turned off, so values change only through the click, key and
				// unbound-data handlers below.
				Column.OptionsColumn.AllowEdit = false;
				Column.OptionsColumn.AllowSize = false;
				Column.OptionsColumn.FixedWidth = true;
				Column.FieldName = _fieldName;
				Column.UnboundType = UnboundColumnType.Boolean;
				Column.Width = GetCheckBoxWidth();
				Column.ColumnEdit = _edit;

				view.Click += View_Click;
				view.CustomDrawColumnHeader += View_CustomDrawColumnHeader;
				view.CustomDrawGroupRow += View_CustomDrawGroupRow;
				view.CustomUnboundColumnData += view_CustomUnboundColumnData;
				view.KeyDown += view_KeyDown;
				view.CustomDrawCell += _gridView_CustomDrawCell;
			}
			finally
			{
				view.EndUpdate();
			}
		}

		private void _gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			// Only disabled rows in the check column are handled here; enabled rows are drawn by
			// the grid as usual.
			if (e.Handled) return;

			if (e.Column == Column)
			{
				var row = _view.GetRow(e.RowHandle);
				var args = new RowStateEventArgs(e.RowHandle, row);
				OnRowStateRequested(args);


				if (args.IsEnabled)
				{
					return;
				}

				var cell = (GridCellInfo) e.Cell;

				bool draw = false;

				// HideAlways paints only the background. HideUnselected and HideSelected do the
				// same only for rows in that state. In every other case the check box is drawn by
				// the grid with its view info forced into the Disabled state, and e.Handled stays
				// false.
				if (DisabledItemDrawMode != DisabledItemDrawMode.HideNone)
				{
					draw = DisabledItemDrawMode == DisabledItemDrawMode.HideAlways;
					if (!draw)
					{
						var isSelected = GetIsSelected(row);

						if ((!isSelected && DisabledItemDrawMode == DisabledItemDrawMode.HideUnselected) ||
							(isSelected && DisabledItemDrawMode == DisabledItemDrawMode.HideSelected))
						{
							draw = true;
						}
					}
				}

				if (draw)
				{
					e.Appearance.DrawBackground(e.Graphics, e.Cache, e.Bounds);
					e.Cache.Paint.DrawRectangle(e.Graphics, e.Appearance.GetBackBrush(e.Cache), cell.Bounds);

					e.Handled = true;
				}
				else
				{
					var vi = (CheckEditViewInfo) cell.ViewInfo;
					vi.AllowOverridedState = true;
					vi.OverridedState = ObjectState.Disabled;
					vi.CalcViewInfo(e.Graphics);

				}
			}
		}

		public DisabledItemDrawMode DisabledItemDrawMode { get; set; }

		/// <summary>
		/// Returns this, so the call can be chained after the constructor.
		/// </summary>
		public GridCheckMarkColumnBinder SetDisabledItemDrawMode(DisabledItemDrawMode mode)
		{
			DisabledItemDrawMode = mode;
			return this;
		}

		private void Detach()
		{
			if (_view == null)
				return;

			// The column and the repository item are disposed before the event handlers are
			// unhooked, and the view reference is cleared last.
			if (Column != null)
				Column.Dispose();

			if (_edit != null)
			{
				_view.GridControl.RepositoryItems.Remove(_edit);
				_edit.Dispose();
			}

			_view.Click -= View_Click;
			_view.CustomDrawColumnHeader -= View_CustomDrawColumnHeader;
			_view.CustomDrawGroupRow -= View_CustomDrawGroupRow;
			_view.CustomUnboundColumnData -= view_CustomUnboundColumnData;
			_view.KeyDown -= view_KeyDown;
			_view.CustomDrawCell -= _gridView_CustomDrawCell;

			_view = null;
		}

		/// <summary>
		/// Measures the editor on the shared GraphicsInfo.Default graphics. AddGraphics and
		/// ReleaseGraphics are paired through try/finally. For example, a best fit of 13 px gives a
		/// width of 13 + 2*4 = 21.
		/// </summary>
		private int GetCheckBoxWidth()
		{
			var vi = (CheckEditViewInfo) _edit.CreateViewInfo();
			GraphicsInfo.Default.AddGraphics(null);
			int width;
			try
			{
				width = vi.CalcBestFit(GraphicsInfo.Default.Graphics).Width;
			}
			finally
			{
				GraphicsInfo.Default.ReleaseGraphics();
			}

			return width + 2*CheckboxIndent;
		}

		/// <summary>
		/// Builds a fresh view info and painter for each call. The nullable state is passed through
		/// as the edit value, and the temporary GraphicsCache is disposed after painting.
		/// </summary>
		private void DrawCheckBox(System.Drawing.Graphics g, System.Drawing.Rectangle r, bool? @checked)
		{
			var vi = (CheckEditViewInfo) _edit.CreateViewInfo();
			var painter = (CheckEditPainter) _edit.CreatePainter();

			vi.EditValue = @checked;
			vi.Bounds = r;
			vi.CalcViewInfo(g);

			var args = new ControlGraphicsInfoArgs(vi, new GraphicsCache(g), r);
			painter.Draw(args);
			args.Cache.Dispose();
		}

		private void Invalidate()
		{
			// The editor is closed first so that an open in-place editor does not keep showing a
			// stale value. The empty BeginUpdate/EndUpdate pair then makes the view refresh.
			_view.CloseEditor();

			_view.BeginUpdate();
			_view.EndUpdate();
		}

		/// <summary>
		/// Returns false when the row type has no such property or no getter. Otherwise the
		/// getter's result is cast to bool.
		/// </summary>
		private bool GetIsSelected(object row)
		{
			Type rowType = row.GetType();

			System.Reflection.MethodInfo method;
			if (!_getMethodCache.TryGetValue(rowType, out method))
			{
				System.Reflection.PropertyInfo property = rowType.GetProperty(_fieldName);
				if (property != null)
				{
					method = property.GetGetMethod();
					_getMethodCache.Add(rowType, method);
				}
			}

			return method != null && (bool) method.Invoke(row, null);
		}

		/// <summary>
		/// Raises RowStateRequested first and leaves disabled rows unchanged. The write is skipped
		/// without any error when there is no setter.
		/// </summary>
		private void SetIsIsSelected(int rowHandle, bool value)
		{
			object row = _view.GetRow(rowHandle);

			var args = new RowStateEventArgs(rowHandle, row);
			OnRowStateRequested(args);

			if (!args.IsEnabled) return;

			Type rowType = row.GetType();

			System.Reflection.MethodInfo method;
			if (!_setMethodCache.TryGetValue(rowType, out method))
			{
				System.Reflection.PropertyInfo property = rowType.GetProperty(_fieldName);
				if (property != null)
				{
					method = property.GetSetMethod();
					_setMethodCache.Add(rowType, method);
				}
			}

			if (method != null)
				method.Invoke(row, new object[] {value});
		}

		/// <summary>
		/// Visits data row handles 0 to DataRowCount-1 and counts disabled rows as well.
		/// </summary>
		public int CountSelected()
		{
			int result = 0;
			for (int i = 0; i < _view.DataRowCount; i++)
			{
				if (GetIsSelected(_view.GetRow(i)))
					result++;
			}

			return result;
		}

		public void ClearSelection()
		{
			// Disabled rows are skipped inside SetIsIsSelected. The view is refreshed only once,
			// after the loop.
			for (int i = 0; i < _view.DataRowCount; i++)
			{
				SetIsIsSelected(i, false);
			}

			Invalidate();
		}

		public void SelectAll()
		{
			for (int i = 0; i < _view.DataRowCount; i++)
			{
				SetIsIsSelected(i, true);
			}

			Invalidate();
		}

		private void SelectRowInternal(int rowHandle, bool select)
		{
			// Skips the write when the row is already in the requested state.
			if (IsRowSelected(rowHandle) == select) return;

			SetIsIsSelected(rowHandle, select);
		}

		private void view_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			if (e.Column == Column)
			{
				// The list-source index is converted to a row handle. The get path reads the row's
				// property, and the set path writes it back through SelectRow.
				if (e.IsGetData)
					e.Value = IsRowSelected(View.GetRowHandle(e.ListSourceRowIndex));
				else SelectRow(View.GetRowHandle(e.ListSourceRowIndex), (bool) e.Value);
			}
		}

		private void view_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Space toggles the focused row or group only while the check column has focus.
			if (View.FocusedColumn != Column || e.KeyCode != System.Windows.Forms.Keys.Space)
				return;

			InvertRowSelection(View.FocusedRowHandle);
		}

		private void View_Click(object sender, EventArgs e)
		{
			System.Drawing.Point pt =
				_view.GridControl.PointToClient(System.Windows.Forms.Control.MousePosition);
			GridHitInfo h = _view.CalcHitInfo(pt);
			if (h.Column == Column)
			{
				// A header click clears the selection when every enabled row is selected, and
				// otherwise selects all rows.
				if (h.InColumn)
				{
					if (GetIsAllEnabledSelected())
						ClearSelection();
					else SelectAll();
				}

				if (h.InRowCell)
				{
					InvertRowSelection(h.RowHandle);
				}
			}

			// A click anywhere on a group row except its expand button toggles the whole group,
			// whichever column was hit.
			if (h.InRow && _view.IsGroupRow(h.RowHandle) && h.HitTest != GridHitTest.RowGroupButton)
			{
				InvertRowSelection(h.RowHandle);
			}
		}

		private void View_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
		{
			if (e.Column == Column)
			{
				// Inner elements such as the caption and sort glyph are removed, so only the
				// header background is drawn beneath the check box. A null state is passed when
				// there are no data rows.
				e.Info.InnerElements.Clear();
				e.Painter.DrawObject(e.Info);

				System.Drawing.Graphics g = e.Graphics;
				System.Drawing.Rectangle r = e.Bounds;

				DrawCheckBox(g, r, _view.DataRowCount == 0 ? null : (bool?) GetIsAllEnabledSelected());

				e.Handled = true;
			}
		}

		private void View_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
		{
			var info = (GridGroupRowInfo) e.Info;

			// The group text is rebuilt from a resource format string with its leading whitespace
			// trimmed.
			info.GroupText = string.Format(Resources.GridCheckMarkColumnManager_CustomDrawGroupRow_Format, info.GroupText.TrimStart());
			info.Paint.FillRectangle(e.Graphics, e.Appearance.GetBackBrush(e.Cache), e.Bounds);

			
			e.Painter.DrawObject(e.Info);

			System.Drawing.Rectangle r = info.ButtonBounds;
			// Places the check box right after the expand button. For example, a 16 px button
			// moves the box 16 + 8 - 1 = 23 px to the right.
			r.Offset(r.Width + 2*CheckboxIndent - 1, 0);

			System.Drawing.Graphics g = e.Graphics;
			
			DrawCheckBox(g, r, _view.DataRowCount == 0 ? null : (bool?) IsGroupRowSelected(e.RowHandle));

			e.Handled = true;
		}

		/// <summary>
		/// Disabled rows are skipped, so this returns true when no enabled row exists.
		/// </summary>
		private bool GetIsAllEnabledSelected()
		{
			for (int i = 0; i < _view.DataRowCount; i++)
			{
				var row = _view.GetRow(i);
				var args = new RowStateEventArgs(i, row);
				OnRowStateRequested(args);
				if (!args.IsEnabled)
				{
					continue;
				}

				if (!GetIsSelected(_view.GetRow(i)))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Raised while cells are drawn, before each selection write, and while the header state is
		/// computed. A handler disables a row by setting IsEnabled to false.
		/// </summary>
		public event EventHandler<RowStateEventArgs> RowStateRequested;

		private void OnRowStateRequested(RowStateEventArgs e)
		{
			var handler = RowStateRequested;
			if (handler != null)
				handler(this, e);
		}

		public class RowStateEventArgs : EventArgs
		{
			public RowStateEventArgs(int rowHandle, object row)
			{
				RowHandle = rowHandle;
				Row = row;
				// Rows are enabled by default, so every row is enabled when nothing is subscribed.
				IsEnabled = true;
			}

			public int RowHandle { get; private set; }

			public object Row { get; private set; }

			public bool IsEnabled { get; set; }
		}
	}
}
