/*
 * Keeps a DevExpress GridView and its data source in step in both directions. Depending on which
 * of ISelectItems, ICurrent, IDeleteItems and ISearching the data source implements, and on the
 * matching Handle flags, the handler subscribes to grid and source events. Grid changes flow
 * through the RespondGridView methods into the source. Source changes flow back through
 * RespondSelectableSelectedItemsChanged and RespondCurrentCurrentChanged. _uiMonitor is shared by
 * both directions. While the grid's state is being written to the source inside a Use scope, the
 * source-side responders check IsBusy and return, so the change is not echoed back to the grid.
 */
namespace Garvanex.Controls.Grids.Heplers
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;

  using Garvanex.Infrastructure.Bindings;
  using Garvanex.Infrastructure.Utililities;

  using DevExpress.Data;
  using DevExpress.XtraGrid.Views.Base;
  using DevExpress.XtraGrid.Views.Grid;

  using Column = DevExpress.XtraGrid.Columns.GridColumn;

  public class GridViewHandler : IDisposable
   {
    /// <summary>
    /// Guards against feedback loops. It is entered while the grid pushes its state into the source
    /// and checked before the source pushes its state into the grid.
    /// </summary>
    private readonly SimpleMonitor _uiMonitor = new SimpleMonitor();
    private readonly GridView _gridView;
    private object _dataSource;
    private ISelectItems _selectable;
    private ICurrent _current;
    private IDeleteItems _delete;
    private bool _handleDeleted = true;
    private bool _handleCurrents = true;
    private bool _handleSelected = true;
    private bool _handleSearching = true;
    private ISearching _searching;
    private bool _isDisposed;

    public GridViewHandler(GridView gridView)
    {
      _gridView = gridView;
    }

    public bool HandleSelected
    {
      get
      {
        return _handleSelected;
      }

      set
      {
        // Each flag and DataSource setter unsubscribes first, so handlers are removed from the old
        // interface references. Subscribe then recomputes them from the new values.
        Unsubscribe();
        _handleSelected = value;
        Subscribe();
      }
    }

    public bool HandleCurrent
    {
      get
      {
        return _handleCurrents;
      }

      set
      {
        Unsubscribe();
        _handleCurrents = value;
        Subscribe();
      }
    }

    public bool HandleDeleted
    {
      get
      {
        return _handleDeleted;
      }

      set
      {
        Unsubscribe();
        _handleDeleted = value;
        Subscribe();
      }
    }

    public bool HandleSearching
    {
      get
      {
        return _handleSearching;
      }

      set
      {

        Unsubscribe();

        _handleSearching = value;

        Subscribe();

      }
    }

    public object DataSource
    {
      get
      {
        return _dataSource;
      }

      set
      {
        Unsubscribe();
        _dataSource = value;
        Subscribe();
      }
    }

    public GridView GridView
    {
      get
      {
        return _gridView;
      }
    }

    public void Dispose()
    {
      if (_isDisposed)
      {
        return;
      }

      _isDisposed = true;

      // The grid's row-count and focus handlers are shared by the current and selection paths, so
      // they are removed if either of those was attached.
      if (_current != null || _selectable != null)
      {
        _gridView.RowCountChanged -= _gridView_RowCountChanged;
        GridView.FocusedRowChanged -= GridView_FocusedRowChanged;
      }

      if (_current != null)
      {
        _current.CurrentChanged -= CurrentCurrentChanged;
      }

      if (_selectable != null)
      {
        _selectable.SelectedItemsChanged -= selectable_SelectedItemsChanged;
        GridView.SelectionChanged -= GridView_SelectionChanged;
        GridView.EndSorting -= GridView_EndSorting;
      }

      if (_delete != null)
      {
        _delete.Deleted -= _delete_Deleted;
      }

      if (_searching != null)
      {
        _searching.Searching -= _searching_Searching;
      }
    }

    private void Subscribe()
    {
      // A feature is wired only when its flag is on and the data source implements the interface.
      // Otherwise the field stays null and its events are skipped.
      _selectable = _handleSelected ? _dataSource as ISelectItems : null;
      _current = _handleCurrents ? _dataSource as ICurrent : null;
      _delete = _handleDeleted ? _dataSource as IDeleteItems : null;
      _searching = _handleSearching ? _dataSource as ISearching : null;


      if (_current != null || _selectable != null)
      {
        _gridView.RowCountChanged += _gridView_RowCountChanged;
        GridView.FocusedRowChanged += GridView_FocusedRowChanged;
      }

      if (_current != null)
      {
        _current.CurrentChanged += CurrentCurrentChanged;
      }

      if (_selectable != null)
      {
        _selectable.SelectedItemsChanged += selectable_SelectedItemsChanged;
        GridView.SelectionChanged += GridView_SelectionChanged;
        GridView.EndSorting += GridView_EndSorting;
      }

      if (_delete != null)
      {
        _delete.Deleted += _delete_Deleted;
      }
      if (_searching != null)
      {
        _searching.Searching += _searching_Searching;
      }



    }

    void _searching_Searching(object sender, SearchingEventArgs e)
    {
      // Builds one formatter per visible, searchable column that has a SearchFormatter, in
      // on-screen column order. Each formatter reads that column's value from a row object through
      // the data controller's property descriptor. It returns an empty list when the data
      // controller has no columns yet.
      e.SearchDelegates = GridView.DataController.Columns.Count > 0 ? GridView.Columns
          .OfType<Garvanex.Controls.Grids.CustomGrid.GarvanexGridColumn>()
          .Where(c => c.Visible && c.IsSearchable && c.SearchFormatter != null)
          .OrderBy(c => c.VisibleIndex)
          .Select(c => (Func<object, string>)(x => c.SearchFormatter.Format(c.SearchFormat, GridView.DataController.Columns[c.FieldName].PropertyDescriptor.GetValue(x), null)))
          .ToList() : Enumerable.Empty<Func<object, string>>().ToList();
    }

    public void UpdateDataSource()
    {
      // Pushes the grid's current selection, then its focused row, into the data source.
      RespondGridViewSelectionChanged();
      RespondGridViewFocusedRowChanged();
    }

    public void UpdateGridView()
    {
      if (_selectable != null)
      {
        RespondSelectableSelectedItemsChanged();
      }

      if (_current != null)
      {
        RespondCurrentCurrentChanged();
      }
    }

    private void GridView_EndSorting(object sender, EventArgs e)
    {
      // Re-sends the selection after sorting.
      RespondGridViewSelectionChanged();
    }

    private void Unsubscribe()
    {
      if (_current != null || _selectable != null)
      {
        _gridView.RowCountChanged -= _gridView_RowCountChanged;
        GridView.FocusedRowChanged -= GridView_FocusedRowChanged;
      }

      if (_current != null)
      {
        _current.CurrentChanged -= CurrentCurrentChanged;
      }

      if (_selectable != null)
      {
        _selectable.SelectedItemsChanged -= selectable_SelectedItemsChanged;
        GridView.SelectionChanged -= GridView_SelectionChanged;
        GridView.EndSorting -= GridView_EndSorting;
      }

      if (_delete != null)
      {
        _delete.Deleted -= _delete_Deleted;
      }

      if (_searching != null)
      {
        _searching.Searching -= _searching_Searching;
      }

      _selectable = null;
      _current = null;
      _delete = null;
      _searching = null;
    }

    private void _gridView_RowCountChanged(object sender, EventArgs e)
    {
      // A change in row count can move the focused row, so focus is re-sent to the source.
      RespondGridViewFocusedRowChanged();
    }

    public IList GetSelectedItems()
    {
      // Rows for which GetRow returns null are dropped, and duplicate objects are collapsed to one
      // entry.
      var items = GridView.GetSelectedRows().Select(rowHandle => (object)GridView.GetRow(rowHandle)).Where(x => x != null).Distinct().ToList();
      return items;
    }

    public void SetSelectedItems(IEnumerable items)
    {
      var s = (IList)GridView.DataSource;

      // Maps each data source object to its list index. Dictionary.Add throws if the same object
      // appears twice in the list, and the lookup below throws KeyNotFoundException for an item
      // not in the list.
      var d = new Dictionary<object, int>();
      for (var i = 0; i < s.Count; i++)
      {
        d.Add(s[i], i);
      }

      var list = new List<int>();

      foreach (var i in items)
      {
        list.Add(d[i]);
      }

      // BeginSelection and EndSelection bracket the clear and the re-selection, so the grid treats
      // them as one selection change.
      GridView.BeginSelection();
      GridView.ClearSelection();
      {
        var vIndexes = list.Select(x => GridView.GetRowHandle(x)).ToArray();

        foreach (var x in vIndexes)
        {
          GridView.SelectRow(x);
        }

        GridView.EndSelection();

        // The handles are compared after sorting, so requested [5, 2] matches selected [2, 5]. If
        // the grid ended up with a different set, its actual selection is written back to the
        // source.
        if (!GridView.GetSelectedRows().OrderBy(x => x).SequenceEqual(vIndexes.OrderBy(x => x)))
        {
          RespondGridViewSelectionChanged();
        }
      }
    }

    private void _delete_Deleted(object sender, DeleteEventArgs e)
    {
      GridView.BeginUpdate();

      foreach (var item in e.Items)
      {
        // The data source is read again for each item, so each IndexOf sees the list as it is at
        // that point.
        var indexes = (IList)GridView.DataSource;
        var index = indexes.IndexOf(item);

        var rowHandle = GridView.GetRowHandle(index);

        GridView.DeleteRow(rowHandle);
      }

      GridView.EndUpdate();
    }

    public int[] GetSelectedIndexes()
    {
      // Converts row handles to data source indexes and drops duplicates.
      return GridView.GetSelectedRows().Select(x => GridView.GetDataSourceRowIndex(x)).Distinct().ToArray();
    }

    public void SetFocusedIndex(int index)
    {
      var rowHandle = GridView.GetRowHandle(index);

      GridView.FocusedRowHandle = rowHandle;
      // If the grid did not accept the requested handle, the focus it actually holds is written
      // back to the source so both sides agree.
      if (GridView.FocusedRowHandle == rowHandle)
      {
        GridView.MakeRowVisible(GridView.FocusedRowHandle);
      }
      else
      {
        RespondGridViewFocusedRowChanged();
      }

    }

    public object GetFocusedItem()
    {
      var row = GridView.GetFocusedRow();
      return row;
    }

    public int GetFocusedRowHandle()
    {
      return GridView.FocusedRowHandle;
    }

    public void SetFocusedItem(object item)
    {
      var indexes = (IList)GridView.DataSource;
      // IndexOf returns -1 when the item is not in the list, and SetFocusedIndex passes that to
      // GetRowHandle.
      var index = indexes.IndexOf(item);

      SetFocusedIndex(index);
    }

    private void GridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      RespondGridViewSelectionChanged();
    }

    private void RespondGridViewSelectionChanged()
    {
      if (_gridView.IsDisposing)
      {
        return;
      }

      using (_uiMonitor.Use())
      {
        if (_selectable != null)
        {
          _selectable.SetSelectedItems(GetSelectedItems());
        }
      }

      GridView.LayoutChanged();
    }

    private void GridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      RespondGridViewFocusedRowChanged();
    }

    private void RespondGridViewFocusedRowChanged()
    {
      if (_gridView.IsDisposing)
      {
        return;
      }

      using (_uiMonitor.Use())
      {
        var item = GetFocusedItem();

        if (_selectable != null)
        {
          // In single-select mode the selection is just the focused item, or an empty list when no
          // row is focused. In multi-select mode it is the grid's full selection.
          _selectable.SetSelectedItems(!GridView.IsMultiSelect ? new[] { item }.Where(x => x != null).ToList() : GetSelectedItems());
        }

        if (_current != null)
        {
          _current.Current = item;
        }
      }

      GridView.LayoutChanged();
    }

    private void selectable_SelectedItemsChanged(object sender, EventArgs e)
    {
      RespondSelectableSelectedItemsChanged();
    }

    private void RespondSelectableSelectedItemsChanged()
    {
      if (_uiMonitor.IsBusy)
      {
        return;
      }

      // In multi-select mode the source's items become the grid selection. Otherwise its one item
      // becomes the focused row. SingleOrDefault gives null for no items and throws for more than
      // one.
      if (GridView.IsMultiSelect)
      {
        SetSelectedItems(_selectable.GetSelectedItems());
        return;
      }

      SetFocusedItem(_selectable.GetSelectedItems().Cast<object>().SingleOrDefault());
    }

    private void CurrentCurrentChanged(object sender, EventArgs e)
    {
      RespondCurrentCurrentChanged();
    }

    private void RespondCurrentCurrentChanged()
    {
      if (_uiMonitor.IsBusy)
      {
        return;
      }

      // Moves grid focus to the source's current item, unless the change arose from the grid
      // itself.
      SetFocusedItem(_current.Current);
    }
  }
}
