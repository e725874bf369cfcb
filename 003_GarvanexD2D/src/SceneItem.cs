/*
 * Base for items held in scene data. One rectangle stores both location and size, and the copy
 * constructor passes it, with status and selectability, to derived snapshots. Subclasses supply
 * Clone and Compute and may change hit testing and placement bounds.
 */
using System;
using System.Windows;

namespace Garvanex.D2D
{

  /// <summary>
  /// ISceneDataItem 
  /// </summary>
  public abstract class SceneItem : ISceneDataItem, ICloneable
  {
    private Rect _rectangle;

    public abstract object Clone();
    public abstract ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime);

    protected SceneItem()
    {
    }

    /// <summary>
    /// SceneData is left unset on the copy.
    /// </summary>
    protected SceneItem(SceneItem other)
    {
      _rectangle = other._rectangle;
      Status = other.Status;
      IsSelectable = other.IsSelectable;
    }

    public Rect Rectangle
    {
      get { return _rectangle; }
      set { _rectangle = value; }
    }

    public double Width
    {
      get { return _rectangle.Width; }
    }

    public double Height
    {
      get { return _rectangle.Height; }
    }

    public double X
    {
      get { return _rectangle.X; }
    }

    public double Y
    {
      get { return _rectangle.Y; }
    }

    public Size Size
    {
      get { return _rectangle.Size; }
      set { _rectangle.Size = value; }
    }

    public Point Location
    {
      get { return _rectangle.Location; }
      set { _rectangle.Location = value; }
    }

    public ItemStatuses Status { get; set; }
    public virtual ISceneData SceneData { get; set; }

    public virtual void RespondSceneBoundsChange(Rect oldBounds, Rect newBounds)
    {
      // Scales size and position proportionally from the old bounds to the new ones; both old
      // extents must be non-zero. Example: old (0, 0, 100, 100) and new (0, 0, 200, 50) turn (10,
      // 20, 30, 40) into (20, 10, 60, 20).
      var size = _rectangle.Width * newBounds.Width / oldBounds.Width;
      var height = _rectangle.Height * newBounds.Height / oldBounds.Height;
      var x = (_rectangle.X - oldBounds.X) / oldBounds.Width * newBounds.Width + newBounds.X;
      var y = (_rectangle.Y - oldBounds.Y) / oldBounds.Height * newBounds.Height + newBounds.Y;
      _rectangle = new Rect(x, y, size, height);
    }

    public virtual bool HitTest(ISceneData sceneData, Point point)
    {
      return GetVisibleBounds(sceneData).Contains(point);
    }

    public virtual bool HitTestClient(ISceneData sceneData, Point point)
    {
      return false;
    }

    protected virtual Rect GetVisibleBounds(ISceneData sceneData)
    {
      return Rectangle;
    }

    /// <summary>
    /// A zero-size rectangle at the item's center, so by default only the center point counts when
    /// MoveSelection constrains movement.
    /// </summary>
    public virtual Rect GetPlacementBounds(ISceneData sceneData)
    {
      return new Rect(HelpersD2D.Center(Rectangle), new Size(0, 0));
    }

    public bool IsSelectable { get; protected set; }
  }
}
