/*
 * Coordinates user edits of scene data with rendering through one SynchronizedMonitor per
 * controller. Edits take Lock, change the data and call RequestUpdate; when the monitor raises its
 * Updated event, the controller raises its own Updated event. GetScene computes the scene under
 * the same lock, so a render waits for any edit that holds it. EditorController keeps an ordered
 * selection list whose first entry is the active item, and after each selection change
 * SyncSelection rewrites every item's Status from that list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.D2D
{
  /// <summary>
  /// User interaction controller. Mostly mouse specific tasks
  /// </summary>
  public abstract class Controller<T> : IDisposable where T : ISceneData
  {
    /// <summary>
    /// Thread syncronization
    /// </summary>
    protected readonly SynchronizedMonitor Monitor;
    protected T _data;

    protected Controller()
    {
      Monitor = new SynchronizedMonitor();
      Monitor.Updated += (o, e) => OnUpdated();
    }

    /// <summary>
    /// Scene interactive object
    /// </summary>
    public T Data
    {
      get { return _data; }
    }

    /// <summary>
    /// Whether <see cref="Dispose"/> has been called
    /// </summary>
    public bool IsDisposed { get; private set; }

    public void Dispose()
    {
      // Repeated calls return early; if OnDispose throws, IsDisposed stays false and a later call
      // runs OnDispose again.
      if (IsDisposed)
      {
        return;
      }
      OnDispose();
      IsDisposed = true;
    }

    /// <summary>
    /// <see cref="IController.GetScene"/>
    /// </summary>
    public IScene GetScene(TimeSpan renderTime)
    {
      using (Lock())
      {
        var data = Data;
        if (data == null)
        {
          return null;
        }

        // A client area with zero width or height yields no scene instead of one computed for an
        // empty area.
        if (data.ClientSize.Width == 0 || data.ClientSize.Height == 0)
        {
          return null;
        }

        return data.Compute(renderTime);
      }
    }

    /// <summary>
    /// <see cref="IController.Lock"/>
    /// </summary>
    public IDisposable Lock()
    {
      return Monitor.Enter(false, false);
    }

    /// <summary>
    /// <see cref="IController.RequestUpdate"/>
    /// </summary>
    public void RequestUpdate()
    {
      Monitor.RequestUpdate();
    }

    public void ResetUpdate()
    {
      Monitor.ResetUpdate();
    }

    /// <summary>
    /// <see cref="IController.Update"/>
    /// </summary>
    public void Update()
    {
      using (Lock())
      {
        RequestUpdate();
      }
    }

    public event EventHandler Updated;

    #region Virtual members

    protected virtual void OnDispose()
    {
    }

    protected virtual void OnUpdated()
    {
      var handler = Updated;
      if (handler != null) handler(this, EventArgs.Empty);
    }

    #endregion Virtual members
  }

  public abstract class EditorController<TData, TItem> : Controller<TData>
    where TData : SceneData<TItem>
    where TItem : SceneItem
  {
    private readonly List<TItem> _selectedItems = new List<TItem>();
    private TItem _mouseOverItem;

    protected EditorController()
    {
    }

    /// <summary>
    /// Order matters: index 0 is the active item and gets Active plus Selected in SyncSelection,
    /// while the rest get Selected only.
    /// </summary>
    public IList<TItem> SelectedItems
    {
      [Pure]
      get { return _selectedItems; }
    }

    public TItem GetActiveItem()
    {
      if (SelectedItems.Count != 0)
      {
        return SelectedItems[0];
      }
      return null;
    }

    public event EventHandler ItemsCollectionUpdated;

    public void RemoveSelectedItems()
    {
      using (Lock())
      {
        // Items leave the data before the selection is cleared; the events then fire while the
        // lock is still held, so handlers run inside it.
        foreach (var selectedItem in SelectedItems)
        {
          _data.Items.Remove(selectedItem);
        }
        SelectedItems.Clear();
        OnItemsCollectionUpdated();
        OnTouched();
        RequestUpdate();
      }
    }

    public void AddItem(TItem item, System.Drawing.Point clientPoint)
    {
      using (Lock())
      {
        // The client point is converted, shifted by the AdjustClientPoint hook, then transformed
        // into scene coordinates; the new item becomes the only selection and so the active one.
        var point = HelpersD2D.ToPoint(clientPoint);
        AdjustClientPoint(ref point);
        var pt = Helpers.TransformClientPoint(Data, point);
        item.Location = pt;
        _data.Items.Add(item);

        ClearSelection();
        SelectItem(item);

        OnItemsCollectionUpdated();
        OnTouched();
        RequestUpdate();
      }
    }

    /// <summary>
    /// Hook for derived controllers to shift a client point before it is transformed; AddItem and
    /// HitTest both call it.
    /// </summary>
    protected virtual void AdjustClientPoint(ref Point point)
    {
    }

    public bool HitTest(System.Drawing.Point clientPoint)
    {
      var convertedPoint = HelpersD2D.ToPoint(clientPoint);
      AdjustClientPoint(ref convertedPoint);
      var pt = Helpers.TransformClientPoint(Data, convertedPoint);
      // Uses the same point conversion as AddItem but tests against the scene Bounds, not the
      // items, and does not take the lock.
      return this.Data.Bounds.Contains(pt);
    }

    /// <summary>
    /// Touch the data and mark data is dirty, this will trigger data dependency updates
    /// </summary>
    public void Touch()
    {
      OnTouched();
    }

    public event EventHandler Touched;


    #region Virtual members and Manipulate selection

    protected void AddRemoveSelection(TItem item)
    {
      using (Lock())
      {
        if (item == null)
        {
          return;
        }
        // Toggles membership; an added item goes to the end, so the active item stays first unless
        // it is the one removed.
        if (SelectedItems.Contains(item))
        {
          SelectedItems.Remove(item);
        }
        else
        {
          SelectedItems.Add(item);
        }
        SyncSelection();
        RequestUpdate();
      }
    }

    protected void ClearSelection()
    {
      using (Lock())
      {
        SelectedItems.Clear();
        SyncSelection();
        RequestUpdate();
      }
    }

    protected void MoveSelection(Vector delta)
    {
      using (Lock())
      {
        // Placement bounds default to a zero-size rectangle at each item's center, so the union
        // spans the selected centers; ConstrainDelta then adjusts delta by reference against it
        // and the scene bounds, and every selected item moves by the result.
        var smallBounds = HelpersD2D.Union(SelectedItems.Select(x => x.GetPlacementBounds(_data)).ToList());
        smallBounds.Intersect(_data.Bounds);
        HelpersD2D.ConstrainDelta(ref delta, smallBounds, _data.Bounds);
        foreach (var item in SelectedItems)
        {
          item.Location = item.Location + delta;
        }
        RequestUpdate();
      }
    }

    protected virtual void OnItemsCollectionUpdated()
    {
      var handler = ItemsCollectionUpdated;
      if (handler != null) handler(this, EventArgs.Empty);
    }

    protected virtual void OnTouched()
    {
      var handler = Touched;
      if (handler != null) handler(this, EventArgs.Empty);
    }

    #endregion Virtual members and Manipulate selection

    protected void SelectAll()
    {
      using (Lock())
      {
        // Appends only selectable items not yet selected, so an existing active item stays first;
        // with an empty selection, the first item found becomes active.
        foreach (
          var item in
            _data.GetAllItems().Where(
              item => item.IsSelectable && !SelectedItems.Contains(item)))
        {
          SelectedItems.Add(item);
        }
        SyncSelection();
        RequestUpdate();
      }
    }

    protected void SelectItem(TItem item)
    {
      if (item == null)
      {
        throw new ArgumentNullException("item");
      }
      using (Lock())
      {
        var index = SelectedItems.IndexOf(item);
        // Index 0 means the item is already active, so nothing changes and no update is requested;
        // otherwise the item is inserted or moved to the front. Example: [A, B, C] with
        // SelectItem(C) gives [C, A, B].
        if (index == 0)
        {
          return;
        }
        if (index < 0)
        {
          SelectedItems.Insert(0, item);
        }
        else if (index > 0)
        {
          SelectedItems.RemoveAt(index);
          SelectedItems.Insert(0, item);
        }

        SyncSelection();
        RequestUpdate();
      }
    }

    /// <summary>
    /// Moves the MouseOver flag from the old item to the new one; the same item again changes nothing.
    /// </summary>
    protected void SetMouseOverItem(TItem item)
    {
      if (ReferenceEquals(_mouseOverItem, item))
      {
        return;
      }
      if (_mouseOverItem != null)
      {
        _mouseOverItem.Status &= ~ItemStatuses.MouseOver;
      }
      _mouseOverItem = item;
      if (_mouseOverItem != null)
      {
        _mouseOverItem.Status |= ItemStatuses.MouseOver;
      }
      RequestUpdate();
    }

    private void SyncSelection()
    {
      // Every item's Status is overwritten, not just the selected ones, so other flags such as
      // MouseOver are cleared too.
      foreach (var item in _data.GetAllItems())
      {
        item.Status = ItemStatuses.None;
      }

      var itemsCount = SelectedItems.Count;
      if (itemsCount > 0)
      {
        var activeItem = SelectedItems[0];
        activeItem.Status = ItemStatuses.Active | ItemStatuses.Selected;
      }

      for (var i = 1; i < itemsCount; i++)
      {
        var item = SelectedItems[i];
        item.Status = ItemStatuses.Selected;
      }
    }
  }
}
